namespace galriVex.JALNOTO
{
    public partial class plusadd
    {
        protected global::System.Web.UI.WebControls.TextBox txtPagamento;

        protected global::System.Web.UI.WebControls.TextBox txtSenha;

        protected global::System.Web.UI.WebControls.Button btnExecutar;
    }
}
