/*
 * Builds a printable directory of users grouped by company. It opens the logged user's record to
 * find their company, prints that company's details and a table of its active users, then repeats
 * the details and user table for each active subordinate of that company. Every value passes
 * through Encode before being concatenated into the HTML placed in ltrLista.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using galriVex.Veloz.Framework;
using galriVex.Framework.Business;
using Usuarios = galriVex.Framework.Business.Usuarios;


namespace galriVex.JALNOTO
{
    public partial class usuarioslistprint : System.Web.UI.Page
    {

        /// <summary>
        /// Creates the Session lazily and records this page as the last page when that Session is
        /// inactive.
        /// </summary>
        public Session SLDSession
        {
            get
            {
                if (((Session)Session["session"]) == null)
                {
                    Session["session"] = Global.GetSession(Session, Response);

                }
                Session session = ((Session)Session["session"]);

                if (!(session.Active))
                {
                    Global.SetUltimaPagina(Session, "usuarioslistprint.aspx");

                }
                return ((Session)Session["session"]);
            }
            set { Session["session"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Global.GetFromCookie(SLDSession, Response, Request);

            ddlBrowse.Text = SLDSession.LoggedUser.Nome;

            Usuarios usr = new Usuarios(SLDSession);

            // Opening the logged user's own record supplies Empresa, the company the directory
            // starts from.
            usr.Open(SLDSession.LoggedUser.ID);
            
            Empresas ent = new Empresas(SLDSession);
            string v = "";

            ent.Open(usr.Empresa);

            v += "<h1>" + Encode(ent.RazaoSocial) + "</h1><h3>";
            v += "<div>" + Encode(ent.NomeFantasia) + "</div>";
            v += "<div>" + Encode(ent.CNPJ) + "</div>";
            v += "<div>" + Encode(ent.Telefone1) + "</div>";
            v += "<div>" + Encode(ent.Email) + "</div>";
            v += "<div>" + Encode(ent.Logradouro) + "</div>";
            v += "<div>" + Encode(ent.Bairro) + "</div>";
            v += "<div>" + Encode((ent.Cidade + " " + ent.UF).Trim()) + "</div>";

            v += "<h5><table style=\"padding-left:10px;padding-right:10px;\"><tr><td style=\"padding-left:10px;padding-right:10px;\">Nome</td><td style=\"padding-left:10px;padding-right:10px;\">Login</td><td style=\"padding-left:10px;padding-right:10px;\">Grupo</td><td style=\"padding-left:10px;padding-right:10px;\">Email</td></tr>";

            // The same Usuarios instance serves as the query entry point, so the users listed here
            // come from ActiveItens for this company's id.
            foreach (Usuarios SubUsr in usr.ActiveItens(ent.ID))
            {
                v += "<tr><td style=\"padding-left:10px;padding-right:10px;\">" + Encode(SubUsr.Nome) + "</td><td style=\"padding-left:10px;padding-right:10px;\">" + Encode(SubUsr.Login) + "</td><td style=\"padding-left:10px;padding-right:10px;\">" + Encode(SubUsr.Grupo) + "</td><td style=\"padding-left:10px;padding-right:10px;\">" + Encode(SubUsr.Email) + "</td></tr>";
            }
            v += "</table><br/>";

             // Each active subordinate of the user's company gets its own heading block and a
             // freshly opened table with the same header row.
             foreach (Empresas ent2 in ent.ActiveSubalternas(usr.Empresa))
            {
                v += "<h1>" + Encode(ent2.RazaoSocial) + "</h1><h3>";
                v += "<div>" + Encode(ent2.NomeFantasia) + "</div>";
                v += "<div>" + Encode(ent2.CNPJ) + "</div>";
                v += "<div>" + Encode(ent2.Telefone1) + "</div>";
                v += "<div>" + Encode(ent2.Email) + "</div>";
                v += "<div>" + Encode(ent2.Logradouro) + "</div>";
                v += "<div>" + Encode(ent2.Bairro) + "</div>";
                v += "<div>" + Encode((ent2.Cidade + " " + ent2.UF).Trim()) + "</div>";

                v += "<h5><table style=\"padding-left:10px;padding-right:10px;\"><tr><td style=\"padding-left:10px;padding-right:10px;\">Nome</td><td style=\"padding-left:10px;padding-right:10px;\">Login</td><td style=\"padding-left:10px;padding-right:10px;\">Grupo</td><td style=\"padding-left:10px;padding-right:10px;\">Email</td></tr>";

                foreach (Usuarios SubUsr in usr.ActiveItens(ent2.ID))
                {
                    v += "<tr><td style=\"padding-left:10px;padding-right:10px;\">" + Encode(SubUsr.Nome) + "</td><td style=\"padding-left:10px;padding-right:10px;\">" + Encode(SubUsr.Login) + "</td><td style=\"padding-left:10px;padding-right:10px;\">" + Encode(SubUsr.Grupo) + "</td><td style=\"padding-left:10px;padding-right:10px;\">" + Encode(SubUsr.Email) + "</td></tr>";
                }
                v += "</table><br/>";
            }
             ltrLista.Text = v;
        }

        /// <summary>
        /// Convert.ToString turns null into an empty string, so missing fields render as empty
        /// cells instead of failing.
        /// </summary>
        private static string Encode(object value)
        {
            return HttpUtility.HtmlEncode(Convert.ToString(value));
        }
    }
}
