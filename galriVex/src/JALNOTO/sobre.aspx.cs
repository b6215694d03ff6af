/*
 * Fills a literal on page load with two HTML div lines showing the framework version and this
 * portal's version.
 */
using System;

namespace galriVex.JALNOTO
{
    public class sobre : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Literal ltrVersion;

        protected void Page_Load(object sender, EventArgs e)
        {
            ltrVersion.Text = "<div>FrameWork Version:" + Veloz.Framework.Verssion.Value + "</div>";
            // Appends to the first line rather than replacing it.
            ltrVersion.Text = ltrVersion.Text + "<div>WepPortal Version:" + Verssion.Value + "</div>";
        }
    }
}
