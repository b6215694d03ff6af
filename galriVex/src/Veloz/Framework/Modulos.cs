using galriVex.Veloz.Framework;
using galriVex.JALNOTO.Framework;

namespace galriVex.Veloz.Framework
{
    public class Modulos
    {
        /// <summary>
        /// Flag que indica se está ligado ao veloz cad
        /// </summary>
        public int IntegraVelozCad { get; set; }
    }
}
