namespace galriVex.JALNOTO
{
    public partial class ops
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
        protected global::System.Web.UI.WebControls.Literal ltrLogin;
        protected global::System.Web.UI.WebControls.Literal ltrErro;
    }
}
