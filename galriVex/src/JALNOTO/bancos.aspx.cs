/*
 * Bank selection page that fills ddlBanco with active banks on first load, using a filter chosen
 * by the convenio query value. On submit it forwards the incoming query filters, the chosen bank
 * and the chosen percentage to clientescad.aspx in express mode. SLDSession creates the session
 * object on demand and keeps it in Session["session"], the same key the other pages use.
 */
namespace galriVex.JALNOTO
{
    using galriVex.Framework.Business;
    using galriVex.Veloz.Framework;
    using System;
    using System.Data.OleDb;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.Linq;

    public partial class bancos : System.Web.UI.Page
    {
        /// <summary>
        /// The getter creates and caches the session object on first access. If that object is
        /// inactive, it records default.aspx as the last page through SetUltimaPagina but still
        /// returns the inactive object.
        /// </summary>
        public Veloz.Framework.Session SLDSession
        {
            get
            {
                if ((Veloz.Framework.Session)this.Session["session"] == null)
                {
                    this.Session["session"] = galriVex.JALNOTO.Global.GetSession(this.Session, this.Response);
                }
                Veloz.Framework.Session s = (Veloz.Framework.Session)this.Session["session"];
                if (!s.Active)
                {
                    galriVex.JALNOTO.Global.SetUltimaPagina(this.Session, "default.aspx");
                }
                return s;
            }
            set
            {
                this.Session["session"] = value;
            }
        }

        protected void Page_Load(object sender, System.EventArgs e)
        {
            galriVex.JALNOTO.Global.GetFromCookie(this.SLDSession, this.Response, this.Request);
            // Binding only on the first request lets the dropdown keep its items and the user's
            // selection from ViewState across the postback. Binding again would reset the
            // selection before btnExecute_Click reads it.
            if (!IsPostBack)
            {
                // Each convenio accepts either a numeric code or a name. Any other value, or none,
                // leaves ddlBanco unbound and empty.
                if (Request["convenio"] == "1" || Request["convenio"] == "inss")
                {
                    galriVex.Framework.Business.Bancos bancos = new galriVex.Framework.Business.Bancos(SLDSession);
                    this.ddlBanco.DataSource = bancos.ActiveItens("[CodigoINSS] > 0");
                    this.ddlBanco.DataBind();
                }
                else if (Request["convenio"] == "2" || Request["convenio"] == "mex" || Request["convenio"] == "exercito")
                {
                    galriVex.Framework.Business.Bancos bancos = new galriVex.Framework.Business.Bancos(SLDSession);
                    this.ddlBanco.DataSource = bancos.ActiveItens("[CodigoMex] > ''");
                    this.ddlBanco.DataBind();
                }
                else if (Request["convenio"] == "5" || Request["convenio"] == "siape")
                {
                    // Only the SIAPE branch builds Bancos from the IndexadorSIAPE connection
                    // instead of from the session object itself, and it filters on codigomarinha.
                    galriVex.Framework.Business.Bancos bancos = new galriVex.Framework.Business.Bancos(SLDSession.Connections.IndexadorSIAPE);
                    this.ddlBanco.DataSource = bancos.ActiveItens(" codigomarinha > 0 ");
                    this.ddlBanco.DataBind();
                }

            }
        }

        protected void btnExecute_Click(object sender, EventArgs e)
        {
            // Query values from the current request are copied into the redirect exactly as
            // received. porcentagem drops the last character of the selected value, so a value of
            // "30%" is sent as "30". An empty selected value makes Remove throw.
            this.Response.Redirect("clientescad.aspx?op=express" +
               "&uf=" + Request["uf"] +
               "&cidade=" + Request["cidade"] +
               "&idademinima=" + Request["idademinima"] +
               "&idademaxima=" + Request["idademaxima"] +
               "&consignaveis=" + Request["consignaveis"] +
               "&convenio=" + Request["convenio"] +
               "&banco=" + this.ddlBanco.SelectedValue +
               "&porcentagem=" + this.ddlPorcentagem.SelectedValue.Remove(this.ddlPorcentagem.SelectedValue.Length - 1) +
               "&localidade=" + Request["localidade"] +
               "&regiao=" + Request["regiao"] +
               "&telefones=" + Request["telefones"]);
        }
    }
}
