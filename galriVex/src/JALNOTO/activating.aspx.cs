/*
 * Activates a company account from an emailed key and can resend that key. On load, an email query
 * value is shown in lblEmail. When an ssid value is present, the matching inactive company is
 * switched on, its disabled users are re-enabled and a welcome email is sent, ending at
 * ativado.aspx or, if sending failed, at ops.aspx. An unknown key or an already active company
 * leads to default.aspx. The resend link looks the company up by the address shown in lblEmail.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using galriVex.Framework.Business;
using galriVex.Veloz.Framework;

namespace galriVex.JALNOTO
{
    public partial class activating : System.Web.UI.Page
    {
        /// <summary>
        /// Inside this page, Session indexed with a key is the ASP.NET session state, while Session
        /// as a type is the framework class; the framework object is created through
        /// Global.GetSession on first access and kept under the "session" key.
        /// </summary>
        public Session SLDSession
        {
            get
            {
                if (Session["session"] == null) Session["session"] = Global.GetSession(Session, Response);
                Session session = (Session)Session["session"];
                return session;
            }
            set
            {
                Session["session"] = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            //verifico a permissão de acesso e carrego os dados da tela     
            Global.GetFromCookieWithoutRedirection(SLDSession,Response,Request);
            // The default target is the error page; only a successful welcome email replaces it
            // with ativado.aspx.
            string path = "ops.aspx?msg=ocorreu uma falha ao enviar o email com dados da ativação";
            if (Request["email"] != "" && Request["email"] != null)
            {
                // Encoded before display because it comes from the query string; lnkReenvio_Click
                // decodes the label text again to recover the raw address.
                lblEmail.Text = HttpUtility.HtmlEncode(Request["email"].ToString());
            }
            if (Request["ssid"] != "" && Request["ssid"] != null)
            {
                Empresas empresas = new Empresas(SLDSession);
                if (empresas.Open(empresas, " activation = @arg1", Request["ssid"]))
                {
                    lblEmail.Text = empresas.Email;
                    // Only an existing, still inactive company is activated. A second visit with
                    // the same link ends at default.aspx, because the update below clears the
                    // activation key, so the lookup on it no longer matches.
                    if (empresas.ID > 0 && empresas.Disabled == PublishStatus.Inativo)
                    {
                        // Dates are written as year-month-day with two-digit month and day, so the
                        // seventh month prints as 07; the next due date uses AddDays(7), which
                        // rolls over month and year ends. The where clause also matches the
                        // activation key, so the row changes only if the key read by Open is still
                        // stored.
                        SLDSession.ExecuteNonQuery("update empresas set activation = '', "
                            + "disabled = 0 , "
                            + "gold=1,"
                            + "confirmado=1,"
                            + "dataativacao='" + System.DateTime.Now.Year + "-" + System.DateTime.Now.Month.ToString("00") + "-" + System.DateTime.Now.Day.ToString("00") + "' , "
                            + "ultimopagamento='2012-01-01',"
                            + "proximovencimento='" + System.DateTime.Now.AddDays(7).Year + "-" + System.DateTime.Now.AddDays(7).Month.ToString("00") + "-" + System.DateTime.Now.AddDays(7).Day.ToString("00") + "'"
                            + " where id=@arg1 and activation=@arg2", empresas.ID, empresas.ActivationKey);

                        // Runs after the company update and re-enables every disabled user of that
                        // company.
                        SLDSession.ExecuteNonQuery("update usuarios set disabled = 0 where disabled = 1 and empresa = @arg1",
                            empresas.ID);  //all sub users active

                        string msg = "<p>Parabéns</p>"
                            + "<p></p>"
                            + "<p>O seu sistema acabou de ser ativado e está pronto para o uso!</p> \r\n"
                            + "<p>O seu login de administração é admin@" + empresas.NomeFantasia + "!</p> \r\n"
                            + "<p>Para testar o sistema, acesse http://www.teste.records.example</p> \r\n"
                            + "<p>Caso tenha esquecido sua senha, utilize o endereço http://www.records.example/givemethecontrol.aspx para recuparação!</p>";

                        if (empresas.Email.Send("[Bem vindo ao LanvoTor]", msg))
                        {
                            path = "ativado.aspx";
                        }

                        Response.Redirect(path);
                    }
                    else
                    {
                        Response.Redirect("default.aspx");
                    }
                }
                else
                {
                    Response.Redirect("default.aspx");
                }
            }
        }
        /// <summary>
        /// Relies on lblEmail keeping its text across the postback, and HtmlDecode undoes the
        /// encoding applied in Page_Load. When the email is sent, the method does nothing more and
        /// the page simply renders again.
        /// </summary>
        protected void lnkReenvio_Click(object sender, EventArgs e)
        {
            Empresas empresas = new Empresas(SLDSession);
            if (empresas.Open(empresas, " email = @arg1", HttpUtility.HtmlDecode(lblEmail.Text)))
            {
                if (empresas.ID > 0 && empresas.Disabled == PublishStatus.Inativo)
                {
                    string msg = "<p>Prezado(a) <b>" + empresas.RazaoSocial + "</b></p>";
                    msg += "<p></p>";
                    msg += "<p>O login foi criado com sucesso no sistema LanvoTor, no dia/hora " + System.DateTime.Now + "</p> \r\n";
                    msg += "<p>Porém, para termos certeza, que este cadastro não foi feito sem o seu conhecimento, o mesmo deve ser confirmado!</p> \r\n";
                    msg += "<p></p>";
                    msg += "<p>Se você mesmo que criou este acesso, clique no link abaixo. Caso contrário, ignore este email!</p>";
                    msg += "<p>http://www.records.example/activating.aspx?ssid=" + empresas.ActivationKey + "</p>";
                    msg += "<p></p>";

                    if (empresas.Email.Send("[Ativação de conta LanvoTor]", msg))
                    {
                    }
                    else
                    {
                        Response.Redirect("ops.aspx?msg=ocorreu uma falha ao enviar o email com dados da ativação");
                    }
                }
                else
                {
                    Response.Redirect("default.aspx");
                }
            }
            else
            {
                Response.Redirect("default.aspx");
            }
        }
    }
}
