/*
 * Region map frame that sends the top window on to the next step once a UF is chosen. The
 * agreement arrives as a query value and is kept in session, so later requests carrying only uf
 * still know it. inss and siape, or codes 1 and 5, go to regiao.aspx; every other agreement goes
 * to clientescad.aspx in express mode. Navigation works by registering a body onLoad script that
 * sets top.location.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


namespace galriVex.JALNOTO
{
    public partial class mapp : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            //Usamos uma sessao pra salvar o tipo de convenio anterior e caso haja alguma mudança recarregar a página corretamente
            if (Session["convenio"] == null)
                Session["convenio"] = "";
    
            // An empty or missing convenio keeps the stored value, so an earlier choice survives a
            // request that only sends uf.
            if (Request["convenio"] != null && Request["convenio"] != "")
                Session["convenio"] = Request["convenio"];

            if (Request["uf"] != null && Request["uf"] != "")
            {
                //SIAPE e INSS
                if (Session["convenio"].ToString() == "inss" || Session["convenio"].ToString() == "1" || Session["convenio"].ToString() == "siape" || Session["convenio"].ToString() == "5")
                {
                    string javascript = "<body onLoad=\"javascript:top.location='regiao.aspx?uf=" + UrlValue(Request["uf"]) + "&convenio=" + UrlValue(Session["convenio"]) + "'\">";
                    this.Page.ClientScript.RegisterClientScriptBlock(GetType(), "clientScript", javascript);
                }
                //MARINHA, EMPRESSA, OUTROS
                else
                {
                    string javascript = "<body onLoad=\"javascript:top.location='clientescad.aspx?op=express&uf=" + UrlValue(Request["uf"]) + "&convenio=" + UrlValue(Session["convenio"]) + "'\">";
                    this.Page.ClientScript.RegisterClientScriptBlock(GetType(), "clientScript", javascript);
                }
            }
        }

       

        protected void btnXX_Click(object sender, EventArgs e)
        {

            // The XX button sends inss and siape to idade.aspx and returns. Other agreements get
            // the clientescad script and are then redirected to mapp.aspx with uf XX.
            if (Session["convenio"].ToString() == "inss" || Session["convenio"].ToString() == "1" || Session["convenio"].ToString() == "siape" || Session["convenio"].ToString() == "5")
            {
                string javascript = "<body onLoad=\"javascript:top.location='idade.aspx?uf=XX&convenio=" + UrlValue(Session["convenio"]) + "'\">";
                this.Page.ClientScript.RegisterClientScriptBlock(GetType(), "clientScript", javascript);
                return;
            }
            else
            {
                string javascript = "<body onLoad=\"javascript:top.location='clientescad.aspx?op=express&uf=XX&convenio=" + UrlValue(Session["convenio"]) + "'\">";
                this.Page.ClientScript.RegisterClientScriptBlock(GetType(), "clientScript", javascript);
            }

            Response.Redirect("mapp.aspx?uf=XX");

        }

        /// <summary>
        /// URL-encodes the value and also encodes single quotes, because the result goes inside a
        /// single-quoted JavaScript string. A null value becomes an empty string.
        /// </summary>
        private static string UrlValue(object value)
        {
            return HttpUtility.UrlEncode(Convert.ToString(value)).Replace("'", "%27");
        }
    }
}
