namespace galriVex.JALNOTO
{
    public partial class getpayment
    {
        protected global::System.Web.UI.WebControls.Literal ltr;
    }
}
