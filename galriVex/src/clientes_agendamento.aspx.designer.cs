namespace galriVex
{
    public partial class clientes_agendamento
    {
        protected global::System.Web.UI.HtmlControls.HtmlLink theme_base;
        protected global::System.Web.UI.HtmlControls.HtmlLink theme_date;
        protected global::System.Web.UI.HtmlControls.HtmlLink theme_time;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Panel pnl;
        protected global::System.Web.UI.WebControls.HiddenField hdfData;
        protected global::System.Web.UI.WebControls.HiddenField hdfAgenda;
        protected global::System.Web.UI.WebControls.Button btnAgendar;
    }
}
