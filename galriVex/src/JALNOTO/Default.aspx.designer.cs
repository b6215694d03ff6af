namespace galriVex.JALNOTO
{
    public partial class Default
    {
        protected global::System.Web.UI.WebControls.Literal ltrContent;
    }
}
