namespace galriVex.JALNOTO
{
    public partial class financeiro_credito
    {
        protected global::System.Web.UI.WebControls.TextBox txtDocumento;

        protected global::System.Web.UI.WebControls.TextBox txtValor;

        protected global::System.Web.UI.WebControls.TextBox txtDataBase;

        protected global::System.Web.UI.WebControls.Button btnConfirm;
    }
}
