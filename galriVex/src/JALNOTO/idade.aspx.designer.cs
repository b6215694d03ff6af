namespace galriVex.JALNOTO
{
    public partial class idade
    {
        protected global::System.Web.UI.WebControls.DropDownList ddlIdadeMinima;
        protected global::System.Web.UI.WebControls.DropDownList ddlIdadeMaxima;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pnlConsignaveis;
        protected global::System.Web.UI.WebControls.CheckBox chkConsignaveis;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pnlTelefones;
        protected global::System.Web.UI.WebControls.CheckBox chkTelefones;
        protected global::System.Web.UI.WebControls.Button btnExecute;
        protected global::System.Web.UI.WebControls.Button btnVender;
    }
}
