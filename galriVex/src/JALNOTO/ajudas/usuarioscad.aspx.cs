/*
 * Code-behind for a page whose load handler is empty, so the page adds no server-side behaviour of
 * its own on load.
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
namespace galriVex.JALNOTO.ajudas
{
    public partial class usuarioscad : System.Web.UI.Page    
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
