/*
 * Page with an empty load handler whose Timer1 tick redirects the browser to apresentacao2.aspx,
 * so the page moves on by itself once the timer fires.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace galriVex.JALNOTO
{
    public partial class apresentacao1 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Timer1_Tick(object sender, EventArgs e)
        {
            Response.Redirect("apresentacao2.aspx");
        }
    }
}
