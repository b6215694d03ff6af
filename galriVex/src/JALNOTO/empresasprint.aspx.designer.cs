namespace galriVex.JALNOTO
{
    public partial class empresasprint
    {
        protected global::System.Web.UI.WebControls.Label txtRazaoSocial;
        protected global::System.Web.UI.WebControls.Label txtNomeFantasia;
        protected global::System.Web.UI.WebControls.Label txtCNPJ;
        protected global::System.Web.UI.WebControls.Label txtIE;
        protected global::System.Web.UI.WebControls.Label txtLogradouro;
        protected global::System.Web.UI.WebControls.Label txtBairro;
        protected global::System.Web.UI.WebControls.Label txtCidade;
        protected global::System.Web.UI.WebControls.Label ddlUF;
        protected global::System.Web.UI.WebControls.Label txtCEP;
        protected global::System.Web.UI.WebControls.Label txtEmail;
        protected global::System.Web.UI.WebControls.Label txtTelefone1;
        protected global::System.Web.UI.WebControls.Label txtTelefone2;
        protected global::System.Web.UI.WebControls.Label chkAtivo;
        protected global::System.Web.UI.WebControls.Label ddlSublocadoDe;
    }
}
