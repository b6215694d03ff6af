namespace galriVex.JALNOTO {
    public partial class financeiro_criaconta {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Literal ltrNavigate;
        protected global::System.Web.UI.WebControls.Panel pnlControls;
        protected global::System.Web.UI.WebControls.DropDownList ddlPlano;
        protected global::System.Web.UI.WebControls.TextBox txtDataBase;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.Literal ltr;
        protected global::System.Web.UI.WebControls.Literal ltrContent;
    }
}
