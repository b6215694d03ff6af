/*
 * Handles sign-in and sign-out. A request with desconectar=-1 deletes the login cookie, clears the
 * cached menus, and disconnects and drops the session object and several per-user session keys.
 * Any other request tries to restore the login from the cookie, and an active session is sent to
 * the last page. btnLogar_Click signs in and stores the session's SSID in a day-long cookie. It
 * then routes by the company's disabled flag and due date, or shows why the sign-in failed.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using galriVex.Veloz.Framework;
using galriVex.Framework.Business;
using System.Security.Cryptography;
using Usuarios = galriVex.Framework.Business.Usuarios;

namespace galriVex.JALNOTO
{
    public partial class login : System.Web.UI.Page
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
                return sl;
            }
            set
            {
                Session["session"] = value;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request["desconectar"] != null && Request["desconectar"] == "-1")
            {
                Global.DeleteCookie(SLDSession, Response, Request);
                // Resetting the cached menu to "" makes main rebuild it for whoever signs in next.
                this.Session["menus"] = "";
                if (SLDSession != null)
                {
                    SLDSession.Disconect();
                }
                // Clears Session["session"] through the setter; the next SLDSession read below
                // creates a fresh session object, so the Active check runs on that new one.
                SLDSession = null;
                Session["regscli"] = null;                
                Session["campanhaematendimento"] = null;
                Session["AtendimentoAutomatico"] = null;
                Session["lastid"] = null;
                Session["registrosCampanhas"] = null;
                Session["requestpage"] = null;
            }
            else
            {
                Global.GetFromCookieWithoutRedirection(SLDSession, Response, Request);
            }
            if (SLDSession.Active == false)
            {
                Master.FindControl("btnBuscaConsulta").Visible = false;
            }

            if (SLDSession != null && SLDSession.Active)
            {
                Global.RedirectToLastPage(Response, Session);
            }

        }
        protected void btnLogar_Click(object sender, EventArgs e)
        {
            if (!SLDSession.Active)
            {
                Master.FindControl("btnBuscaConsulta").Visible = false;
            }
            // Signs in with the typed login and password plus the ASP.NET session id.
            bool logado = SLDSession.Sigin(this.txtLogin.Text, this.txtSenha.Text,Session.SessionID);
            if (logado)
            {
                HttpCookie myCookie = new HttpCookie("loginssid2");
                myCookie.Value = Convert.ToString(SLDSession.SSID);
                // Cookie and session timeout both last 24 hours, the timeout being 1440 minutes.
                myCookie.Expires = DateTime.Now + new TimeSpan(24, 0, 0);
                Response.Cookies.Add(myCookie);
                Session.Timeout = 1440;
                Usuarios user = new Usuarios(SLDSession);
                user.Open(SLDSession.LoggedUser.ID);

                // The company counts as active when its newest version row has disabled = 0. An
                // inactive company falls through to the failure messages below even though Sigin
                // returned true.
                bool empreativa = SLDSession.GetFirstInt("select disabled from empresas where id = @arg1 order by version desc limit 1",user.Empresa) == 0;

                if (empreativa)
                {
                    // Removes this user's unanswered poll rows, those with resposta = 0.
                    SLDSession.ExecuteNonQuery("delete from enquetesxusuarios where usuario = @arg1 and resposta = 0", SLDSession.LoggedUser.ID);
                    string vencimentoEmpresa = SLDSession.GetFirstString("select proximovencimento from empresas where disabled = 0 and id = @arg1", user.Empresa);


                    // An empty due date falls back to a fixed date string so DateTime.Parse always
                    // has input.
                    if (vencimentoEmpresa == "")
                    {
                        vencimentoEmpresa = "01/01/2012";
                    }
                    DateTime dtVenc = DateTime.Parse(vencimentoEmpresa);
                    // Past due: the session is parked in Session["sessionb"] and removed from
                    // Session["session"] before the payment page, so the user is not left signed
                    // in.
                    if (dtVenc < DateTime.Now)
                    {
                        Session["sessionb"] = SLDSession;
                        Session["session"] = null;
                        Response.Redirect("getpayment.aspx");
                    }
                    else
                    {
                        Session["sessionb"] = SLDSession;
                        // Within five days of the due date, the session stays active but the
                        // payment page is still shown; for example, a date three days ahead is
                        // earlier than now plus five days.
                        if (dtVenc < DateTime.Now.AddDays(5))
                        {
                            Response.Redirect("getpayment.aspx");
                        }
                        else
                        {
                            Global.RedirectToLastPage(Response, Session);
                        }
                        
                    }
                    return;
                }
            }
            // Failure reasons are checked in order: temporary block, an unfinished earlier
            // session, then wrong credentials.
            if (SLDSession.BloqueadoPorTempo)
            {
                ltrLogin.Text = "Usuário temporariamente bloqueado<br/>Pode levar até 5 minutos!</br>Tente novamente!";
            }
            else
            {
                if (SLDSession.AlreadLogged)
                {
                    ltrLogin.Text = "Usuário já tinha uma<br/>sessão não finalizada.</br>Tente novamente!";
                }
                else
                {
                    ltrLogin.Text = "Usuário ou senha não conferem!<br/>Esqueceu da senha?<br/><a href=\"givemethecontrol.aspx\">Clique aqui</a>";
                }
            }

        }
    }
}
