/*
 * Hands out fourteen database Session objects, one per property, all built against the same host
 * with port 3306 and differing only in the database name and a numeric sixth argument. Each
 * property creates its Session on the first read, stores it in the matching private field and
 * returns that same cached object on every later read of the same Connections instance. Nothing is
 * shared between instances, so two Connections objects build two separate sets of Sessions. No
 * Session is created until its property is read.
 */
using galriVex.Veloz.Framework;

namespace galriVex.Framework
{
    public class Connections
    {
        /// <summary>
        /// Backing fields for the properties below; each stays null until its property is first
        /// read, and nothing in this class ever sets one back to null.
        /// </summary>
        private Session _MatriculasIndexerSession;
        private Session _MexDBSession;
        private Session _AeroDBSession;
        private Session _MarinhaDBSession;
        private Session _SiapeDBSession;
        private Session _VelozCadDBSession;
        private Session _INSSDBSession;
        private Session _CampanhaINSSDBSession;
        private Session _CampanhaSIAPEDBSession;
        private Session _CampanhaAERODBSession;
        private Session _CampanhaMARINHADBSession;
        private Session _CampanhaMEXDBSession;
        private Session _INFBENDBSession;
        private Session _IndexadorSIAPE;
        
        public Session MatriculasIndexerSession
        {
            get
            {
                // The database name appears twice in the argument list, as the third and the fifth
                // argument; every property in this class passes the same value in both places.
                if (_MatriculasIndexerSession == null)  _MatriculasIndexerSession = new Session("mysql.records.example", "mysql.records.example", "appdb13", "DB_PASSWORD", "appdb13", 0, "", 3306);
                return _MatriculasIndexerSession;
            }
            
        }
        public Session MexDBSession
        {
            get
            {
                // Same lazy pattern as above: the null check is the only guard, so the Session is
                // built once per Connections instance and then reused.
                if (_MexDBSession == null) _MexDBSession = new Session("mysql.records.example", "mysql.records.example", "appdb02", "DB_PASSWORD", "appdb02", 0, "", 3306);
                return _MexDBSession;
            }
            
        }
        public Session AeroDBSession
        {
            get
            {
                if (_AeroDBSession == null) _AeroDBSession = new Session("mysql.records.example", "mysql.records.example", "appdb", "DB_PASSWORD", "appdb", 0, "", 3306);
                return _AeroDBSession;
            }
            
        }
        public Session MarinhaDBSession
        {
            get
            {
                if (_MarinhaDBSession == null) _MarinhaDBSession = new Session("mysql.records.example", "mysql.records.example", "appdb01", "DB_PASSWORD", "appdb01", 0, "", 3306);
                return _MarinhaDBSession;
            }
            
        }
        public Session SiapeDBSession
        {
            get
            {
                if (_SiapeDBSession == null) _SiapeDBSession = new Session("mysql.records.example", "mysql.records.example", "appdb03", "DB_PASSWORD", "appdb03", 0, "", 3306);
                return _SiapeDBSession;
            }
            
        }
        public Session VelozCadDBSession
        {
            get
            {

                if (_VelozCadDBSession == null) _VelozCadDBSession = new Session("mysql.records.example", "mysql.records.example", "appdb11", "DB_PASSWORD", "appdb11", 0, "", 3306);
                return _VelozCadDBSession;
            }
            
        }
        public Session INSSDBSession
        {
            get
            {

                if (_INSSDBSession == null) _INSSDBSession = new Session("mysql.records.example", "mysql.records.example", "appdb04", "DB_PASSWORD", "appdb04", 0, "", 3306);
                return _INSSDBSession;
            }
            
        }
        public Session CampanhaINSSDBSession
        {
            get
            {
                // The non-Campanha properties pass 0 as the sixth argument; this one passes 9999,
                // while the other Campanha properties pass 99999.
                if (_CampanhaINSSDBSession == null) _CampanhaINSSDBSession = new Session("mysql.records.example", "mysql.records.example", "appdb05", "DB_PASSWORD", "appdb05", 9999, "", 3306);
                return _CampanhaINSSDBSession;
            }
            
        }
        public Session CampanhaSIAPEDBSession
        {
            get
            {
                // Same construction as CampanhaINSSDBSession except for the database name and a
                // sixth argument of 99999.
                if (_CampanhaSIAPEDBSession == null) _CampanhaSIAPEDBSession = new Session("mysql.records.example", "mysql.records.example", "appdb08", "DB_PASSWORD", "appdb08", 99999, "", 3306);
                return _CampanhaSIAPEDBSession;
            }
            
        }
        public Session CampanhaAERODBSession
        {
            get
            {
                if (_CampanhaAERODBSession == null) _CampanhaAERODBSession = new Session("mysql.records.example", "mysql.records.example", "appdb09", "DB_PASSWORD", "appdb09", 99999, "", 3306);
                return _CampanhaAERODBSession;
            }
            
        }
        public Session CampanhaMARINHADBSession
        {
            get
            {
                if (_CampanhaMARINHADBSession == null) _CampanhaMARINHADBSession = new Session("mysql.records.example", "mysql.records.example", "appdb10", "DB_PASSWORD", "appdb10", 99999, "", 3306);
                return _CampanhaMARINHADBSession;
            }
            
        }
        public Session CampanhaMEXDBSession
        {
            get
            {
                if (_CampanhaMEXDBSession == null) _CampanhaMEXDBSession = new Session("mysql.records.example", "mysql.records.example", "appdb07", "DB_PASSWORD", "appdb07", 99999, "", 3306);
                return _CampanhaMEXDBSession;
            }
        }
        public Session INFBENDBSession
        {
            get
            {
                // There is no setter, so a cached Session can't be swapped out; a fresh one needs
                // a new Connections instance.
                if (_INFBENDBSession == null) _INFBENDBSession = new Session("mysql.records.example", "mysql.records.example", "appdb12", "DB_PASSWORD", "appdb12", 0, "", 3306);
                return _INFBENDBSession;
            }
        }

        /// <summary>
        /// Unlike the other properties, this name has no Session or DBSession suffix, but it is
        /// built the same way and cached in _IndexadorSIAPE.
        /// </summary>
        public Session IndexadorSIAPE
        {
            get
            {
                if (_IndexadorSIAPE == null) _IndexadorSIAPE = new Session("mysql.records.example", "mysql.records.example", "appdb15", "DB_PASSWORD", "appdb15", 0, "", 3306);
                return _IndexadorSIAPE;
            }
        }
    }
}
