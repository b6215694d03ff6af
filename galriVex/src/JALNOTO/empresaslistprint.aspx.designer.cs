namespace galriVex.JALNOTO
{
    public partial class empresaslistprint
    {
        protected global::System.Web.UI.WebControls.Label ddlBrowse;
        protected global::System.Web.UI.WebControls.Literal ltrLista;
    }
}
