/*
 * Shows and extends the contact history of one company, given by the id query value, in a popup
 * window. The first GET lists the stored acionamentosempresa rows for that id, limited to entries
 * whose empresa is the user's own company or one of its active subordinates. A postback with text
 * in the resumo field inserts a new entry and closes the window. Global.GetFromCookie runs before
 * either path, using the session the SLDSession getter creates on first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using galriVex.Veloz.Framework;
using galriVex.Framework.Business;
using System.Collections.Specialized;

namespace galriVex.JALNOTO
{
    public partial class empresasacc : System.Web.UI.Page
    {
        public Session SLDSession
        {
            get
            {
                if ((Session)Session["session"] == null)
                {
                    Session["session"] = Global.GetSession(Session, Response);
                }
                Session sl = (Session)Session["session"];
                // While the session is not active, every read records this page and its id with
                // Global.SetUltimaPagina, so the visitor can be returned here later.
                if (!sl.Active)
                {
                    Global.SetUltimaPagina(Session, "empresasacc.aspx&id=" + Request["id"]);
                }
                return sl;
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
                int id = 0;
                // A missing or empty id leaves 0; a non-numeric value makes int.Parse throw a
                // FormatException.
                if (Request["id"] != null && Request["id"] != "")
                {
                    id = int.Parse(Request["id"]);
                }

                this.ltrSideMenus.Text = "";
                String menus = "";
                menus += "<a href=\"javascript:submitform()\"><li><img src=\"images/disk.png\">Incluir</img></li></a>";
                menus += "<a href=\"javascript:window.close()\"><li><img src=\"images/stop_red.png\">Cancelar</img></li></a>";
                menus += "<a href=\"javascript: window.open ('empresasaccprint.aspx?id=" + (id) + "','mywindow','menubar=1,resizable=1,width=350,height=250');\"><li><img src=\"images/printer.png\">Imprimir</img></li></a>";
                 
                this.ltrSideMenus.Text = menus;

                // The user's own company is appended after its active subordinates, so the list
                // always has at least one entry and the filter below is never empty.
                int empid = SLDSession.GetFirstInt("select empresa from usuarios where id = @arg1 and disabled = 0",SLDSession.LoggedUser.ID);
                Empresas empr = new galriVex.Framework.Business.Empresas(SLDSession);
                empr.Open(empid);
                List<galriVex.Framework.Business.Empresas> ativas =  empr.ActiveSubalternas(empid);
                ativas.Add(empr);
                string filtroemp = "";
                // Builds an OR chain of company ids. For subordinates 7 and 9 and own company 3,
                // it yields "empresa = 7 or empresa = 9 or empresa = 3". The query wraps this in
                // parentheses so the OR stays inside the idempresa condition.
                foreach(var a in ativas)
                {
                    if (filtroemp == "")
                    {
                        filtroemp = "empresa = " + a.ID;
                    }
                    else
                    {
                        filtroemp += " or empresa = " + a.ID;
                    }
                }

                ltrHistorico.Text = "";
                object[][] acionamentos = SLDSession.GetObjects("select * from acionamentosempresa where idempresa = @arg1 and (" + filtroemp+")", id);
                if (acionamentos != null && acionamentos.Length > 0)
                {
                    foreach (object[] obj in acionamentos)
                    {
                        // The heading combines column 3 with the login looked up from the user id
                        // in column 4, and the body shows column 2, all HTML-encoded; this costs
                        // one extra query per row.
                        ltrHistorico.Text += "<div><b>" + HttpUtility.HtmlEncode(Convert.ToString(obj[3])) + " por " + HttpUtility.HtmlEncode(SLDSession.GetFirstString("select login from usuarios where id=@arg1", obj[4])) + " </b></div><div>" + HttpUtility.HtmlEncode(Convert.ToString(obj[2]))  + "</div><br/>";
                    }
                }

            }
            else
            {
                if (this.Request.HttpMethod == "POST")
                {
                    NameValueCollection parans = Request.Form;

                    // The text is read from the raw form under the name the control gets inside
                    // the master page's ContentPlaceHolder1, not through txtResumo.Text.
                    if (!string.IsNullOrEmpty(parans["ctl00$ContentPlaceHolder1$txtResumo"]))
                    {
                        String content = parans["ctl00$ContentPlaceHolder1$txtResumo"];
                        if (content != "")
                        {
                            int empid = SLDSession.GetFirstInt("select empresa from usuarios where id = @arg1 and disabled = 0", SLDSession.LoggedUser.ID);
                            // The entry's target company is the id from the query and its
                            // recording company is the user's own, time-stamped by the database's
                            // now().
                            SLDSession.ExecuteNonQuery("insert into acionamentosempresa (idempresa,empresa,resumo,data,usuario) values (@arg1,@arg2,@arg3,now(),@arg4)", Request["id"],empid,content,SLDSession.LoggedUser.ID);
                            ltrHistorico.Text += "<div style=\"color:0000EE\"><div><b>" + System.DateTime.Now + " por " + HttpUtility.HtmlEncode(SLDSession.LoggedUser.Login) + " </b></div><div>" + HttpUtility.HtmlEncode(content) + "</div><br/></div>";
                            txtResumo.Text = "";
                            Response.Write("<script>window.close();</script>");
                        }
                    }
                }
            }
        }
    }
}
