/*
 * Read-only view of one user for printing. On the first, non-postback request with an id, it loads
 * that user, the user's company and, if there is one, the master user, and writes their values
 * into text boxes.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using galriVex.Framework;
using galriVex.Framework.Business;
using galriVex.Veloz.Framework;
using Usuarios = galriVex.Framework.Business.Usuarios;

namespace galriVex.JALNOTO
{
    public partial class usuariosprint : System.Web.UI.Page
    {
        public Session SLDSession
        {
            get
            {
                if (Session["session"] == null) Session["session"] = Global.GetSession(Session, Response);
                Session session = (Session)Session["session"];
                
                if (!session.Active) //Se a sessão não estiver mais ativa
                {
                    // Records this page with its id through Global.SetUltimaPagina; the session is
                    // returned either way.
                    Global.SetUltimaPagina(Session,"usuariosprint.aspx&id=" + Request["id"]);
                }
                return session;
            }
            set
            {
                Session["session"] = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Global.GetFromCookie(SLDSession, Response, Request);
            
            if (!IsPostBack)
            {
                int ID = 0;

                if (Request["id"] != null)
                {
                    // Prefixing "0" makes an empty id parse as 0, and "42" becomes "042" and then
                    // 42; a non-numeric or negative id makes int.Parse throw.
                    ID = int.Parse("0" + Request["id"]);
                    Open(ID);
                }
            }
        }

        private void Open(int ID)
        {
            Usuarios primary = new Usuarios(SLDSession);
            primary.Open(ID);
            txtEmail.Text = primary.Email;
            Empresas Emp = new Empresas(SLDSession);
            Emp.Open(primary.Empresa);

            // Strips the company domain from the login, so "ana@acme" with Dominio "acme" shows as
            // "ana".
            string k = "@" + Emp.Dominio;
            primary.Login = primary.Login.Replace(k, "");
            txtLogin.Text = primary.Login;
            txtUser.Text = primary.Login;
            // Overwrites the value set on the line above, so txtUser ends up showing the user's
            // name.
            txtUser.Text = primary.Nome;
            txtLimiteUsuariosFilhos.Text = primary.LimiteUsuarios.ToString() + " usuários"; 
            if (primary.Disabled == PublishStatus.Ativo)
                chkAtivo.Text = "SIM";
            else
                chkAtivo.Text = "NÃO";

            // A Master of 0 or less shows "Super Usuário" instead of looking up a master user.
            if (primary.Master > 0)
            {
                Usuarios uMaster = new Usuarios(SLDSession);

                uMaster.Open(primary.Master);

                ddlUsuarioMaster.Text = uMaster.Nome;
            }
            else
                ddlUsuarioMaster.Text = "Super Usuário";

            ddlGrupo.Text = primary.GPOID.ToString();
        }

    }
}
