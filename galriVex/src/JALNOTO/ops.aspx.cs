/*
 * Shows the msg query value, HTML-encoded, in ltrErro as an error message, and leaves ltrErro
 * empty when msg is missing or empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace galriVex.JALNOTO
{
    public partial class ops : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Page.Request["msg"] != null && Page.Request["msg"] != "")
            {
                ltrErro.Text = HttpUtility.HtmlEncode(Page.Request["msg"]);
            }
            else
            {
                ltrErro.Text = "";
            }
        }
    }
}
