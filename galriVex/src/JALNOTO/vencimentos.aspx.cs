/*
 * Renders an ASP.NET page listing enabled companies grouped by next due date, with one table row
 * per date, one column per plan and one card per company holding contact details and action links.
 * Page_Load reads an optional "consulta" query filter and builds a side menu with bulk email and
 * print links. It then builds the plan header and walks the companies, ordered by due date and
 * plan, placing each card in its plan's column. The filter button redirects back with the filter
 * in the query string, so the first-load path rebuilds everything. Session state is reached lazily
 * through SLDSession.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace galriVex.JALNOTO
{
    public partial class vencimentos : System.Web.UI.Page
    {
        #region "Declaração de Variáveis e Objetos"

        /// <summary>
        /// Lazily creates the framework session in ASP.NET session state on first use; when it is
        /// inactive, records this page through Global.SetUltimaPagina before returning it.
        /// </summary>
        public galriVex.Veloz.Framework.Session SLDSession
        {
            get
            {
                if ((galriVex.Veloz.Framework.Session)Session["session"] == null)
                {
                    Session["session"] = Global.GetSession(Session, Response);
                }

                galriVex.Veloz.Framework.Session objSession = (galriVex.Veloz.Framework.Session)Session["session"];
                if (!objSession.Active)
                {
                    Global.SetUltimaPagina(Session, "vencimentos.aspx");
                }

                return objSession;
            }

            set
            {
                Session["session"] = value;
            }
        }
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, before any of the session queries below.
            Global.GetFromCookie(SLDSession, Response, Request);
            // The whole grid is built only on a first load; the filter button redirects rather
            // than relying on postback rendering.
            if (!IsPostBack)
            {

                string Filtro = "";
                object[] FiltroArgs = new object[0];
                string ConsultaNome;
                ConsultaNome = Request["consulta"];
                if (!string.IsNullOrEmpty(Request["consulta"]))
                {
                    // Each space becomes a wildcard, so "ana lima" is sent as "%%ana%%lima%%" for
                    // the same @arg1 in all three LIKE tests; with no filter, Filtro stays empty
                    // and FiltroArgs holds no arguments.
                    ConsultaNome = ConsultaNome.Replace(" ", "%%");
                    Filtro = " and (email like @arg1 or dominio like @arg1 or fantasia like @arg1)";
                    FiltroArgs = new object[] { "%%" + ConsultaNome + "%%" };
                }

                
                this.ltrSideMenus.Text = "";
                string menu = "";
                string lstEmails = "";
                // Selects enabled companies whose next due date is more than 15 days past and that
                // have no emails row dated before that same cutoff; both parameters are that
                // cutoff.
                var dados = SLDSession.GetObjects("select email from empresas where disabled = 0 and (select count(*) from emails where emails.email = empresas.email and emails.data < @arg1) = 0 and proximovencimento < @arg2 order by proximovencimento,plano", DateTime.Now.AddDays(-15), DateTime.Now.AddDays(-15));
                if (dados!=null && dados.Length > 0)
                {
                    foreach (var row in dados)
                    {
                        // Addresses are joined with "@@", leaving a trailing separator, e.g.
                        // "a@x@@b@y@@".
                        lstEmails = lstEmails + row[0] + "@@";
                    }
                    if (lstEmails != "") { 
                        menu = menu + "<a href=\"javascript: window.open ('sendmail.aspx?email=" + JsArg(lstEmails) +"&title=Estamos sentindo sua falta&msg=Estamos sentindo sua falta no MaisCadastros. Visite-nos novamente pois o site está cheio de novidades!','mywindow','menubar=1,resizable=1,width=450,height=350');\"><li><img src=\"images/mail_replayall.png\">Email em massa</img></li></a>";
                    }
                }
                menu = menu + "<a href=\"javascript: window.open ('vencimentosprint.aspx','mywindow','menubar=1,resizable=1,width=350,height=250');\"><li><img src=\"images/printer.png\">Imprimir</img></li></a>";
                
                this.lblTitulo.Text = "Vencimentos";
                this.lblSubTitulo.Text = "Visualiza o histórico de vencimentos dos planos ativos";
                this.imgIco.ImageUrl = "images/moneycare.png";

                List<int> planos = new List<int>();
                string html = "";
                int lastid;
                // One row per plan that has at least one company matching the filter; row[0] is
                // the plan id, row[1] its name and row[4] its price, shown with two decimals.
                object[][] dataPlano = SLDSession.GetObjects("select * from planos,empresas where planos.id = empresas.plano " + Filtro + " group by planos.id order by planos.id", FiltroArgs);
                lastid = -1;
                html = html + "<div class=\"vendasdiv\"><table><tr><td class=\"vendasvencimento\" >Vencimento</td>";
                // planos keeps the header column order, so an index into it is the column position
                // used by the card placement below; the inner scan skips repeated ids.
                foreach (var row in dataPlano)
                {
                    int id = int.Parse(row[0].ToString());
                    bool achou = false;
                    foreach (int value in planos)
                    {
                        if (value == id)
                        {
                            achou = true;
                            break;
                        }
                    }
                    if (!achou)
                    {
                        html = html + "<td class=\"vendasplano\">" + id + " - " + HttpUtility.HtmlEncode(Convert.ToString(row[1])) + "(R$ " + double.Parse(row[4].ToString()).ToString("0.00") + ")" + "</td>";
                        planos.Add(id);
                    }
                }
                

                this.ltrSideMenus.Text = menu;

                // Uses the same filter as the header and is ordered by due date, then plan, which
                // lets the placement below fill the cells of a row from left to right.
                object[][] data = SLDSession.GetObjects("select * from empresas where disabled = 0 " + Filtro + " order by proximovencimento,plano", FiltroArgs);
                int lastyear = 0;
                int lastmonth = 0;
                int lastday = 0;
                html = html + "</tr>";
                string clr = "b";
                int lastplan = 0;
                // Columns read below: 21 due date, 22 plan id, 23 last payment, 14 company id, 20
                // name, 9 email, 10 and 15 phones, 6 city, 7 state.
                DateTime dtlast = new DateTime(1900, 1, 1);
                foreach (var row in data)
                {
                    dtlast = DateTime.Parse(row[21].ToString());
                    int plano = int.Parse(row[22].ToString());
                    DateTime ultimopg = DateTime.Parse(row[23].ToString());
                    String grt = "";
                    // A year of 1900 or earlier means no payment is recorded and no face is shown;
                    // otherwise a payment within the last month shows the smiling image and an
                    // older one shows the sad one.
                    if (ultimopg.Year > 1900)
                    {
                        if (ultimopg > DateTime.Now.AddMonths(-1))
                        {
                            grt = "<img src=\"images/smyle.png\"/>";
                        }
                        else
                        {
                            grt = "<img src=\"images/sad.png\"/>";
                        }
                    }
                    String vc = "";

                    // Overdue dates add "vencida" to the row class, e.g.
                    // "vendasvencimentovencidab".
                    if (dtlast<DateTime.Now)
                    {
                        vc = "vencida";
                    }
                    // lastyear is 0 only before the first company, so the first row opens with
                    // shade "a". A later change of day, month or year closes the row, flips the
                    // shade between "a" and "b", and resets lastplan and lastid so that placement
                    // restarts at the first column.
                    if (lastyear == 0)
                    {
                        clr = "a";
                        html = html + "<tr class=\"vendasvencimento" + vc + clr + "\"><td>" + dtlast.ToShortDateString() + "</td><td>";
                    }
                    else
                    {
                        if (dtlast.Year != lastyear || dtlast.Month != lastmonth || dtlast.Day != lastday)
                        {
                            if (clr == "a")
                            {
                                clr = "b";
                            }
                            else
                            {
                                clr = "a";
                            }
                            html = html + "</tr><tr  class=\"vendasvencimento" + vc + clr + "\"><td>" + dtlast.ToShortDateString() + "</td><td>";
                            lastplan=0;
                            lastid = -1;
                        }
                    }
                    bool achou = false;
                    // Consecutive companies with the same plan on the same date share one cell, so
                    // no scan is done.
                    if (lastid != plano)
                    {
                        // Starting at the current column, each non-matching plan closes a cell and
                        // opens the next. Example: with planos [1,3,5], lastplan 0 and plan 3,
                        // column 0 adds one "</td><td>", then index 1 matches and lastplan becomes
                        // 1.
                        for (int i = lastplan; i < planos.Count; i++)
                        {
                            if (plano == planos[i])
                            {
                                lastplan = i;
                                achou = true;
                                break;
                            }
                            else
                            {
                                html = html + "</td><td>";
                            }
                        }
                        // When the plan's column lies before lastplan, a new table row with an
                        // empty date cell is started and the scan repeats from the first column.
                        if (!achou)
                        {
                            html = html + "</td></tr><tr><td></td><td>";
                            lastplan = 0;
                            for (int i = lastplan; i < planos.Count; i++)
                            {
                                if (plano == planos[i])
                                {
                                    lastplan = i;
                                    achou = true;
                                    break;
                                }
                                else
                                {
                                    html = html + "</td><td>";
                                }
                            }
                        }
                    }


                    String classCard = "vendascard";


                    String telefone = row[15].ToString();
                    Framework.Telefone t = (Framework.Telefone)row[10].ToString();
                    String cidade = row[6].ToString();
                    String uf = row[7].ToString();
                    
                    
                    String link = "";
                    // A boleto link is looked up only when the due date is less than five days
                    // away or already past, and it is shown only for an absolute http or https URI
                    // of an unpaid payment.
                    if (dtlast < DateTime.Now.AddDays(5))
                    {
                        string uri = SLDSession.GetFirstString("select uri from pagamentos where empresa = @arg1 and pago = 0", row[14]);
                        Uri uriBoleto;
                        if (uri != "" && Uri.TryCreate(uri, UriKind.Absolute, out uriBoleto) && (uriBoleto.Scheme == Uri.UriSchemeHttp || uriBoleto.Scheme == Uri.UriSchemeHttps))
                        {
                            link = "<a href=\"javascript: window.open ('" + JsArg(uri) + "','mywindow','menubar=1,resizable=1,width=450,height=350');\">Abrir Boleto</a>";
                        }
                    }
                    // Values placed inside javascript: links go through JsArg; the plain profile
                    // href gets URL encoding and then attribute encoding, and displayed text gets
                    // HTML encoding.
                    string idArg = JsArg(row[14]);
                    string idHref = HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(Convert.ToString(row[14])));
                    string nomeHtml = HttpUtility.HtmlEncode(Convert.ToString(row[20]));
                    string emailArg = JsArg(row[9]);
                    string emailHtml = HttpUtility.HtmlEncode(Convert.ToString(row[9]));
                    string detalhesHtml = "<h6>" + HttpUtility.HtmlEncode((string)t) + "</h6><h6>" + HttpUtility.HtmlEncode(telefone) + "</h6><h6>" + HttpUtility.HtmlEncode(cidade) + "</h6><h6>" + HttpUtility.HtmlEncode(uf) + "</h6>";
                    link = link + "<br/><a href=\"javascript: window.open ('empresasacc.aspx?id=" + idArg + "','mywindow','menubar=1,resizable=1,width=450,height=350');\">Atender este cliente!<img src=\"images/user_comment.png\"/></a>";
                    link = link + "<br/><a href=\"javascript: window.open ('vencimentosadd.aspx?id=" + idArg + "','mywindow','menubar=1,resizable=1,width=450,height=350');\">Informar Pagamento!<img src=\"images/accept.png\"/></a>";
                    link = link + "<br/><a href=\"javascript: window.open ('plusadd.aspx?id=" + idArg + "','mywindow','menubar=1,resizable=1,width=450,height=350');\">Adicionar Plus!<img src=\"images/add.png\"/></a>";
                    // Overdue companies get a mail link prefilled with a title and message; the
                    // others get a link with only the address.
                    if (dtlast < DateTime.Now)
                    {
                        html = html + "<div class=\"" + classCard + "\"><h5><b><a href=\"empresascad.aspx?object=empresas&op=view&id=" + idHref + "\">" + nomeHtml + "</a>" + grt + "</b></h5><h6><a href=\"javascript: window.open ('sendmail.aspx?email=" + emailArg + "&title=Estamos sentindo sua falta&msg=Estamos sentindo sua falta no MaisCadastros. Visite-nos novamente pois o site está cheio de novidades!','mywindow','menubar=1,resizable=1,width=450,height=350');\">" + emailHtml + "  <img src=\"images/mail_replayall.png\"/></a></h6>" + detalhesHtml + link + "</div>";
                    }
                    else
                    {
                        html = html + "<div class=\"" + classCard + "\"><h5><b><a href=\"empresascad.aspx?object=empresas&op=view&id=" + idHref + "\">" + nomeHtml + "</a>" + grt + "</b></h5><h6><a href=\"javascript: window.open ('sendmail.aspx?email=" + emailArg + "','mywindow','menubar=1,resizable=1,width=450,height=350');\">" + emailHtml + "  <img src=\"images/mail_replayall.png\"/></a></h6>" + detalhesHtml + link + "</div>";
                    }

                    // These values are kept for the next company: its plan, for same-cell
                    // grouping, and its date, for detecting a new row.
                    lastid = plano;
                    lastyear = dtlast.Year;
                    lastmonth = dtlast.Month;
                    lastday = dtlast.Day;
                }
                // Closes the last card's cell, the last row and the table.
                html = html + "</td></tr></table></div>";
                ltr.Text = html;
            }
        }

        /// <summary>
        /// Escapes a value for a JavaScript string literal, turns every "%" into "%25" so the
        /// javascript: URL does not percent-decode it, then attribute-encodes the result for the
        /// surrounding href; e.g. "50%" becomes "50%25".
        /// </summary>
        private static string JsArg(object valor)
        {
            return HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(Convert.ToString(valor)).Replace("%", "%25"));
        }

        protected void btnFiltrar_Click(object sender, EventArgs e)
        {
            // Trims the text and replaces each pair of spaces with one in a single pass, so three
            // spaces become two, then URL-encodes the text into the query string that Page_Load
            // reads.
            Response.Redirect("vencimentos.aspx?consulta=" + HttpUtility.UrlEncode(this.txtConsulta.Text.Trim().Replace("  "," ")));
        }
    }
}
