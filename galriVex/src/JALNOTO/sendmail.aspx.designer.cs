namespace galriVex.JALNOTO
{
    public partial class sendmail
    {
        protected global::System.Web.UI.WebControls.TextBox txtTitulo;
        protected global::System.Web.UI.WebControls.TextBox txtMSG;
        protected global::System.Web.UI.WebControls.Button btnSend;
        protected global::System.Web.UI.WebControls.Literal ltr;
    }
}
