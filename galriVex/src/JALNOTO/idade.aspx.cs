/*
 * Collects a minimum and maximum age and two optional flags, then forwards the choice as a query
 * string to a listing page. Page_Load first refreshes the session from cookies and sends anyone
 * without a logged-in user back to Default.aspx. On the first load it shows the option panel that
 * fits the convenio value. Both buttons rebuild the same query from the incoming request
 * parameters plus the two dropdowns, so uf, cidade, convenio, localidade and regiao must stay in
 * the URL across the postback.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using galriVex.Veloz.Framework;

namespace galriVex.JALNOTO
{
    public partial class idade : System.Web.UI.Page
    {
        /// <summary>
        /// Lazily creates the framework session object on first access and caches it under the
        /// "session" key. When that object is not active, a return page is recorded through
        /// Global.SetUltimaPagina before the object is handed back.
        /// </summary>
        public Session SLDSession
        {
            get
            {
                if (Session["session"] == null)
                    Session["session"] = Global.GetSession(Session, Response);

                Session _session = (Session)Session["session"];
                if (!_session.Active)
                    Global.SetUltimaPagina(Session, "usuarioscad.aspx?id=" + Request["id"] + "&op=" + Request["op"] + "&object=" + Request["object"]);

                return _session;
            }
            set { Session["session"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Global.GetFromCookie(SLDSession, Response, Request);

            // Response.Redirect with no second argument ends the request here, so the code below
            // only runs for a user with a nonzero ID.
            if (SLDSession == null || SLDSession.LoggedUser == null || SLDSession.LoggedUser.ID == 0)
                Response.Redirect("Default.aspx");

            if (!IsPostBack)
            {
                // Only a nonempty convenio overwrites Session["convenio"], so an earlier value
                // survives requests that omit it.
                if (Request["convenio"] != null && Request["convenio"] != "")
                    Session["convenio"] = Request["convenio"];

                // Panel visibility is set only when uf is present; otherwise both panels keep
                // their markup defaults.
                if (Request["uf"] != null && Request["uf"] != "")
                {
                    if (Request["convenio"] == "1" || Request["convenio"] == "-1")//INSS
                    {
                        pnlTelefones.Visible = false;
                        pnlConsignaveis.Visible = true;
                    }
                    else if (Request["convenio"] == "5" || Request["convenio"] == "siape")//SIAPE
                    {
                        pnlTelefones.Visible = true;
                        pnlConsignaveis.Visible = false;
                    }
                    else
                    {
                        pnlTelefones.Visible = false;
                        pnlConsignaveis.Visible = false;
                    }
                }
            }
        }

        protected void btnExecute_Click(object sender, EventArgs e)
        {
            // A flag becomes "1" only when its box is ticked and the convenio matches the panel it
            // belongs to; for example, chkConsignaveis ticked with convenio=5 still sends
            // consignaveis=0.
            string _consignaveis = "0";
            string _telefones = "0";

            //VERIFICA SE USARA CONSIGNAVEIS
            if (chkConsignaveis.Checked)
            {
                if (Request["convenio"] == "1" || Request["convenio"] == "-1")
                    _consignaveis = "1";
            }

            //VERIFICA SE USARA TELEFONES
            if (chkTelefones.Checked)
            {
                if (Request["convenio"] == "5" || Request["convenio"] == "siape")
                    _telefones = "1";
            }

            // A convenio of 5, siape, 1 or inss goes to bancos.aspx, and any other value,
            // including -1, goes to clientescad.aspx; for example, convenio=-1 with the box ticked
            // lands on clientescad.aspx with consignaveis=1.
            if (Request["convenio"] == "5" || Request["convenio"] == "siape" || Request["convenio"] == "1" || Request["convenio"] == "inss")
            {
                Response.Redirect("bancos.aspx?op=express&uf=" + Request["uf"] + "&cidade=" + Request["cidade"] + "&idademinima=" + ddlIdadeMinima.SelectedValue + "&idademaxima=" + ddlIdadeMaxima.SelectedValue
                                    + "&consignaveis=" + _consignaveis + "&convenio=" + Request["convenio"] + "&localidade=" + Request["localidade"] + "&regiao=" + Request["regiao"] + "&telefones=" + _telefones);
            }
            else
            {
                Response.Redirect("clientescad.aspx?op=express&uf=" + Request["uf"] + "&cidade=" + Request["cidade"] + "&idademinima=" + ddlIdadeMinima.SelectedValue + "&idademaxima=" + ddlIdadeMaxima.SelectedValue
                                    + "&consignaveis=" + _consignaveis + "&convenio=" + Request["convenio"] + "&localidade=" + Request["localidade"] + "&regiao=" + Request["regiao"] + "&telefones=" + _telefones);

            }
        }

        protected void btnVender_Click(object sender, EventArgs e)
        {
            // Uses the same flag rules as btnExecute_Click, but the target is always
            // clientescad.aspx whatever the convenio.
            string _consignaveis = "0";
            string _telefones = "0";

            //VERIFICA SE USARA CONSIGNAVEIS
            if (chkConsignaveis.Checked)
            {
                if (Request["convenio"] == "1" || Request["convenio"] == "-1")
                    _consignaveis = "1";
            }

            //VERIFICA SE USARA TELEFONES
            if (chkTelefones.Checked)
            {
                if (Request["convenio"] == "5" || Request["convenio"] == "siape")
                    _telefones = "1";
            }

            Response.Redirect("clientescad.aspx?op=express&uf=" + Request["uf"] + "&cidade=" + Request["cidade"] + "&idademinima=" + ddlIdadeMinima.SelectedValue + "&idademaxima=" + ddlIdadeMaxima.SelectedValue
                                + "&consignaveis=" + _consignaveis + "&convenio=" + Request["convenio"] + "&localidade=" + Request["localidade"] + "&regiao=" + Request["regiao"] + "&telefones=" + _telefones);
        }
    }
}
