namespace galriVex.JALNOTO
{
    public partial class detalhamento
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Literal ltrDetalhamento;
    }
}
