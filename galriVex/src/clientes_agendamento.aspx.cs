/*
 * Records a scheduling entry for a client identified by cpf and matricula in the query string. The
 * button joins the hidden date and time fields and parses them. On success it inserts an
 * Agendamentos record owned by the logged user and company, then writes a script that shows an
 * alert and closes the window.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace galriVex
{
    public partial class clientes_agendamento : System.Web.UI.Page
    {
        public galriVex.Veloz.Framework.Session SLDSession
        {
            get
            {
                if (Session["session"] == null)
                    Session["session"] = galriVex.JALNOTO.Global.GetSession(Session, Response);

                galriVex.Veloz.Framework.Session _session = (galriVex.Veloz.Framework.Session)Session["session"];
                if (!_session.Active)
                    galriVex.JALNOTO.Global.SetUltimaPagina(Session, "clientes_agendamento.aspx?cpf=" + Request["cpf"] + "&matricula=" + Request["matricula"]);

                return _session;
            }
            set { Session["session"] = value; }
        }
        
        protected void Page_Load(object sender, EventArgs e)
        {
            galriVex.JALNOTO.Global.GetFromCookie(SLDSession, Response, Request);
        }
       
        protected void btnAgendar_Click(object sender, EventArgs e)
        {
            galriVex.Framework.Business.Agendamentos _ag = new Framework.Business.Agendamentos(SLDSession);

            DateTime _result;
            // The two hidden values are joined with a space and parsed with the current culture;
            // empty or unparsable input falls to the message branch, and nothing is inserted.
            if (DateTime.TryParse(this.hdfData.Value.ToString() + " " + this.hdfAgenda.Value.ToString(), out _result))
            {
                _ag.Agendamento = _result;
                // A new entry starts with Atendido 0; Request["cpf"].ToString() throws if cpf is
                // absent.
                _ag.Atendido = 0;
                _ag.CPF = Request["cpf"].ToString();
                _ag.Empresa = this.SLDSession.LoggedEmpresa;
                _ag.Matricula = Request["matricula"];
                _ag.Owner = this.SLDSession.LoggedUser.ID;
                _ag.Insert();

                this.Response.Write("Agendamento incluso. Feche esta janela. <script>alert('Agendamento incluso.');window.close();</script>");
                // Hiding the panel stops the form from rendering again after the confirmation
                // text.
                pnl.Visible = false;
            }
            else
                this.Response.Write("Informe uma data para agendamento");

        }
    }
}
