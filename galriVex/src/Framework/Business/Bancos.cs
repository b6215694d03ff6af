/*
 * Describes a bank record as a BaseClass subclass whose attributes name its table and each
 * property's column, field type and size; the session constructor sets only Nome, so the integer
 * codes start at 0 and the string codes start as null.
 */
#region

using galriVex.Veloz.Framework;

#endregion

namespace galriVex.Framework.Business
{
    [DBTableClass("bancos")]
    public class Bancos : BaseClass
    {
        /// <summary>
        /// Without a session nothing is initialized, so Nome, CodigoMex and CodigoAERO stay null.
        /// </summary>
        public Bancos()
        {
        }

        public Bancos(Session session) : base(session)
        {
            Inicialize(session);
            Nome = "";
        }

        [DBColumnProperty("nome", DBFieldTypes.dbVarChar, 50, false, false)]
        public string Nome { get; set; }

        [DBColumnProperty("codigoinss", DBFieldTypes.dbInt, 20, false, false)]
        public int CodigoINSS { get; set; }

        [DBColumnProperty("codigomex", DBFieldTypes.dbInt, 20, false, false)]
        public string CodigoMex { get; set; }

        [DBColumnProperty("codigosiape", DBFieldTypes.dbInt, 20, false, false)]
        public int CodigoSiape { get; set; }

        [DBColumnProperty("codigomarinha", DBFieldTypes.dbInt, 20, false, false)]
        public int CodigoMarinha { get; set; }

        [DBColumnProperty("codigoaero", DBFieldTypes.dbInt, 20, false, false)]
        public string CodigoAERO { get; set; }
    }
}
