/*
 * Maps one row of the menus table: a named entry with a title, tooltip text, an icon number, a URL
 * and a Parent value, saved and loaded through BaseClass's versioned persistence.
 */
using galriVex.Veloz.Framework;

namespace galriVex.Veloz.Framework
{
    [DBTableClass("menus")]
    public class Menus : BaseClass
    {
        /// <summary>
        /// Runs BaseClass's session-free reset and leaves the string columns null.
        /// </summary>
        public Menus() { }

        /// <summary>
        /// Sets all four string columns to empty strings, so a menu made with a session starts with
        /// no null text.
        /// </summary>
        public Menus(Session session) : base(session)
        {
            Inicialize(session);
            Nome = "";
            Title = "";
            ToolTipText = "";
            URL = "";
        }

        [DBColumnProperty("nome", DBFieldTypes.dbVarChar, 80)]
        public string Nome { get; set; }

        [DBColumnProperty("ToolTipText", DBFieldTypes.dbVarChar, 80)]
        public string ToolTipText { get; set; }

        [DBColumnProperty("Icon", DBFieldTypes.dbInt)]
        public int Icon { get; set; }

        [DBColumnProperty("Parent", DBFieldTypes.dbInt)]
        public int Parent { get; set; }

        [DBColumnProperty("URL", DBFieldTypes.dbBlob)]
        public string URL { get; set; }

        [DBColumnProperty("Title", DBFieldTypes.dbVarChar, 80)]
        public string Title { get; set; }


    }
}
