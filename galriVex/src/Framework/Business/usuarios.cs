/*
 * Maps the usuarios table on top of the Veloz framework's Usuarios, adding company, master and
 * user-limit columns. Users are listed either by company or by the logged user's hierarchy. The
 * hierarchy is one level deep: the logged user, then the rows whose master equals that user's ID.
 * Listing methods build a where clause, pass it to the base Itens and cast each result. The Active
 * variants add disabled = 0. The filtered variants match login or email with LIKE against the
 * filter wrapped in % signs, bound as @arg1. A negative empresa falls back to the hierarchy.
 */
using System.Collections.Generic;


namespace galriVex.Framework.Business
{
    [galriVex.Veloz.Framework.DBTableClass("usuarios")]
    public class Usuarios : galriVex.Veloz.Framework.Usuarios
    {
        public enum Empresas { PJ = 2, PJP4 = 101, VELOZ = 137, LANVOTOR = 134 }

        public Usuarios()
        {
        }

        public Usuarios(galriVex.Veloz.Framework.Session session)
            : base(session)
        {
        }

        [galriVex.Veloz.Framework.DBColumnProperty("empresa", galriVex.Veloz.Framework.DBFieldTypes.dbInt, 0, false, false)]
        public int Empresa
        {
            get;
            set;

        }

        /// <summary>
        /// ID of the user this one reports to; Subalternos and ActiveSubalternos select by it.
        /// </summary>
        [galriVex.Veloz.Framework.DBColumnProperty("master", galriVex.Veloz.Framework.DBFieldTypes.dbInt, 0, false, false)]
        public int Master
        {
            get;
            set;

        }

        [galriVex.Veloz.Framework.DBColumnProperty("limiteusuarios", galriVex.Veloz.Framework.DBFieldTypes.dbInt, 0, false, false)]
        public int LimiteUsuarios
        {
            get;
            set;
        }



        /// <summary>
        /// Opens the logged user by ID, then appends only its direct subordinates; their own
        /// subordinates are not included.
        /// </summary>
        internal List<Usuarios> Itens()
        {
            List<Usuarios> result = new List<Usuarios>();
            Usuarios u = new Usuarios(Session);
            u.Open(Session.LoggedUser.ID);
            result.Add(u);
            result.AddRange(Subalternos(u.ID));
            return result;
        }

        /// <summary>
        /// Este método é muito importante pq se baseia na template do sistema para s eexibir apenas usuarios que estão ativos
        /// </summary>
        /// <returns> uma lista de usuarios levando em consideração o usuario logado</returns>
        internal List<Usuarios> ActiveItens()
        {
            List<Usuarios> result = new List<Usuarios>();
            Usuarios u = new Usuarios(Session);
            u.Open(Session.LoggedUser.ID);
            result.Add(u);
            result.AddRange(ActiveSubalternos(u.ID));
            return result;
        }

        internal List<Usuarios> ActiveItens(string Filtro)
        {
            List<Usuarios> result = new List<Usuarios>();
            Usuarios u = new Usuarios(Session);
            u.Open(Session.LoggedUser.ID);
            result.Add(u);
            result.AddRange(ActiveSubalternos(u.ID, Filtro));
            return result;
        }

        internal List<Usuarios> Itens(int empresa)
        {
            // For a given company, rows with disabled 0 or 1 are returned, so rows holding any
            // other disabled value are left out.
            if (empresa < 0) return Itens();
            return (Itens("([disabled] = 0 or [disabled] = 1) and [empresa] = " + empresa.ToString()));
        }

        /// <summary>
        /// Retorna todos os itens da tabela empresa (excluindo os marcados com flag disabled)
        /// </summary>
        /// <param name="empresa">Id da empresa a ser filtrada</param>
        /// <param name="filtro">filtro que será aplicado sobre os campos login e email</param>
        /// <returns></returns> 
        internal List<Usuarios> ActiveItens(int empresa, string filtro)
        {
            // With no company the filter still applies, but to the logged user's active
            // subordinates. The logged user is added first without being checked against the
            // filter.
            if (empresa < 0) return ActiveItens(filtro);
            return ItensFiltrados("([disabled] = 0) and [empresa] = " + empresa.ToString() + " and ([login] like @arg1 or email like @arg1)", filtro);
        }



        /// <summary>
        /// Retorna todos os itens da tabela empresa (incluindo os marcados com flag disabled)
        /// </summary>
        /// <param name="empresa">Id da empresa a ser filtrada</param>
        /// <param name="filtro">filtro que será aplicado sobre os campos login e email</param>
        /// <returns></returns> 
        internal List<Usuarios> Itens(int empresa, string filtro)
        {
            // As in ActiveItens(string), the logged user is added unfiltered and only the
            // subordinates are matched against filtro.
            if (empresa < 0)
            {
                List<Usuarios> result = new List<Usuarios>();
                Usuarios u = new Usuarios(Session);
                u.Open(Session.LoggedUser.ID);
                result.Add(u);
                result.AddRange(Subalternos(u.ID, filtro));
                return result;
            }
            return ItensFiltrados("[empresa] = " + empresa.ToString() + " and ([login] like @arg1 or email like @arg1)", filtro);
        }

        internal List<Usuarios> ActiveItens(int empresa)
        {
            if (empresa < 0) return ActiveItens();
            // Calls the string overload of Itens, not the int one, restricted to active rows of
            // that company.
            return Itens("([disabled] = 0) and [empresa] = " + empresa.ToString());
        }

        /// <summary>
        /// Passes the where clause to the base class and casts every returned BaseClass to
        /// Usuarios.
        /// </summary>
        internal List<Usuarios> Itens(string sql)
        {
            List<Usuarios> lresult = new List<Usuarios>();
            foreach (galriVex.Veloz.Framework.BaseClass b in base.Itens(sql))
            {
                lresult.Add((Usuarios)b);
            }
            return lresult;

        }

        private List<Usuarios> ItensFiltrados(string sql, string filtro)
        {
            List<Usuarios> lresult = new List<Usuarios>();
            // A filter "ana" becomes "%ana%", matching it anywhere in login or email. An empty
            // filter becomes "%%", which matches every value that is not null.
            foreach (galriVex.Veloz.Framework.BaseClass b in base.Itens(sql, "%" + filtro + "%"))
            {
                lresult.Add((Usuarios)b);
            }
            return lresult;
        }

        internal List<Usuarios> Subalternos(int master)
        {
            return Itens(" [master] = " + master.ToString());
        }

        internal List<Usuarios> ActiveSubalternos(int master)
        {
            return Itens("([disabled] = 0 ) and [master] = " + master.ToString());
        }

        internal List<Usuarios> ActiveSubalternos(int master, string Filter)
        {
            return ItensFiltrados("([disabled] = 0 ) and [master] = " + master.ToString() + " and ([login] like @arg1 or email like @arg1)", Filter);
        }

        internal List<Usuarios> Subalternos(int master, string Filter)
        {
            return ItensFiltrados(" [master] = " + master.ToString() + " and ([login] like @arg1 or email like @arg1)", Filter);
        }

    }
}
