/*
 * Master page with an empty Page_Load; content pages supply what appears in its head placeholder
 * and its two body placeholders.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using galriVex.Veloz.Framework;

namespace galriVex.JALNOTO
{
    public partial class print : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
