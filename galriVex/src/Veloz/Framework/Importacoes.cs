/*
 * Maps one row of the importacoes table, which records a named upload by its original and server
 * file names, with counts of records, imported rows and failures; ids, versions and loading come
 * from BaseClass.
 */
using galriVex.Veloz.Framework;

namespace galriVex.Veloz.Framework
{
    [DBTableClass("importacoes")]
    public class Importacoes : BaseClass
    {
        /// <summary>
        /// Runs BaseClass's session-free reset and leaves Nome null.
        /// </summary>
        public Importacoes() { }

        /// <summary>
        /// Sets Nome to an empty string after the base setup with the given session.
        /// </summary>
        public Importacoes(Session session): base (session)
        {
            this.Inicialize(session);
            Nome = "";
        }


        [DBColumnProperty("nome", DBFieldTypes.dbVarChar, 50)]
        public string Nome { get; set; }

        [DBColumnProperty("originalfilename", DBFieldTypes.dbVarChar, 500)]
        public string OriginalFileName { get; set; }

        [DBColumnProperty("serverFileName", DBFieldTypes.dbChar, 50)]
        public string ServerFileName { get; set; }

        [DBColumnProperty("registros", DBFieldTypes.dbInt)]
        public int registros { get; set; }

        [DBColumnProperty("importados", DBFieldTypes.dbInt)]
        public int importados { get; set; }

        [DBColumnProperty("falhas", DBFieldTypes.dbInt)]
        public int falhas { get; set; }

    }
}
