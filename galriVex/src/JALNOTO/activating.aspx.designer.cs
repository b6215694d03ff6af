namespace galriVex.JALNOTO
{
    public partial class activating
    {
        protected global::System.Web.UI.WebControls.Label lblEmail;
        protected global::System.Web.UI.WebControls.LinkButton lnkReenvio;
    }
}
