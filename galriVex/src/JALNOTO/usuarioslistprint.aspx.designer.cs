namespace galriVex.JALNOTO
{
    public partial class usuarioslistprint
    {
        protected global::System.Web.UI.WebControls.Label ddlBrowse;
        protected global::System.Web.UI.WebControls.Literal ltrLista;
    }
}
