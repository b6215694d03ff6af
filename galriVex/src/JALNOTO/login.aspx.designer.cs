namespace galriVex.JALNOTO
{
    public partial class login
    {
        protected global::System.Web.UI.WebControls.TextBox txtLogin;
        protected global::System.Web.UI.WebControls.TextBox txtSenha;
        protected global::System.Web.UI.WebControls.Button btnLogar;
        protected global::System.Web.UI.WebControls.Literal ltrLogin;
    }
}
