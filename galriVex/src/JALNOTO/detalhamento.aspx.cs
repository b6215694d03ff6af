/*
 * Shows details for a matricula and date by embedding a query page in an iframe. Both values are
 * kept in session so that a print request can rebuild the same frame.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace galriVex.JALNOTO
{
    public partial class detalhamento : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string matricula = Request["matricula"];
            string data = Request["data"];

            // op=print, sent by btnImprimir_Click, replaces the query values with the ones saved
            // by the previous load. It also registers a startup script that prints the iframe's
            // contents.
            if (Request["op"] == "print")
            {
                ClientScript.RegisterStartupScript(GetType(),"hwa","document.getElementById(\"conteudo\").contentWindow.print();",true);
                matricula = Session["detalhamentomatricula"].ToString();
                data = Session["detalhamentodata"].ToString();
            }
            else
            {
                Session["detalhamentomatricula"] = matricula;
                Session["detalhamentodata"] = data;
            }

            if (matricula != null && matricula != "")
            {
                // Both values are URL-encoded, and a missing date is passed as an empty value.
                ltrDetalhamento.Text = "<iframe id=\"conteudo\" src=\"http://consulta.example/admin/consulta_dataprev.php?nb=" + HttpUtility.UrlEncode(matricula) + "&DataNascimento=" + HttpUtility.UrlEncode(data ?? "") + "&cron\" frameBorder=0 width=100% height=1200px scrolling=auto></iframe> ";
            }
        }

        protected void btnImprimir_Click(object sender, EventArgs e)
        {
            Response.Redirect("detalhamento.aspx?op=print");
        }
}
}
