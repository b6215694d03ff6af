namespace galriVex.JALNOTO
{
    public partial class apresentacao
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.Timer Timer1;
    }
}
