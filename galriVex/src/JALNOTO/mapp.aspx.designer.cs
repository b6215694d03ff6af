namespace galriVex.JALNOTO
{
    public partial class mapp
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Literal ltrMsg;

        protected global::System.Web.UI.WebControls.Button btnXX;
    }
}
