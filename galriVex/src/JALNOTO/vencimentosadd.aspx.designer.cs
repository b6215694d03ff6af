namespace galriVex.JALNOTO {
    public partial class vencimentosadd {
        protected global::System.Web.UI.WebControls.TextBox txtPagamento;
        protected global::System.Web.UI.WebControls.TextBox txtVencimento;
        protected global::System.Web.UI.WebControls.TextBox txtNumeroComprovante;
        protected global::System.Web.UI.WebControls.TextBox txtSenha;
        protected global::System.Web.UI.WebControls.Button btnExecutar;
    }
}
