namespace galriVex.JALNOTO
{
    public partial class empresasaccprint
    {
        protected global::System.Web.UI.WebControls.Literal ltrHistorico;
    }
}
