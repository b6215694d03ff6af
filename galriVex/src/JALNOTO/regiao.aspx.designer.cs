namespace galriVex.JALNOTO
{
    public partial class regiao
    {
        protected global::System.Web.UI.WebControls.Button btntodoEstado;
        protected global::System.Web.UI.WebControls.Literal ltrRegiao;
    }
}
