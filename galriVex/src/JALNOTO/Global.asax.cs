/*
 * Restores a logged-in user from a persistent "loginssid2" cookie and provides page helpers:
 * building the framework Session, counting free user seats, remembering the last visited page and
 * forwarding errors. Login restoration runs only while the framework Session is inactive. The
 * cookie value is looked up in usuarios.logsession, and the company's due date plus its extra days
 * decides whether the login is still allowed. The token in both the database and the cookie is
 * then cleared or replaced with the current SSID. Every login cookie write goes through
 * AddLoginCookie, and GetSession builds a new Session on each call for the helpers that take one.
 */
using System;
using System.Web;
using galriVex.Veloz.Framework;

namespace galriVex.JALNOTO
{
    /// <summary>
    /// Holds static helpers called with the current request's objects, plus the lifecycle handlers
    /// ASP.NET invokes on the application instance.
    /// </summary>
    public class Global : System.Web.HttpApplication
    {
        public static void DeleteCookie(Session SLDSession, HttpResponse Response, HttpRequest Request)
        {
            // The cookie is not expired to remove it: it is overwritten with an empty value that
            // lasts another 24 hours. GetFromCookie treats an empty value as having no login
            // token.
            HttpCookie c1 = new HttpCookie("loginssid2");
            c1.Value = "";
            c1.Expires = DateTime.Now + new TimeSpan(24, 0, 0);
            AddLoginCookie(Response, Request, c1);
        }

        private static void AddLoginCookie(HttpResponse Response, HttpRequest Request, HttpCookie c)
        {
            // HttpOnly keeps the token out of reach of page scripts. Secure follows the current
            // request, so over plain HTTP the cookie is still sent back.
            c.HttpOnly = true;
            c.Secure = Request.IsSecureConnection;
            Response.Cookies.Add(c);
        }

        public static void GetFromCookie(Session SLDSession, HttpResponse Response, HttpRequest Request)
        {
            if (!SLDSession.Active)
            {
                // Restoration is attempted only when the framework Session is not already active,
                // so an active session never touches the cookie or the logsession column.
                HttpCookie c1 = Request.Cookies["loginssid2"];

                if ((c1 != null) && (c1.Value != null) && (c1.Value != ""))
                {
                    // The cookie value is the login token stored in logsession. A result of 0 or
                    // less means no enabled user holds that token.
                    int userid = SLDSession.GetFirstInt("select id from usuarios where disabled = 0 and logsession = @arg1", c1.Value);

                    if (userid > 0)
                    {
                        int empresa = SLDSession.GetFirstInt("select empresa from usuarios where disabled = 0 and id = @arg1", userid);
                        string proximovencimento = SLDSession.GetFirstString("select proximovencimento from empresas where disabled = 0 and id = @arg1", empresa);
                        int plus = SLDSession.GetFirstInt("select plus from empresas where disabled = 0 and id = @arg1", empresa);

                        // With no due date stored, a fixed fallback date is used, so access then
                        // depends only on how far plus days reach from it.
                        if (string.IsNullOrEmpty(proximovencimento)) proximovencimento = "2012-01-01";

                        // The cutoff is the due date shifted by plus days. For example, a due date
                        // 10 days ago with plus = 5 gives a cutoff 5 days ago, which is past, so
                        // the login is refused.
                        DateTime dtv = DateTime.Parse(proximovencimento).AddDays(plus);

                        // Once the cutoff has passed, the stored token is blanked and the cookie
                        // is emptied. The same cookie can then never match again.
                        if (dtv < DateTime.Now)
                        {
                            SLDSession.LoggedUser = null;
                            SLDSession.ExecuteNonQuery("update usuarios set logsession = @arg1 where id = @arg2 and disabled = 0", "", userid);
                            c1.Value = Convert.ToString("");
                            c1.Expires = DateTime.Now + new TimeSpan(24, 0, 0);
                            AddLoginCookie(Response, Request, c1);
                        }
                        else
                        {
                            SLDSession.LoggedUser = new Usuarios(SLDSession);
                            SLDSession.LoggedUser.Open(userid);
                            SLDSession.LoggedEmpresa = empresa;

                            // The token is rotated to the current SSID in the database and in the
                            // cookie, so the next restore must present this new value.
                            SLDSession.ExecuteNonQuery("update usuarios set logsession = @arg1 where id = @arg2 and disabled = 0", SLDSession.SSID, userid);
                            c1.Value = Convert.ToString(SLDSession.SSID);
                            c1.Expires = DateTime.Now + new TimeSpan(24, 0, 0);
                            AddLoginCookie(Response, Request, c1);
                        }
                    }
                    else
                    {
                        // An unknown token is replaced in the cookie by the current SSID without
                        // any database update, so it will not match a user until a login stores it
                        // in logsession.
                        c1.Value = Convert.ToString(SLDSession.SSID);
                        c1.Expires = DateTime.Now + new TimeSpan(24, 0, 0);
                        AddLoginCookie(Response, Request, c1);
                    }
                }
            }

            // Checked again after the restore attempt, so the redirect happens whenever
            // restoration did not leave the Session active. Redirect(url) ends the response, so
            // nothing after it runs.
            if (!SLDSession.Active)
            {
                Response.Redirect("Default.aspx");
            }
        }


        /// <summary>
        /// These lifecycle handlers have empty bodies, so the application adds no behavior at any
        /// of these events.
        /// </summary>
        protected void Application_Start(object sender, EventArgs e)
        {

        }

        protected void Session_Start(object sender, EventArgs e)
        {

        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {

        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {

        }

        protected void Application_Error(object sender, EventArgs e)
        {

        }

        protected void Session_End(object sender, EventArgs e)
        {

        }

        protected void Application_End(object sender, EventArgs e)
        {

        }

        internal static Session GetSession(System.Web.SessionState.HttpSessionState Session, HttpResponse Response)
        {
            // Connection settings are fixed here, and the ASP.NET SessionID is passed in, so every
            // call opens a new framework Session tied to the same HTTP session.
            Session SLDSession = new galriVex.Veloz.Framework.Session("mysql.db.example", "mysql.db.example", "appdb06", "YOUR_DB_PASSWORD", "appdb06", 0, Session.SessionID, 3306);
            SLDSession.httpsession = Session;
            return SLDSession;
        }

        /// <summary>
        /// Finds the company's administrator through the login "admin@" plus the company domain,
        /// matched with LIKE. It returns 0 if there is no such user. A limit of 0 or less is
        /// returned unchanged, otherwise the limit minus the seats in use. For example, a limit of
        /// 10 with 7 seats in use returns 3, and the result can be negative.
        /// </summary>
        internal static int FreeUsers(Session SLDSession, galriVex.Framework.Business.Empresas Empresa)
        {
            int n = 0;

            galriVex.Framework.Business.Usuarios u = new galriVex.Framework.Business.Usuarios(SLDSession);
            int userid = SLDSession.GetFirstInt("select id from usuarios where disabled = 0 and login like @arg1", "admin@" + Empresa.Dominio);

            if (userid > 0)
            {
                u.Open(userid);

                n = u.LimiteUsuarios;
                if (n <= 0) return n;

                int cadastrados = GetUsuariosCadastrados(SLDSession, u.ID);
                int calc = n - cadastrados;
                if (calc <= 0) return calc;

                return calc;
            }

            return 0;
        }

        /// <summary>
        /// Does the same seat calculation as the overload above, but for the logged-in user, so
        /// LoggedUser must be set before the call.
        /// </summary>
        internal static int FreeUsers(Session SLDSession)
        {
            int n = 0;

            galriVex.Framework.Business.Usuarios u = new galriVex.Framework.Business.Usuarios(SLDSession);
            u.Open(SLDSession.LoggedUser.ID);

            n = u.LimiteUsuarios;
            if (n <= 0) return n;

            int cadastrados = GetUsuariosCadastrados(SLDSession, u.ID);
            int calc = n - cadastrados;
            if (calc <= 0) return calc;

            return calc;
        }

        private static int GetUsuariosCadastrados(Session SLDSession, int p)
        {
            int x = 0;

            // Counts the sub-users whose master is p. Each sub-user counts as one seat plus its
            // own limiteusuarios. For example, rows with limits 3 and 0 give 1+3+1+0 = 5.
            object[][] os = SLDSession.GetObjects("select id,limiteusuarios from usuarios where disabled = 0 and master = @arg1", p);
            foreach (object[] o in os)
            {
                x++;
                x += (int)o[1];
            }
            return x;
        }

        internal static void SetUltimaPagina(System.Web.SessionState.HttpSessionState Session, string p)
        {
            Session["UltimaPaginaVizitada"] = p;
        }

        internal static void RedirectToLastPage(HttpResponse Response, System.Web.SessionState.HttpSessionState Session)
        {
            // A missing or empty stored page falls back to Default.aspx, and that fallback is
            // written back into the session before redirecting.
            if ((Session["UltimaPaginaVizitada"] == null) || (Session["UltimaPaginaVizitada"].ToString() == ""))
            {
                Session["UltimaPaginaVizitada"] = "Default.aspx";
            }

            Response.Redirect(Session["UltimaPaginaVizitada"].ToString());
        }

        /// <summary>
        /// Runs the same restoration as GetFromCookie but without the final redirect, so the caller
        /// keeps running even when no user was restored.
        /// </summary>
        internal static void GetFromCookieWithoutRedirection(Session SLDSession, HttpResponse Response, HttpRequest Request)
        {
            if (!SLDSession.Active)
            {
                HttpCookie c1 = Request.Cookies["loginssid2"];

                if ((c1 != null) && (c1.Value != null) && (c1.Value != ""))
                {
                    int userid = SLDSession.GetFirstInt("select id from usuarios where disabled = 0 and logsession = @arg1", c1.Value);

                    if (userid > 0)
                    {
                        int empresa = SLDSession.GetFirstInt("select empresa from usuarios where disabled = 0 and id = @arg1", userid);
                        string proximovencimento = SLDSession.GetFirstString("select proximovencimento from empresas where disabled = 0 and id = @arg1", empresa);
                        int plus = SLDSession.GetFirstInt("select plus from empresas where disabled = 0 and id = @arg1", empresa);

                        if (proximovencimento == "") proximovencimento = "2012-01-01";

                        DateTime dtv = DateTime.Parse(proximovencimento).AddDays(plus);

                        if (dtv < DateTime.Now)
                        {
                            SLDSession.LoggedUser = null;
                            SLDSession.ExecuteNonQuery("update usuarios set logsession = @arg1 where id = @arg2 and disabled = 0", "", userid);
                            c1.Value = Convert.ToString("");
                            c1.Expires = DateTime.Now + new TimeSpan(24, 0, 0);
                            AddLoginCookie(Response, Request, c1);
                        }
                        else
                        {
                            SLDSession.LoggedUser = new Usuarios(SLDSession);
                            SLDSession.LoggedUser.Open(userid);
                            SLDSession.LoggedEmpresa = empresa;

                            SLDSession.ExecuteNonQuery("update usuarios set logsession = @arg1 where id = @arg2 and disabled = 0", SLDSession.SSID, userid);
                            c1.Value = Convert.ToString(SLDSession.SSID);
                            c1.Expires = DateTime.Now + new TimeSpan(24, 0, 0);
                            AddLoginCookie(Response, Request, c1);
                        }
                    }
                    else
                    {
                        c1.Value = Convert.ToString(SLDSession.SSID);
                        c1.Expires = DateTime.Now + new TimeSpan(24, 0, 0);
                        AddLoginCookie(Response, Request, c1);
                    }
                }
            }
        }

        internal static void DisparaErro(Exception dx, Session SLDSession, System.Web.SessionState.HttpSessionState Session, HttpRequest Request, object local)
        {
            // Forwards to the framework error logger with an empty string as the final argument.
            galriVex.Veloz.Framework.LogError.DisparaErro(dx, SLDSession, Session, Request, local, "");
        }
    }

}
