namespace galriVex.JALNOTO
{
    public partial class bancos
    {
        protected System.Web.UI.WebControls.RadioButton rdrNao;
        protected System.Web.UI.WebControls.RadioButton rdrYes;
        protected System.Web.UI.WebControls.DropDownList ddlBanco;
        protected System.Web.UI.WebControls.DropDownList ddlPorcentagem;
        protected System.Web.UI.WebControls.Button btnExecute;
    }
}
