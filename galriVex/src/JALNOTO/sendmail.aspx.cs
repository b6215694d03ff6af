/*
 * Sends one typed message to each address in the "email" query value and records each successful
 * send. On a first request, Page_Load fills the title and message boxes from the "title" and "msg"
 * query values. btnSend_Click walks the address list, adds one line of HTML per address to ltr,
 * and locks the form once a send succeeds. SLDSession keeps the framework session in
 * Session["session"] and supplies the sender's login, e-mail and ID.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace galriVex.JALNOTO
{
    public partial class sendmail : System.Web.UI.Page
    {
        /// <summary>
        /// Creates the session through Global.GetSession on first use. When the session is not
        /// active, it passes this page's address, with its title, msg and email query values, to
        /// Global.SetUltimaPagina.
        /// </summary>
        public galriVex.Veloz.Framework.Session SLDSession
        {
            get
            {
                if ((galriVex.Veloz.Framework.Session)Session["session"] == null)
                {
                    Session["session"] = Global.GetSession(Session, Response);
                }
                galriVex.Veloz.Framework.Session Result = (galriVex.Veloz.Framework.Session)Session["session"];
                if (Result.Active == false)
                {
                    Global.SetUltimaPagina(Session, "sendmail.aspx?title=" + Request["title"] + "&msg=" + Request["msg"] + "&email=" + Request["email"]);
                }
                return Result;
            }
            set { Session["session"] = value; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                txtTitulo.Text = "[LanvoTor] Informativo " + SLDSession.LoggedUser.Login;
                txtTitulo.Text = Request["title"];
                txtMSG.Text = Request["msg"];
            }
        }
        protected void btnSend_Click(object sender, EventArgs e)
        {

            ltr.Text = "";
            string Emails = Request["email"];
            Emails = Emails.Replace("@@", ";");
            foreach (var item in Emails.Split(';'))
            {
                if (item != "")
                {
                    try
                    {
                        // The string converts implicitly to Framework.Email. Any exception for
                        // this address is caught below, so the loop moves on to the next one.
                        Framework.Email em = item;
                        if (em.Valid)
                        {
                            string userlogged = SLDSession.LoggedUser.Login + " (" + SLDSession.LoggedUser.Email + ") ";


                            string body = txtMSG.Text + "<br/><br/><b><h4>Mais cadastros informa:</h4><h5>Este email foi enviado via sistema pelo usuário " + userlogged + " em " + DateTime.Now.ToShortDateString() + " as " + DateTime.Now.ToShortTimeString() + "</h5></b>";

                            if (em.Send(txtTitulo.Text, body))
                            {
                                // Only a successful send is stored, and it keeps the bare message
                                // and title rather than the signed body.
                                SLDSession.ExecuteNonQuery("insert into emails(email,usuario,body,title,data) values (@arg1,@arg2,@arg3,@arg4,now())", em.Value, SLDSession.LoggedUser.ID, txtMSG.Text,txtTitulo.Text);
                                ltr.Text += "<div style=\"color=00DD00;\">Email enviado com sucesso para " + HttpUtility.HtmlEncode(em.Value) + "!</div>";
                                txtTitulo.ReadOnly = true;
                                txtMSG.ReadOnly = true;
                                btnSend.Enabled = false;
                            }
                            else
                            {
                                ltr.Text += "<div style=\"color=DD0000;\">Falha ao enviar email para " + HttpUtility.HtmlEncode(em.Value) + "!</div>";
                            }
                        }
                        else
                        {
                            ltr.Text += "<div style=\"color=DD0000;\">Endereço de Email " + HttpUtility.HtmlEncode(item) + " inválido!</div>";
                        }
                        // Pauses one second after each address handled without an exception, so
                        // ten addresses take at least ten seconds.
                        System.Threading.Thread.Sleep(1000);
                    }
                    catch
                    {
                        ltr.Text += "<div style=\"color=DD0000;\">Falha de sistema ao enviar email para " + HttpUtility.HtmlEncode(item) + "!</div>";
                    }
                }
            }
        }
    }
}
