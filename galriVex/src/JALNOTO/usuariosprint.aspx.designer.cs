namespace galriVex.JALNOTO
{
    public partial class usuariosprint
    {
        protected global::System.Web.UI.WebControls.Label lblTitulo;
        protected global::System.Web.UI.WebControls.Panel pnlControls;
        protected global::System.Web.UI.WebControls.TextBox txtUser;
        protected global::System.Web.UI.WebControls.TextBox txtEmail;
        protected global::System.Web.UI.WebControls.TextBox txtLogin;
        protected global::System.Web.UI.WebControls.TextBox ddlEmpresas;
        protected global::System.Web.UI.WebControls.TextBox ddlUsuarioMaster;
        protected global::System.Web.UI.WebControls.TextBox ddlGrupo;
        protected global::System.Web.UI.WebControls.TextBox txtLimiteUsuariosFilhos;
        protected global::System.Web.UI.WebControls.TextBox chkAtivo;
        protected global::System.Web.UI.WebControls.Literal ltrContent;
    }
}
