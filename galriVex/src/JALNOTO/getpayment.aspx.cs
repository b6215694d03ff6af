/*
 * Shows a logged-in user when their company's usage period ends and gives a payment link for
 * renewal. If the company has no unexpired row in pagamentos, a PagSeguro payment request is
 * registered for the company's plan. The returned checkout URL is then saved as a new pagamentos
 * row due in one month and emailed to the company, and later visits within that month reuse the
 * saved URL. Visitors without a logged-in user are sent to default.aspx.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Uol.PagSeguro;
using galriVex.Veloz.Framework;
using galriVex.Framework.Business;
using galriVex.JALNOTO.Framework;

namespace galriVex.JALNOTO
{
    public partial class getpayment : System.Web.UI.Page
    {
        /// <summary>
        /// Framework session cached under its own "sessionb" key, separate from the "session" key
        /// the master page uses, and created through Global.GetSession on first read.
        /// </summary>
        public galriVex.Veloz.Framework.Session SLDSession
        {
            get
            {
                if ((galriVex.Veloz.Framework.Session)Session["sessionb"] == null)
                {
                    Session["sessionb"] = Global.GetSession(Session, Response);
                }

                galriVex.Veloz.Framework.Session session = (galriVex.Veloz.Framework.Session)Session["sessionb"];

                return session;
            }
            set
            {
                Session["sessionb"] = value;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            Global.GetFromCookieWithoutRedirection(SLDSession, Response, Request);
            // An ID of zero counts as not logged in, the same as a missing user.
            if (SLDSession == null || SLDSession.LoggedUser == null || SLDSession.LoggedUser.ID == 0)
            {
               Response.Redirect("default.aspx");
               return;
            }
            
            string retval = "";
            galriVex.Framework.Business.Usuarios u = new galriVex.Framework.Business.Usuarios(SLDSession);

            u.Open(SLDSession.LoggedUser.ID);

            // Looks for a payment link whose vencimento has not yet passed; an empty result means
            // a new charge has to be registered.
            retval = SLDSession.GetFirstString("select uri from pagamentos where empresa = @arg1 and vencimento > @arg2", u.Empresa, DateTime.Now);
            if (retval == "")
            {
                int plano = 0;
                plano = SLDSession.GetFirstInt("select plano from empresas where disabled = 0 and id = @arg1", u.Empresa);

                // No charge is created for companies without a plan or whose plan equals the VELOZ
                // value; retval then stays "" and the links below get an empty href.
                if (plano != 0 && plano != (int)galriVex.Framework.Business.Usuarios.Empresas.VELOZ)
                {
                    decimal preco = (decimal)SLDSession.GetFirstInt("select valor from planos where id = @arg1", plano);
                    PaymentRequest payment = new PaymentRequest();
                    // The charged amount is one cent under the plan value: a valor of 50 becomes
                    // 49.99 in the single item, while the pagamentos row stores the whole 50.
                    payment.Items.Add(new Item(plano.ToString(), "LanvoTor - " + SLDSession.GetFirstString("select nome from planos where id = @arg1", plano), 1, preco - (decimal)0.01));
                    AccountCredentials credentials = new AccountCredentials("cobranca@loja.example", "YOUR_PAGSEGURO_TOKEN");


                    // The reference encodes company, year, month and plan: company 12, month 3 and
                    // plan 4 give E12A, then the year, then M3P4.
                    string reff = "E" + u.Empresa + "A" + DateTime.Now.Year + "M" + DateTime.Now.Month + "P" + plano;
                    payment.Currency = "BRL";
                    payment.Reference = reff;

                    System.Uri url = PaymentService.Register(credentials, payment);


                    retval = url.ToString();

                    // Saving the URL with a vencimento one month ahead is what lets the lookup
                    // above find and reuse it for the following month.
                    SLDSession.ExecuteNonQuery("insert into pagamentos (ref,empresa,emissao,plano,valor,vencimento,pago,uri,trans,notificado) values (@arg1,@arg2,@arg3,@arg4,@arg5,@arg6,0,@arg7,'',1)", reff, u.Empresa, DateTime.Now, plano, (int)preco, DateTime.Now.AddMonths(1), retval);
                    try
                    {
                        Email email = new Email(SLDSession.GetFirstString("select email from empresas where id = @arg1 and disabled = 0", u.Empresa));
                        email.Send("Renovação de conta", "Renove o seu período de utilização! Utilize <a href=\"" + retval + "\" >este boleto</a> para efetuar a renovação!");
                    }
                    catch (Exception erro)
                    {
                        // Email failures are reported through Global.DisparaErro without stopping
                        // the page, so the payment link is still shown.
                        Global.DisparaErro(erro, SLDSession, Session, Request, this);
                    }
                }
            }

            string proximovencimento = SLDSession.GetFirstString("select proximovencimento from empresas where disabled = 0 and id = @arg1", u.Empresa);

            // A company with no stored date falls back to a fixed early date, which is already
            // past, so it is shown the expired message.
            if (proximovencimento == "")
                proximovencimento = "2012-01-01";

            DateTime dle = DateTime.Parse(proximovencimento);
            if (dle < DateTime.Now)
            {
                ltr.Text = "Seu período de utilização do sistema terminou! <br/> Renove o seu período de utilização! Utilize <a href=\"" + retval + "\" >este boleto</a> para efetuar a renovação!";

            }
            else
            {
                ltr.Text = "Seu período de utilização do sistema termina em " + dle.ToShortDateString() + "<br/> Renove o seu período de utilização! Utilize <a href=\"" + retval + "\" >este boleto</a> para efetuar a renovação!";
            }
        }
    }
}
