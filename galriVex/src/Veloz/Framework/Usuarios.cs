/*
 * Holds a row of the usuarios table and logs users in. Sigin queries through a second Usuarios
 * bound to the same Session, then stores the first usable row as Session.LoggedUser or clears it.
 * Session must be set first, through the Session constructor or Inicialize, since both Sigin and
 * Grupo go through it. Dispose, also run by the finalizer, only blanks LogSession on the object.
 */
using System;
using System.Collections.Generic;

namespace galriVex.Veloz.Framework
{
	/// <summary>
	/// Summary description for Usuarios.
	/// </summary>
	[DBTableClass("usuarios")]
	public class Usuarios : BaseClass, IDisposable
	{
		/// <summary>
		/// Empty means not loaded yet. If a group's name is itself empty, or Grupos.Open fails for
		/// GPOID, every read of Grupo queries again.
		/// </summary>
		private string _grupo = "";

		public Usuarios()
		{
		}

		public Usuarios(Session session)
		{
			Inicialize(session);
			Sobrenome = "";
			Nome = "";
			// "0" is one of the two logsession values the Sigin filter accepts.
			LogSession = "0";
			Login = "";
			GPOID = 0;
            Email = "";
		}

		/// <summary>
		/// Name of the group the user belongs to. This field is only loaded when used.
		/// </summary>
		public string Grupo
		{
			get
			{
				if (_grupo == "" && Session != null)
				{
					Grupos g = new Grupos(Session);
					if (g.Open(GPOID))
						_grupo = g.Nome;
				}
				return _grupo;
			}
		}

        [DBColumnProperty("login", DBFieldTypes.dbVarChar, 50, false, false)]
		public string Login { get; set; }

        [DBColumnProperty("email", DBFieldTypes.dbVarChar, 500, false, false)]
        public virtual galriVex.JALNOTO.Framework.Email Email { get; set; }

        [DBColumnProperty("sobrenome", DBFieldTypes.dbVarChar, 50, false, false)]
		public string Sobrenome { get; set; }

        [DBColumnProperty("nome", DBFieldTypes.dbVarChar, 50, false, false)]
		public string Nome { get; set; }

        [DBColumnProperty("password", DBFieldTypes.dbVarChar, 20, false, false)]
		public string Password { get; set; }

        [DBColumnProperty("GPOID", DBFieldTypes.dbInt, 0, false, false)]
		public int GPOID { get; set; }

        [DBColumnProperty("logsession", DBFieldTypes.dbVarChar, 30, false, false)]
		public string LogSession { get; set; }

		#region Methods

		/// <summary>
		/// Validates the username and the password and sets the logged user of the session when they are valid.
		/// </summary>
		public bool Sigin(string username, string password)
		{
            // Reset first so the flag describes only this attempt.
            BloqueadoPorTempo = false;
			Usuarios u = new Usuarios();
			u.Inicialize(this.Session);
            foreach (Usuarios b in u.Itens("login = @arg1 and password = @arg2 and (disabled=0 or disabled = 1) and (logsession='0' or logsession = '') ", username, password))
            {
                // A row whose UpdateDate is still in the future sets BloqueadoPorTempo, and the
                // loop goes on. A past-dated row that is not Ativo is skipped silently. For
                // example, a match dated tomorrow gives false with the flag true, while a later
                // Ativo match dated yesterday still gives true and leaves the flag true.
                if (b.UpdateDate < System.DateTime.Now)
                {
                    if (b.Disabled == PublishStatus.Ativo)
                    {
                        Session.LoggedUser = b;
                        return true;
                    }
                }
                else
                    BloqueadoPorTempo = true;
            }
            // The previous logged user is dropped when no row passes both checks.
            Session.LoggedUser = null;
            return false;
		}

		#endregion

		#region IDisposable Members

		private bool disposed = false;

		public void Dispose()
		{
			if (!disposed)
			{
				LogSession = "";
				disposed = true;
			}
		}

		~Usuarios()
		{
			Dispose();
		}

		#endregion

        public List<Usuarios> Itens(PublishStatus status)
        {
            List<Usuarios> list = new List<Usuarios>();
            object[] itens = Itens("disabled = @arg1", status);
            // A null result becomes an empty list, so callers never get null.
            if (itens != null)
                foreach (Usuarios item in itens)
                    list.Add(item);
            return list;
        }

        public List<Usuarios> ActiveItens()
        {
            List<Usuarios> list = new List<Usuarios>();
            object[] itens = base.ActiveItens();
            if (itens != null)
                foreach (Usuarios item in itens)
                    list.Add(item);
            return list;
        }

        public override string ToString()
        {
            // Nome is returned when it is not empty, including when it is null, since null is not
            // equal to "".
            if (Nome != "")
                return Nome;
            else
                return Login;
        }

        public bool BloqueadoPorTempo
        {
            get;
            set;
        }
	}
}
