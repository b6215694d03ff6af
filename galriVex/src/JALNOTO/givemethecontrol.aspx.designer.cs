namespace galriVex.JALNOTO
{
    public partial class givemethecontrol
    {
        protected global::System.Web.UI.WebControls.TextBox txtEmail;

        protected global::System.Web.UI.WebControls.Button recuperar;

        protected global::System.Web.UI.WebControls.Literal ltr;
    }
}
