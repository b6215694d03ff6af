/*
 * Maps rows of the bloqueios table to objects holding a name, a group id and three list, view and
 * modify flags, built from a session through the base class.
 */
namespace galriVex.Veloz.Framework
{
    [DBTableClass("bloqueios")]
    public class Bloqueios : BaseClass
    {
        public Bloqueios() { }

        /// <summary>
        /// Only List, View and Modify have a matching flag column here; All and Any have none.
        /// </summary>
        public enum Action
        {
            List = 0,
            View=1,
            Modify=2,
            All=3,
            Any=4
        }

        public Bloqueios(Session session)
            : base(session)
        {
            Inicialize(session);
            // The name starts as an empty string rather than null.
            Nome = "";
        }

        [DBColumnProperty("nome", DBFieldTypes.dbVarChar, 50, false, false)]
        public string Nome { set; get; }
        /// <summary>
        /// Each flag is stored in an int column but exposed as a bool.
        /// </summary>
        [DBColumnProperty("listar", DBFieldTypes.dbInt, 0, false, false)]
        public bool Listar { set; get; }
        [DBColumnProperty("visualizar", DBFieldTypes.dbInt, 0, false, false)]
        public bool Visualizar { set; get; }
        [DBColumnProperty("modificar", DBFieldTypes.dbInt, 0, false, false)]
        public bool Modificar { set; get; }
        [DBColumnProperty("gpoid", DBFieldTypes.dbInt, 0, false, false)]
        public int GPOID { set; get; }
    }
}
