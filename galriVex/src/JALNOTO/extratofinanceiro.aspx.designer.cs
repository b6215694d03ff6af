namespace galriVex.JALNOTO
{
    public partial class extratofinanceiro
    {
        protected global::System.Web.UI.WebControls.Image imgIco;
        protected global::System.Web.UI.WebControls.Label lblTitulo;
        protected global::System.Web.UI.WebControls.Label lblSubTitulo;
        protected global::System.Web.UI.WebControls.Literal ltrSideMenus;
        protected global::System.Web.UI.WebControls.Literal ltrExtrato;
    }
}
