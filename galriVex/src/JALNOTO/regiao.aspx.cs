/*
 * Lists the cities of a state (uf) as links to idade.aspx and keeps the chosen convenio in session
 * state across requests. When convenio is siape or 5, cities come from the IndexadorSIAPE
 * connection with their appearance counts, showing either every city or only the busiest ones. Any
 * other convenio lists enabled cities from the session's default database. SLDSession lazily
 * creates and caches the framework session, and the button handler skips the city choice to send
 * the whole state to idade.aspx.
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
    public partial class regiao : System.Web.UI.Page
    {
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
                    // The return target recorded for an inactive session is usuarioscad.aspx,
                    // carrying id, op and object from this request.
                    Global.SetUltimaPagina(Session, "usuarioscad.aspx?id=" + Request["id"] + "&op=" + Request["op"] + "&object=" + Request["object"]);
                }
                return s; 
            }
            set { Session["session"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Guarantees a non-null value so the ToString comparisons below cannot hit null; an
            // empty string matches neither SIAPE value and falls through to the default list.
            if (Session["convenio"] == null)
            {
                Session["convenio"]="";
            }
            Global.GetFromCookie(SLDSession, Response, Request);
            // Response.Redirect with one argument ends the response, so a request with no logged
            // user or with user ID 0 never reaches the listing.
            if (SLDSession == null || SLDSession.LoggedUser == null || SLDSession.LoggedUser.ID==0)
            {
                Response.Redirect("Default.aspx");
            }
            if (!this.IsPostBack)
            {
                // Only a non-empty query value replaces the remembered convenio, so later requests
                // without one keep the previous choice.
                if (Request["convenio"]!=null && Request["convenio"]!="")
                {
                    Session["convenio"] = Request["convenio"];
                }
                if (Request["uf"] != null && Request["uf"] != "")
                {
                    // uf and convenio are URL-encoded once for building links, while the queries
                    // use the raw uf. Links carry the request's convenio, so when the request has
                    // none, UrlEncode returns null and the links get an empty convenio even if the
                    // session remembers one.
                    string uf = HttpUtility.UrlEncode(Request["uf"]);
                    string convenio = HttpUtility.UrlEncode(Request["convenio"]);
                    if (Session["convenio"].ToString() == "siape" || Session["convenio"].ToString() == "5")
                    {
                        string a ="";

                        object[][] cs=null;

                        if (Request["op"] == "all")
                        {
                            cs = SLDSession.Connections.IndexadorSIAPE.GetObjects("select cidade,capital,aparicoes,id from cidades where aparicoes > 0 and uf = @arg1 order by capital desc, cidade asc ", Request["uf"]);
                            a = "<a href=\"regiao.aspx?uf=" + uf + "&convenio=" + convenio + "\">Voltar a exibir apenas as principais cidades</a>";
                        }
                        else
                        {
                            // The reduced view starts at more than 600 appearances and lowers the
                            // threshold by 100 while fewer than 20 cities return, stopping at 200.
                            // Example: 12 cities above 600, 18 above 500 and 25 above 400 leave
                            // the 25-city list, and the later checks change nothing. If the 200
                            // query still returns fewer than 20, that list is shown anyway.
                            cs = SLDSession.Connections.IndexadorSIAPE.GetObjects("select cidade,capital,aparicoes,id from cidades where aparicoes > 600 and uf = @arg1 order by capital desc, cidade asc ", Request["uf"]);
                            if (cs.Length < 20)
                            {
                                cs = SLDSession.Connections.IndexadorSIAPE.GetObjects("select cidade,capital,aparicoes,id from cidades where aparicoes > 500 and uf = @arg1 order by capital desc, cidade asc ", Request["uf"]);
                            }

                            if (cs.Length < 20)
                            {
                                cs = SLDSession.Connections.IndexadorSIAPE.GetObjects("select cidade,capital,aparicoes,id from cidades where aparicoes > 400 and uf = @arg1 order by capital desc, cidade asc ", Request["uf"]);
                            }

                            if (cs.Length < 20)
                            {
                                cs = SLDSession.Connections.IndexadorSIAPE.GetObjects("select cidade,capital,aparicoes,id from cidades where aparicoes > 300 and uf = @arg1 order by capital desc, cidade asc ", Request["uf"]);
                            }

                            if (cs.Length < 20)
                            {
                                cs = SLDSession.Connections.IndexadorSIAPE.GetObjects("select cidade,capital,aparicoes,id from cidades where aparicoes > 200 and uf = @arg1 order by capital desc, cidade asc ", Request["uf"]);
                            }
                            // The state code is HTML-encoded for the link text and URL-encoded in
                            // the href.
                            a = "<a href=\"regiao.aspx?op=all&uf=" + uf + "&convenio=" + convenio + "\">Exibir todas as cidades de " + HttpUtility.HtmlEncode(Request["uf"]) + "</a>";
                        }
                        foreach (object[] c in cs)
                        {
                            String cidade = c[0].ToString();
                            // Columns follow the select order: name, capital flag, appearance
                            // count, id. A non-numeric value in any of the last three makes
                            // int.Parse throw.
                            int capital = int.Parse(c[1].ToString());
                            int aparicoes = int.Parse(c[2].ToString());
                            int localidade = int.Parse(c[3].ToString());
                            // Rows whose name contains a question mark are skipped entirely,
                            // capitals included.
                            if (!cidade.Contains("?"))
                            {
                                // A capital flag of 0 gives a plain link, and any other value
                                // wraps it in an h3. Rows are ordered by capital descending, so
                                // headed entries come first.
                                if (capital == 0)
                                {
                                    ltrRegiao.Text = ltrRegiao.Text + "<div><a href = \"idade.aspx?uf=" + uf + "&convenio=" + convenio + "&cidade=" + cidade + "&localidade=" + localidade + "\">" + cidade + " ( " + aparicoes + " dívidas )</a></div>";
                                }
                                else
                                {
                                    ltrRegiao.Text = ltrRegiao.Text + "<div><h3><a href = \"idade.aspx?uf=" + uf + "&convenio=" + convenio + "&cidade=" + cidade + "&localidade=" + localidade + "\">" + cidade + " ( " + aparicoes + " dívidas )</a></h3></div>";
                                }
                            }
                        }
                        // Appended after the list, so the toggle between the full and reduced
                        // views always ends the SIAPE output.
                        ltrRegiao.Text = ltrRegiao.Text + "</br></br>" + a;
                    }
                    else
                    {
                        // The default listing has no counts, no threshold, no localidade parameter
                        // in its links and no toggle link.
                        object[][] cs = SLDSession.GetObjects("select cidade,capital from cidades where disabled = 0 and uf = @arg1 order by capital desc, cidade asc ", Request["uf"]);
                        foreach (object[] c in cs)
                        {
                            String cidade = c[0].ToString();
                            int capital = int.Parse(c[1].ToString());
                            if (!cidade.Contains("?"))
                            {
                                if (capital == 0)
                                {
                                    ltrRegiao.Text = ltrRegiao.Text + "<div><a href = \"idade.aspx?uf=" + uf + "&convenio=" + convenio + "&cidade=" + cidade + "\">" + cidade + "</a></div>";
                                }
                                else
                                {
                                    ltrRegiao.Text = ltrRegiao.Text + "<div><h3><a href = \"idade.aspx?uf=" + uf + "&convenio=" + convenio + "&cidade=" + cidade + "\">" + cidade + "</a></h3></div>";
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Repeats the convenio update because Page_Load copies convenio from the request only on
        /// first load, not on the postback that fires this handler.
        /// </summary>
        protected void btntodoEstado_Click(object sender, EventArgs e)
        {
            if (Session["convenio"] == null)
            {
                Session["convenio"] = "";
            }
            if (Request["convenio"] != null && Request["convenio"] != "")
            {
                Session["convenio"] = Request["convenio"];
            }

            // For SIAPE, the state's id is looked up in ufs and passed as regiao. That redirect
            // ends the response, so the generic redirect below runs only for other convenio
            // values.
            if (Session["convenio"].ToString() == "siape" || Session["convenio"].ToString() == "5")
            {
                int id = SLDSession.Connections.IndexadorSIAPE.GetFirstInt("select id from ufs where uf = @arg1", Request["uf"]);
                Response.Redirect("idade.aspx?uf=" + Request["uf"] + "&convenio=" + Request["convenio"] + "&cidade=&regiao=" + id);
            }

            Response.Redirect("idade.aspx?uf=" + Request["uf"] + "&convenio=" + Request["convenio"] + "&cidade=&regiao=");
        }
    }
}
