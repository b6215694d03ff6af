/*
 * Code-behind for a page that does nothing on load; when its AJAX timer ticks, it sends the
 * browser on to apresentacao1.aspx.
 */
using System;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using galriVex.Veloz.Framework;
using System.Security.Cryptography;
using galriVex.JALNOTO.Framework;
using galriVex.Framework.Business;
namespace galriVex.JALNOTO
{
    public partial class apresentacao : System.Web.UI.Page    
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    
        protected void Timer1_Tick(object sender, EventArgs e)
        {
            // Response.Redirect ends this request here, so nothing can follow it in the handler.
            Response.Redirect("apresentacao1.aspx");
        }
    }
}
