namespace galriVex.JALNOTO
{
    public partial class changekey
    {
        protected global::System.Web.UI.WebControls.TextBox txtSenha;

        protected global::System.Web.UI.WebControls.TextBox txtConfirmarSenha;

        protected global::System.Web.UI.WebControls.Button btnTrocarSenha;

        protected global::System.Web.UI.WebControls.Literal ltr;
    }
}
