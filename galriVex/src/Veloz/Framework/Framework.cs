/*
 * Reports errors by email and maps the grupos table. DisparaErro gathers whatever context is
 * available, skipping each source that is null, into an HTML body. It sends that body with a
 * subject built from the user's login and the current time. The AddError overloads feed it from a
 * framework session with no request data. Grupos binds its Nome and Paginas properties to the nome
 * and paginas columns.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;
using System.Security.Cryptography;
using galriVex.JALNOTO.Framework;

namespace galriVex.Veloz.Framework
{
    public static class LogError
    {
        public static void DisparaErro(Exception dx, Session SLDSession, HttpSessionState Session, HttpRequest Request, object local, string msg)
        {
            // Email is assigned straight from a string, so this relies on an implicit conversion.
            Email mail = "erro@plataforma.example";
            string usuario = "";
            if (SLDSession != null && SLDSession.LoggedUser != null)
            {
                usuario = SLDSession.LoggedUser.Login;
            }
            string subject = "Erro LanvoTor - " + usuario + " - " + DateTime.Now.ToString();
            string body = "<h3>" + subject + "</h3><br/>";
            if (Session != null)
            {
                body += "Session:" + Session.SessionID + "<br/>";
            }
            if (SLDSession != null)
            {
                // Lists the login state flags and the server of each database connection held by
                // the session.
                body += "AlreadyLoged: " + SLDSession.AlreadLogged.ToString() + "<br/>";
                body += "BloqueioTempo: " + SLDSession.BloqueadoPorTempo.ToString() + "<br/>";
                body += "AeroDB:" + SLDSession.Connections.AeroDBSession.Servidor + "<br/>";
                body += "MexDB:" + SLDSession.Connections.MexDBSession.Servidor + "<br/>";
                body += "MarinhaDB:" + SLDSession.Connections.MarinhaDBSession.Servidor + "<br/>";
                body += "SiapeDB:" + SLDSession.Connections.SiapeDBSession.Servidor + "<br/>";
                body += "IndexerDB:" + SLDSession.Connections.MatriculasIndexerSession.Servidor + "<br/>";
            }
            if (Session != null)
            {
                if (Session["ultimocpf"] != null)
                {
                    body += "UltimoCPF:" + Session["ultimocpf"].ToString() + "<br/>";
                }
                if (Session["hdfultimamatricula"] != null)
                {
                    body += "UltimaMatricula:" + Session["hdfultimamatricula"].ToString() + "<br/>";
                }
            }
            if (Request != null)
            {
                body += "Navegador:" + Request.Browser.Browser.ToString() + "<br/>";
                body += "NavegadorVersion:" + Request.Browser.Version.ToString() + "<br/>";
            }
            if (local != null)
            {
                body += "PageError:" + local.ToString() + "<br/>";
            }
            body += "MSG Adicional:" + msg + "<br/>";
            if (dx != null)
            {
                body += "EX:" + dx.ToString() + "<br/>";
            }
            mail.Send(subject, body);
        }
        public static void AddError(Session session,string ex, object sender, string metodo)
        {
            // Wraps the text in a new Exception that was never thrown, so the report carries its
            // message but no stack trace.
            AddError(session, new Exception(ex), sender, metodo);
        }
        public static void AddError(Session session, Exception ex, object sender, string metodo)
        {
            // session must not be null here, because its httpsession is read before DisparaErro's
            // own null checks apply. Passing null for the request skips the browser lines.
            LogError.DisparaErro(ex, session, session.httpsession, null, sender, metodo);
        }
    }
    [DBTableClass("grupos")]
    public class Grupos : BaseClass
    {
        public Grupos() { }
        public Grupos(Session session)
            : base(session)
        {
            // Initializes the record for the session and sets both columns to empty strings rather
            // than null.
            this.Inicialize(session);
            this.Nome = "";
            this.Paginas = "";
        }

        #region Nome

        [DBColumnProperty("nome", DBFieldTypes.dbVarChar, 50, false, false)]
        public string Nome { get; set; }

        #endregion
        #region Paginas

        [DBColumnProperty("paginas", DBFieldTypes.dbVarChar, 50, false, false)]
        public string Paginas { get; set; }

        #endregion
    }
    
}
