/*
 * Builds a printable list of the logged user's company and its subordinate companies. It opens the
 * user's Usuarios record to find the company, writes that company's details, then appends the same
 * details for each company returned by Subalternas. All values pass through Encode, and the
 * concatenated HTML is placed in ltrLista.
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
    public partial class empresaslistprint : System.Web.UI.Page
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
                    Global.SetUltimaPagina(Session, "empresaslistprint.aspx");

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
            // Trimming means a missing city or state leaves no stray space between them.
            v += "<div>" + Encode((ent.Cidade + " " + ent.UF).Trim()) + "</div>";

            v += "<h5>";

            // Each subordinate gets its own heading followed by the same detail lines as the main
            // company.
            foreach (Empresas SubEnt in ent.Subalternas(ent.ID))
            {
                v += "<h3>" + Encode(SubEnt.RazaoSocial) + "</h3><h5>";
                v += "<div>" + Encode(SubEnt.NomeFantasia) + "</div>";
                v += "<div>" + Encode(SubEnt.CNPJ) + "</div>";
                v += "<div>" + Encode(SubEnt.Telefone1) + "</div>";
                v += "<div>" + Encode(SubEnt.Email) + "</div>";
                v += "<div>" + Encode(SubEnt.Logradouro) + "</div>";
                v += "<div>" + Encode(SubEnt.Bairro) + "</div>";
                v += "<div>" + Encode((SubEnt.Cidade + " " + SubEnt.UF).Trim()) + "</div>";
            }
            ltrLista.Text = v;
        }

        /// <summary>
        /// Convert.ToString turns null into an empty string and any other value into its text,
        /// which is then HTML-encoded before being concatenated into the page.
        /// </summary>
        private static string Encode(object value)
        {
            return HttpUtility.HtmlEncode(Convert.ToString(value));
        }
    }
}
