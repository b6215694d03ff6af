/*
 * Maps rows of the ocorrencias table to objects carrying only a name, built from a session through
 * the base class.
 */
namespace galriVex.Veloz.Framework
{
    [DBTableClass("ocorrencias")]
    public class Ocorrencias : BaseClass
    {
        public Ocorrencias() { }

        public Ocorrencias(Session session)
            : base(session)
        {
            Inicialize(session);
            Nome = "";
        }

        [DBColumnProperty("nome", DBFieldTypes.dbVarChar, 50, false, false)]
        public string Nome { set; get; }
    }
}
