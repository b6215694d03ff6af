namespace galriVex.JALNOTO
{
    public partial class atendimentocliente
    {
        protected global::System.Web.UI.WebControls.Literal ltrSideMenus;

        protected global::System.Web.UI.WebControls.Literal ltrContent;
    }
}
