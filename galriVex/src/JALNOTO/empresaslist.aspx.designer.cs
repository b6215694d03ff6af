namespace galriVex.JALNOTO
{
    public partial class empresaslist
    {
        protected global::System.Web.UI.WebControls.Image imgIco;
        protected global::System.Web.UI.WebControls.Label lblTitulo;
        protected global::System.Web.UI.WebControls.Label lblSubTitulo;
        protected global::System.Web.UI.WebControls.Literal ltrSideMenus;
        protected global::System.Web.UI.WebControls.TextBox txtPesquisa;
        protected global::System.Web.UI.WebControls.CheckBox chkDisableds;
        protected global::System.Web.UI.WebControls.DropDownList ddlBrowse;
        protected global::System.Web.UI.WebControls.GridView dgvRegistros;
    }
}
