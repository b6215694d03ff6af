/*
 * Serves as the start page after login. A query value of "desconectar" equal to "-1" logs the user
 * out by deleting the cookie, disconnecting the framework Session and clearing cached session
 * keys. Anonymous users have the master page's search button hidden and are redirected to
 * login.aspx. Logged users are then sent to enquetes.aspx if any enabled survey has no answer row
 * for them; otherwise a fixed banner link is written into ltrContent.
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
using DotNet.Highcharts;
using DotNet.Highcharts.Options;
using DotNet.Highcharts.Helpers;
using DotNet.Highcharts.Enums;

namespace galriVex.JALNOTO
{
    public partial class Default : System.Web.UI.Page
    {

        /// <summary>
        /// Creates the framework Session lazily through Global.GetSession on first read and caches
        /// it under the ASP.NET session key "session"; assigning null clears that key, so the next
        /// read builds a new one.
        /// </summary>
        public Session SLDSession
        {
            get
            {
                if (((Session)Session["session"]) == null)
                {
                    Session["session"] = Global.GetSession(Session, Response);

                }
                Session session = ((Session)Session["session"]);

                return ((Session)Session["session"]);
            }
            set { Session["session"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {

            // Logout runs only when the query value is exactly "-1"; any other value, or none,
            // skips this block.
            if (Request["desconectar"] != null && Request["desconectar"] == "-1")
            {
                Global.DeleteCookie(SLDSession, Response, Request);

                Session["menus"] = "";

                if (SLDSession != null)
                {
                    SLDSession.Disconect();
                }

                // Clearing the cached Session here means the next read of SLDSession, in the
                // checks below, builds a fresh one through Global.GetSession.
                SLDSession = null;

                Session["regscli"] = null;
                Session["campanhaematendimento"] = null;
                Session["AtendimentoAutomatico"] = null;
                Session["lastid"] = null;

                Session["requestpage"] = null;
                Session["registrosCampanhas"] = null;
            }

            if (SLDSession == null || SLDSession.LoggedUser == null || SLDSession.LoggedUser.ID == 0)
            {
                Master.FindControl("btnBuscaConsulta").Visible = false;
            }

            if (SLDSession.LoggedUser == null || SLDSession.LoggedUser.ID <= 0)
            {
                Response.Redirect("login.aspx");

            }

            bool temEnquete = false;

            // Enabled surveys are walked in ascending code order; the 0 passed as @arg1 limits
            // them to codes above zero.
            foreach (object[] enquete in SLDSession.GetObjects("select codigo from enquetes where disabled = 0 and codigo > @arg1 order by codigo", 0))
            {
                if (!temEnquete)
                {
                    int codEnquete = (int)enquete[0];

                    int ret = SLDSession.ExecuteScalar("select count(*) from enquetesxusuarios where enquete = @arg1 and usuario = @arg2", codEnquete, SLDSession.LoggedUser.ID);

                    if (ret <= 0)
                    {
                        object[][] pergunta = SLDSession.GetObjects("select titulo,questao from enquetes where codigo = @arg1", codEnquete);

                        string titulo = pergunta[0][0].ToString();
                        string questao = pergunta[0][1].ToString();

                        temEnquete = true;
                    }
                }

                if (temEnquete)
                {
                    // Response.Redirect ends the request, so the first survey this user has no row
                    // for in enquetesxusuarios stops both the loop and the page.
                    Response.Redirect("enquetes.aspx");
                }
            }




            // Reached only when no redirect has ended the request; writes a fixed banner image
            // link into the literal.
            ltrContent.Text = "<div class=\"plusbg\"><a href=\"http://www.facebook.com/examplepage\"><img src=\"images/plus.png\"/></a></div>"; 
        }
    }
}
