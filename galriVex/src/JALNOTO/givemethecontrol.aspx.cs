/*
 * Password-recovery page. On a button click it loosely checks the typed email and loads the newest
 * user row with that address. If the account is active, it emails the stored password; in every
 * other case it shows a message in the literal. SLDSession creates the framework session once,
 * keeps it in ASP.NET session state under "session" and reuses it on later requests.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using galriVex.Veloz.Framework;
using galriVex.Framework.Business;
using Usuarios = galriVex.Framework.Business.Usuarios;

namespace galriVex.JALNOTO
{
    public partial class givemethecontrol : System.Web.UI.Page
    {

        #region SLDSession
        /// <summary>
        /// Session
        /// </summary>
        public Session SLDSession
        {
            get
            {
                // On first access the framework session is built and cached under the "session"
                // key, so later calls and requests reuse the same object.
                if ((Session)Session["session"] == null)
                {
                    Session["session"] = galriVex.JALNOTO.Global.GetSession(Session, Response);
                }

                Session session = (Session)Session["session"];

                return session;
            }
            set { Session["session"] = value; }
        }
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void recuperar_Click(object sender, System.EventArgs e)
        {
            // Clears any earlier message so each postback shows only its own result.
            ltr.Text = "";

            // Only checks that the trimmed text contains "@" and "." somewhere. For example,
            // "a.b@c" passes and "user@host" fails.
            if (!(txtEmail.Text.Trim().Contains("@")) || !txtEmail.Text.Trim().Contains("."))
            {
                ltr.Text = "Email inválido. Precisamos de um email valido para consultar os usuários existentes!";
                return;
            }


            Usuarios u = new Usuarios(this.SLDSession);
            // "order by version desc" makes Open load the newest version of the row for this
            // address. A false return from Open is treated as not registered.
            if (u.Open(u, " email = @arg1 order by version desc", txtEmail.Text.Trim()))
            {
                // For an inactive account the method returns with the literal left empty, so
                // nothing is sent or shown.
                if (u.ID > 0 && u.Disabled == PublishStatus.Inativo)
                {
                    return;
                }
                else if (u.ID > 0 && (int)u.Disabled == (int)PublishStatus.Ativo)
                {
                    // The HTML body is built by concatenation, with the user's name and stored
                    // password inserted as they are.
                    var Conteudo = "<p>Prezado(a) <b>" + u.Nome + "</b></p>";
                    Conteudo += "<p></p>";
                    Conteudo += "<p>foi solicitado em nosso site, que resebeste esta senha por email em " + DateTime.Now + "</p> \r\n";
                    Conteudo += "<p>Sua senha é <b>" + u.Password + "</b></p>";

                    u.Email.Send("[Ativação de conta MaisCadastros]", Conteudo);

                    ltr.Text = "Verifique sua caixa de entrada!";
                }
                else if (u.ID > 0)
                {
                    // Reached when the ID is positive but Disabled is neither Inativo nor Ativo.
                    ltr.Text = "O usuário informado foi excluido do sistema! entre em contato com a central de atendimento!";
                }
                else
                {
                    // Open succeeded but left ID at 0 or below. The text matches the failed-Open
                    // branch except for the final period.
                    ltr.Text = "Email não cadastrado em nossas bases!";
                }
            }
            else
            {
                ltr.Text = "Email não cadastrado em nossas bases";
            }

        }
}
}
