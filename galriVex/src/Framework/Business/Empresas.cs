/*
 * Maps each row of the "empresas" table to an Empresas object and loads related companies through
 * the BaseClass query helpers. Companies form a hierarchy through the master column, and the
 * Subalternas and ActiveSubalternas methods walk it recursively. The ActiveItens overloads start
 * from the logged-in user's own company, found through Usuarios, and then add its active
 * descendants. The text-search overloads match the same text against domain, e-mail and legal
 * name.
 */
using System;
using galriVex.Veloz.Framework;
using galriVex.JALNOTO.Framework;
using System.Collections.Generic;

namespace galriVex.Framework.Business
{
    [DBTableClass("empresas")]
    public class Empresas : BaseClass, IDisposable
    {

        /// <summary>
        /// Falls back to the trade name only when the legal name is exactly "". A null legal name
        /// is returned as null, because null != "" is true.
        /// </summary>
        public override string ToString()
        {
            if (RazaoSocial != "")
                return RazaoSocial;
            else
                return NomeFantasia;
        }

        public Empresas()
            : base()
        {
        }
        
        /// <summary>
        /// Calls Inicialize before the defaults are set. Gold, Plus, Plano, ActivationKey and the
        /// three dates are not set here, so they keep the language defaults of 0, null and
        /// DateTime.MinValue. Assigning "" to CEP, Email and the Telefone properties compiles only
        /// through a conversion from string on those types.
        /// </summary>
        public Empresas(Session session)
            : base()
        {
            this.Inicialize(session);
            this.Bairro = "";
            this.CEP = "";
            this.Cidade = "";
            this.CNPJ = 0;
            this.IE = 0;
            this.Logradouro = "";
            this.Master = 0;
            this.NomeFantasia = "";
            this.RazaoSocial = "";
            this.Telefone1 = "";
            this.Telefone2 = "";
            this.UF = "";
            this.Dominio = "";
            this.Email = "";
            this.Vendedor = "";
            this.Perfil = "";
            this.Avatar = "";
        }

        #region Propriedades

        [DBColumnProperty("dominio", DBFieldTypes.dbVarChar, 30, false, false)]
        public string Dominio { get; set; }

        [DBColumnProperty("razao", DBFieldTypes.dbVarChar, 50, false, false)]
        public string RazaoSocial { get; set; }

        [DBColumnProperty("fantasia", DBFieldTypes.dbVarChar, 50, false, false)]
        public string NomeFantasia { get; set; }

        [DBColumnProperty("cnpj", DBFieldTypes.dbBigint, 0, false, false)]
        public double CNPJ { get; set; }

        [DBColumnProperty("ie", DBFieldTypes.dbBigint, 0, false, false)]
        public double IE { get; set; }

        [DBColumnProperty("logradouro", DBFieldTypes.dbVarChar, 60, false, false)]
        public string Logradouro { get; set; }

        [DBColumnProperty("bairro", DBFieldTypes.dbVarChar, 50, false, false)]
        public string Bairro { get; set; }

        [DBColumnProperty("cidade", DBFieldTypes.dbVarChar, 50, false, false)]
        public string Cidade { get; set; }

        [DBColumnProperty("uf", DBFieldTypes.dbVarChar, 2, false, false)]
        public string UF { get; set; }

        [DBColumnProperty("cep", DBFieldTypes.dbVarChar, 12, false, false)]
        public Cep CEP { get; set; }

        [DBColumnProperty("email", DBFieldTypes.dbVarChar, 250, false, false)]
        public Email Email { get; set; }

        [DBColumnProperty("telefone1", DBFieldTypes.dbVarChar, 14, false, false)]
        public Telefone Telefone1 { get; set; }

        [DBColumnProperty("telefone2", DBFieldTypes.dbVarChar, 14, false, false)]
        public Telefone Telefone2 { get; set; }

        [DBColumnProperty("master", DBFieldTypes.dbInt, 0, false, false)]
        public int Master { get; set; }

        [DBColumnProperty("gold", DBFieldTypes.dbInt, 0, false, false)]
        public int Gold { get; set; }

        [DBColumnProperty("plus", DBFieldTypes.dbInt, 0, false, false)]
        public int Plus { get; set; }

        [DBColumnProperty("avatar", DBFieldTypes.dbVarChar, 255, false, false)]
        public string Avatar { get; set; }

        [DBColumnProperty("perfil", DBFieldTypes.dbVarChar, 255, false, false)]
        public string Perfil { get; set; }

        #endregion

        /// <summary>
        /// Dispose only sets this flag and releases nothing itself. Calling it again, including
        /// from the finalizer, has no further effect.
        /// </summary>
        bool disposed = false;
        
        public void Dispose()
        {
            if (!disposed)
            {
                disposed = true;
            }
        }

        ~Empresas()
        {
            this.Dispose();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal: O'Neil
        /// becomes O''Neil. Null stays null, and concatenating null later adds nothing, so the
        /// search pattern becomes '%%%%' and matches every row.
        /// </summary>
        private static string Escapar(String valor)
        {
            return valor == null ? null : valor.Replace("'", "''");
        }

        public List<Empresas> Itens(PublishStatus status)
        {
            List<Empresas> retorno = new List<Empresas>();
            object[] itens = Itens("disabled = @arg1 order by dominio", status);
            if (itens != null)
            {
                // Each returned object is cast to Empresas by the foreach. When the base query
                // returns null, the result is an empty list.
                foreach (Empresas eco in itens)
                {
                    retorno.Add(eco);
                }
            }
            return retorno;
        }
        /// <summary>
        /// Returns every company whose domain, e-mail or legal name contains the filter text,
        /// sorted by domain. In a LIKE pattern '%%' acts the same as '%'.
        /// </summary>
        public List<Empresas> Itens(String filtro)
        {
            List<Empresas> retorno = new List<Empresas>();
            filtro = Escapar(filtro);
            object[] itens = base.Itens("(dominio like '%%" + filtro + "%%' or email like '%%" + filtro + "%%'  or razao like '%%" + filtro + "%%') order by dominio");
            if (itens != null)
            {
                foreach (Empresas eco in itens)
                {
                    retorno.Add(eco);
                }
            }
            return retorno;
        }


        /// <summary>
        /// The logged-in user's company always comes first. After it comes every active descendant
        /// in pre-order, where each child is followed at once by its own subtree.
        /// </summary>
        public List<Empresas> ActiveItens()
        {
            List<Empresas> retorno = new List<Empresas>();

            Empresas me = new Empresas(this.Session);
            Usuarios uso = new Usuarios(this.Session);
            uso.Open(this.Session.LoggedUser.ID);
            me.Open(uso.Empresa);
            retorno.Add(me);

            retorno.AddRange(ActiveSubalternas(me.ID));
            return retorno;
        }

        /// <summary>
        /// The recursion stops only at a company with no active children, so master links must form
        /// a tree with no cycle. Example: A has children B and C, and B has child D. The call for A
        /// returns B, D, C.
        /// </summary>
        public List<Empresas> ActiveSubalternas(int empresa)
        {
            List<Empresas> retorno = new List<Empresas>();
            object[] itens = base.ActiveItens("[master] = " + empresa + " order by dominio");
            if (itens != null)
            {
                foreach (Empresas eco in itens)
                {
                    retorno.Add(eco);
                    retorno.AddRange(ActiveSubalternas(eco.ID));
                }
            }

            return retorno;
        }

        /// <summary>
        /// The user's own company is added without being checked against the filter. Only its
        /// descendants are filtered.
        /// </summary>
        public List<Empresas> ActiveItens(String filtro)
        {
            List<Empresas> retorno = new List<Empresas>();

            Empresas me = new Empresas(this.Session);
            Usuarios uso = new Usuarios(this.Session);
            uso.Open(this.Session.LoggedUser.ID);
            me.Open(uso.Empresa);
            retorno.Add(me);

            retorno.AddRange(ActiveSubalternas(me.ID, filtro));
            return retorno;
        }

        /// <summary>
        /// Works like ActiveSubalternas(int), but it uses base.Itens, so companies are not limited
        /// to active ones.
        /// </summary>
        public List<Empresas> Subalternas(int empresa)
        {
            List<Empresas> retorno = new List<Empresas>();
            object[] itens = base.Itens("[master] = " + empresa + " order by dominio");
            if (itens != null)
            {
                foreach (Empresas eco in itens)
                {
                    retorno.Add(eco);
                    retorno.AddRange(Subalternas(eco.ID));
                }
            }

            return retorno;
        }

        /// <summary>
        /// Walks the whole subtree, including companies that do not match, so matches below a
        /// non-matching company are still found. Each call adds the matches from deeper levels
        /// first, then the matching direct children. Example: A has children B and C, B has child
        /// D, and only D matches. The call for A then returns [D].
        /// </summary>
        public List<Empresas> Subalternas(int empresa, String filtro)
        {
            List<Empresas> retorno = new List<Empresas>();
            // The raw filter is passed to the recursive calls and escaped once in each call, so
            // quotes are never doubled twice.
            string seguro = Escapar(filtro);
            object[] encontradas = base.Itens("[master] = " + empresa + " and (dominio like '%%" + seguro + "%%' or email like '%%" + seguro + "%%' or razao like '%%" + seguro + "%%') order by dominio");
            object[] filhas = base.Itens("[master] = " + empresa + " order by dominio");
            if (filhas != null)
            {
                foreach (Empresas eco in filhas)
                {
                    retorno.AddRange(Subalternas(eco.ID, filtro));
                }
            }
            foreach (Empresas eco in encontradas)
            {
                retorno.Add(eco);
            }

            return retorno;
        }

        /// <summary>
        /// Active-only twin of Subalternas(int, filtro), with the same order: matches from deeper
        /// levels come before the matching direct children.
        /// </summary>
        public List<Empresas> ActiveSubalternas(int empresa, String filtro)
        {
            List<Empresas> retorno = new List<Empresas>();
            string seguro = Escapar(filtro);
            object[] filhas = base.ActiveItens("master = " + empresa + " order by dominio");
            object[] encontradas = base.ActiveItens("master = " + empresa + " and (dominio like '%%" + seguro + "%%' or email like '%%" + seguro + "%%' or razao like '%%" + seguro + "%%') order by dominio");
            if (filhas != null)
            {
                foreach (Empresas eco in filhas)
                {
                    retorno.AddRange(ActiveSubalternas(eco.ID, filtro));
                }
            }
            foreach (Empresas eco in encontradas)
            {
                retorno.Add(eco);
            }

            return retorno;
        }

        /// <summary>
        /// Mapped columns from here on are not set by the session constructor, so they keep their
        /// defaults until a load fills them.
        /// </summary>
        [DBColumnProperty("activation", DBFieldTypes.dbVarChar, 30, false, false)]
        public String ActivationKey { get; set; }

        [DBColumnProperty("proximovencimento", DBFieldTypes.dbdatetime, 0, false, false)]
        public DateTime Vencimento { get; set; }

        [DBColumnProperty("ultimopagamento", DBFieldTypes.dbdatetime, 0, false, false)]
        public DateTime UltimoPagamento { get; set; }

        [DBColumnProperty("dataativacao", DBFieldTypes.dbdatetime, 0, false, false)]
        public DateTime DataAtivacao { get; set; }

        [DBColumnProperty("plano", DBFieldTypes.dbInt, 0, false, false)]
        public int Plano { get; set; }

        [DBColumnProperty("vendedor", DBFieldTypes.dbVarChar, 50, false, false)]
        public string Vendedor { get; set; }
    }
}
