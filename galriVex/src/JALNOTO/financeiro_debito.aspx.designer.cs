namespace galriVex.JALNOTO
{
    public partial class financeiro_debito
    {
        protected global::System.Web.UI.WebControls.TextBox txtTitulo;

        protected global::System.Web.UI.WebControls.TextBox txtValor;

        protected global::System.Web.UI.WebControls.TextBox txtDataBase;

        protected global::System.Web.UI.WebControls.Button btnConfirm;

        protected global::System.Web.UI.WebControls.DropDownList ddlTipo;
    }
}
