namespace galriVex.JALNOTO
{
    public partial class vencimentos
    {
        protected global::System.Web.UI.WebControls.Image imgIco;

        protected global::System.Web.UI.WebControls.Label lblTitulo;

        protected global::System.Web.UI.WebControls.Label lblSubTitulo;

        protected global::System.Web.UI.WebControls.Literal ltrSideMenus;

        protected global::System.Web.UI.WebControls.TextBox txtConsulta;

        protected global::System.Web.UI.WebControls.Button btnFiltrar;

        protected global::System.Web.UI.WebControls.Literal ltr;
    }
}
