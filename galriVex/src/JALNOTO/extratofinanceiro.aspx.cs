/*
 * Renders a company's financial statement. On first load it reads the company id from the query
 * string, builds a side menu of popup links for two specific user IDs, and turns the company's
 * active ledger items into an HTML table with green credit rows and red debit rows. The SLDSession
 * property lazily creates and caches the framework session in ASP.NET session state. It also
 * records this page as the return target whenever that session is inactive. Present and future
 * balances are summed in the same loop that writes the rows.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using galriVex.Veloz.Framework;

namespace galriVex.JALNOTO
{
    public partial class extratofinanceiro : System.Web.UI.Page
    {
        /// <summary>
        /// Every use in Page_Load goes through this getter, so an inactive session records the
        /// return URL again on each read.
        /// </summary>
        public galriVex.Veloz.Framework.Session SLDSession
        {
            get
            {
                if (Session["session"] == null)
                {
                    Session["session"] = Global.GetSession(Session, Response);
                }
                galriVex.Veloz.Framework.Session s = (galriVex.Veloz.Framework.Session)Session["session"];

                if (!s.Active)
                {
                    Global.SetUltimaPagina(Session, "extratofinanceiro.aspx?id=" + Request["id"] + "&op=" + Request["op"]);
                }
                return s;
            }
            set { Session["session"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {

            // Called on every request, postbacks included, before the first-load work below.
            Global.GetFromCookie(SLDSession, Response, Request);
            if (!IsPostBack)
            {
                // A missing id makes the ToString call throw, and a non-numeric one makes
                // int.Parse throw, so nothing is rendered; the parsed value feeds the popup links
                // and the item query.
                int id = int.Parse(Request["id"].ToString());
                lblTitulo.Text="Extrato Financeiro";
                lblSubTitulo.Text="Lista as transações financeiras";
                imgIco.ImageUrl="images/tabelacoeficiente_169_169.png";
                ltrSideMenus.Text = "";
                string menus = "";
                // Only the logged users with ID 2 or 295 get a side menu; everyone else gets an
                // empty menu literal.
                if (SLDSession.LoggedUser.ID == 2 || SLDSession.LoggedUser.ID == 295)
                {
                    // The count query takes the raw request id. If the company already has ledger
                    // rows, the three posting popups are offered; otherwise only the account
                    // activation popup is.
                    if (SLDSession.ExecuteScalar("select count(*) from extratofinanceiro where empresa = @arg1", Request["id"].ToString()) > 0)
                    {
                        menus = menus + "<a href=\"javascript: window.open ('financeiro_addproduto.aspx?id=" + id.ToString() + "','mywindow','menubar=1,resizable=1,width=350,height=250');\"><li><img src=\"images/add.png\">Adicionar produto</img></li></a>";
                        menus = menus + "<a href=\"javascript: window.open ('financeiro_debito.aspx?id=" + id.ToString() + "','mywindow','menubar=1,resizable=1,width=350,height=250');\"><li><img src=\"images/stop_red.png\">Informar Débito</img></li></a>";
                        menus = menus + "<a href=\"javascript: window.open ('financeiro_credito.aspx?id=" + id.ToString() + "','mywindow','menubar=1,resizable=1,width=350,height=250');\"><li><img src=\"images/add.png\">Informar Crédito</img></li></a>";
                    }
                    else
                    {
                        menus = menus + "<a href=\"javascript: window.open ('financeiro_criaconta.aspx?id=" + id.ToString() + "','mywindow','menubar=1,resizable=1,width=350,height=250');\"><li><img src=\"images/add.png\">Ativar conta</img></li></a>";
                    }
                }

                ltrSideMenus.Text = menus;
        
                galriVex.JALNOTO.Framework.ExtratoFinanceiro financeiro = new galriVex.JALNOTO.Framework.ExtratoFinanceiro(SLDSession);

                string s = "<table style=\"width:100%; text-align:left;\">";
                // atual sums only items dated on or before now, and futuro sums every item;
                // credits add and debits subtract. Example: a credit of 100 dated yesterday and a
                // debit of 30 dated next week give atual 100 and futuro 70.
                real atual=0;
                real futuro = 0;
                foreach (galriVex.JALNOTO.Framework.ExtratoFinanceiro item in financeiro.ActiveItens(id))
                {
                    if (item.TipoDeRegistro == galriVex.JALNOTO.Framework.ExtratoFinanceiro.TipoRegistro.Credito)
                    {
                        s = s + "  <tr style=\"color:Green;\">";
                        // Title and document are joined with a pipe and HTML-encoded together. The
                        // amount goes in the fourth cell for credits and the fifth for debits, so
                        // the two kinds line up in separate columns.
                        s = s + "       <td style=\"width:20px\">C</td><td>" +  item.DataBase.ToShortDateString() + "</td><td>" + HttpUtility.HtmlEncode(item.Titulo + "|" + item.Documento) + "</td><td style=\"width:100px\">" + new galriVex.Veloz.Framework.real(item.Valor).ToString() + "</td><td style=\"width:100px\"></td>";
                        if (item.DataBase <= DateTime.Now)
                        {
                            atual = (real)(atual.value + new galriVex.Veloz.Framework.real(item.Valor).value);
                        }
                        futuro = (real)(futuro.value + new galriVex.Veloz.Framework.real(item.Valor).value);
                    }
                    else
                    {
                        s = s + "  <tr style=\"color:Red;\">";
                        s = s + "       <td style=\"width:20px\">D</td><td>" + item.DataBase.ToShortDateString() + "</td><td>" + HttpUtility.HtmlEncode(item.Titulo + "|" + item.Documento) + "</td><td style=\"width:100px\"></td><td style=\"width:100px\">" + new galriVex.Veloz.Framework.real(item.Valor).ToString() + "</td>";
                        if (item.DataBase <= DateTime.Now)
                        {
                            atual = (real)(atual.value - new galriVex.Veloz.Framework.real(item.Valor).value);
                        }
                        futuro = (real)(futuro.value - new galriVex.Veloz.Framework.real(item.Valor).value);
                    }
                    s = s + "   </tr>";
                }
                s = s + "</table>";
                s = s + "<div>Debito Presente: " + atual.ToString() + "</div>";
                s = s + "<div>Debito Futuro: " + futuro.ToString() + "</div>";
                ltrExtrato.Text = s; 

            }
        }
    }
}
