/*
 * Maps rows of the acionamentos table, each tying a client's CPF, held as a double, to an
 * occurrence ID.
 */
namespace galriVex.Veloz.Framework
{
    [DBTableClass("acionamentos")]
    public class Acionamentos : BaseClass
    {
        public Acionamentos() { }

        public Acionamentos(Session session)
            : base(session)
        {
            Inicialize(session);
        }

        [DBColumnProperty("clienteCPF", DBFieldTypes.dbBigint, 0, false, false)]
        public double ClienteCPF { set; get; }

        [DBColumnProperty("ocorrenciaid", DBFieldTypes.dbInt, 0, false, false)]
        public int OcorrenciaID { set; get; }
    }
}
