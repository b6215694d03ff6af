namespace galriVex.JALNOTO
{
    public partial class usuarioscad
    {
        protected global::System.Web.UI.WebControls.Image imgIco;
        protected global::System.Web.UI.WebControls.Label lblTitulo;
        protected global::System.Web.UI.WebControls.Label lblSubTitulo;
        protected global::System.Web.UI.WebControls.Literal ltrSideMenus;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Literal ltrNavigate;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.Panel pnlControls;
        protected global::System.Web.UI.WebControls.TextBox txtUser;
        protected global::System.Web.UI.WebControls.TextBox txtEmail;
        protected global::System.Web.UI.WebControls.DropDownList ddlEmpresas;
        protected global::System.Web.UI.WebControls.TextBox txtLogin;
        protected global::System.Web.UI.WebControls.Label lblDominio;
        protected global::System.Web.UI.WebControls.TextBox txtSenha;
        protected global::System.Web.UI.WebControls.DropDownList ddlGrupo;
        protected global::System.Web.UI.WebControls.TextBox txtLimiteUsuariosFilhos;
        protected global::System.Web.UI.WebControls.Label lblMax;
        protected global::System.Web.UI.WebControls.CheckBox chkAtivo;
        protected global::System.Web.UI.WebControls.Literal ltrContent;
    }
}
