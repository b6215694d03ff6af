/*
 * Empty ASP.NET page class that adds nothing to System.Web.UI.Page.
 */
namespace galriVex.JALNOTO
{
    public class BaseWebUi : System.Web.UI.Page
    {
    }
}
