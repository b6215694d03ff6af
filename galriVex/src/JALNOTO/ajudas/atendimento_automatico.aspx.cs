/*
 * Code-behind for a help page whose Page_Load is empty, so the page renders only its markup and
 * does no server-side work.
 */
namespace galriVex.JALNOTO.ajudas
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class atendimento_automatico : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
