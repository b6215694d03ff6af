namespace galriVex.JALNOTO
{
    public partial class produza
    {
        protected global::System.Web.UI.WebControls.Literal ltrprecos;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Literal ltrNavigate;
        protected global::System.Web.UI.WebControls.Panel pnlControls;
        protected global::System.Web.UI.WebControls.TextBox txtCidade;
        protected global::System.Web.UI.WebControls.DropDownList ddlUF;
        protected global::System.Web.UI.WebControls.TextBox txtEmail;
        protected global::System.Web.UI.WebControls.TextBox txtTelefone1;
        protected global::System.Web.UI.WebControls.TextBox txtLogin;
        protected global::System.Web.UI.WebControls.TextBox txtSenha;
        protected global::System.Web.UI.WebControls.DropDownList ddlPlano;
        protected global::System.Web.UI.WebControls.DropDownList ddlVendedor;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.Literal ltr;
        protected global::System.Web.UI.WebControls.Literal ltrContent;
    }
}
