namespace galriVex.JALNOTO
{
    public partial class empresasacc
    {
        protected global::System.Web.UI.WebControls.Label lblTitulo;
        protected global::System.Web.UI.WebControls.Label lblSubTitulo;
        protected global::System.Web.UI.WebControls.Literal ltrSideMenus;
        protected global::System.Web.UI.WebControls.Literal ltrHistorico;
        protected global::System.Web.UI.WebControls.TextBox txtResumo;
    }
}
