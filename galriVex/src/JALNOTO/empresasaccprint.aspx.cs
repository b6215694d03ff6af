/*
 * Prints the action history logged for one company, given by the id query value. Entries are
 * limited to those recorded under the logged-in user's own company or one of its active
 * subordinate companies. The session is first refreshed from the cookie, and anyone without a
 * logged user is sent to Default.aspx. On first load the entries are written as HTML-encoded text
 * into ltrHistorico.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using galriVex.Veloz.Framework;
using galriVex.Framework.Business;
using System.Collections.Generic;
namespace galriVex.JALNOTO
{
    public partial class empresasaccprint : System.Web.UI.Page
    {
        public galriVex.Veloz.Framework.Session SLDSession
        {
            get
            {

                if (Session["session"] == null)
                {
                    Session["session"] = Global.GetSession(Session, Response);
                }

                galriVex.Veloz.Framework.Session sld = (galriVex.Veloz.Framework.Session)Session["session"];

                // When the session is not active, this page and its id are recorded as the page to
                // return to.
                if (!sld.Active)
                {
                    Global.SetUltimaPagina(Session, "empresasaccprint.aspx?id=" + Request["id"]);
                }
                return sld;
            }
            set
            {
                Session["session"] = value;
            }
        }




        protected void Page_Load(object sender, EventArgs e)
        {
            Global.GetFromCookie(SLDSession, Response, Request);
            // Response.Redirect ends the request, so users who are not logged in never reach the
            // query below.
            if (SLDSession == null || SLDSession.LoggedUser == null || SLDSession.LoggedUser.ID == 0)
            {
                Response.Redirect("Default.aspx");
            }
            if (!IsPostBack)
            {
                int emp = 0;
                if (Request["id"] != null && Request["id"] != "")
                {
                    // A missing or empty id leaves emp at 0, which matches no company rows.
                    // Non-numeric text makes int.Parse throw.
                    emp = int.Parse(Request["id"]);
                }
                int empid = SLDSession.GetFirstInt("select empresa from usuarios where id = @arg1 and disabled = 0", SLDSession.LoggedUser.ID);
                Empresas e1 = new Empresas(SLDSession);
                e1.Open(empid);
                // The user's own company is appended to its active subordinates, so the list
                // always has at least one entry.
                List<Empresas> subalternas = e1.ActiveSubalternas(empid);
                subalternas.Add(e1);


                // Builds the OR filter from the company ids. For example, ids 3 and 8 give
                // "empresa = 3 or empresa = 8". The string is never empty, because the list always
                // holds e1.
                string emps = "";
                foreach (Empresas em in subalternas)
                {
                    if (emps == "") emps = "empresa = " + em.ID;
                    else emps += " or empresa = " + em.ID;
                }

                ltrHistorico.Text = "";
                // Rows must match the requested company and one of the permitted companies; with
                // no match, the literal stays empty.
                object[][] dt = SLDSession.GetObjects("select * from acionamentosempresa where idempresa = @arg1 and (" + emps + ")", emp);
                if (dt != null && dt.Length > 0)
                {
                    ltrHistorico.Text += "<h2>Histórico de acionamentos " + HttpUtility.HtmlEncode(SLDSession.GetFirstString("select dominio from empresas where id = @arg1", emp)) + "</h2>";
                    foreach (object[] dr in dt)
                    {
                        // Uses column positions from select *: column 3 is the heading, column 4
                        // is a user id looked up as a login, and column 2 is the body. Each row
                        // runs one extra query, and every value is HTML-encoded before it is
                        // inserted into the markup.
                        ltrHistorico.Text += "<div><b>" + HttpUtility.HtmlEncode(Convert.ToString(dr[3])) + " por " + HttpUtility.HtmlEncode(SLDSession.GetFirstString("select login from usuarios where id=@arg1", dr[4])) + " </b></div><div>" + HttpUtility.HtmlEncode(Convert.ToString(dr[2])) + "</div><br/>";
                    }
                }
            }
        }
    }
}
