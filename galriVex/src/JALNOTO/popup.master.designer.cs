namespace galriVex.JALNOTO
{
    public partial class popup
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;
        protected global::System.Web.UI.HtmlControls.HtmlForm Form2;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder2;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
    }
}
