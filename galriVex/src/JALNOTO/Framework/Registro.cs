/*
 * Plain data holder grouping a CPF, a Matricula, a name and a Convenios value exposed as Orgao,
 * with no logic.
 */
namespace galriVex.JALNOTO.Framework
{
    public class Registro
    {
        public CPF CPF
        {
            get;
            set;
        }

        public Matricula Matricula
        {
            get;
            set;
        }

        public string Nome
        {
            get;
            set;
        }

        public Veloz.Framework.Convenios Orgao
        {
            get;
            set;
        }
    }
}
