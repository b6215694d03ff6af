namespace galriVex.JALNOTO
{
    public partial class Site1
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;
        protected global::System.Web.UI.HtmlControls.HtmlForm Form2;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor lnkHome;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl searchbox;
        protected global::System.Web.UI.WebControls.TextBox s;
        protected global::System.Web.UI.WebControls.ImageButton btnBuscaConsulta;
        protected global::System.Web.UI.WebControls.CheckBox chkExpressa;
        protected global::System.Web.UI.WebControls.Literal mnu_main;
        protected global::System.Web.UI.WebControls.Literal ltrSecMenus;
        protected global::System.Web.UI.WebControls.Literal ltrLogin;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder2;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
        protected global::System.Web.UI.WebControls.Panel pnlChat;
        protected global::System.Web.UI.WebControls.Literal ltrSuporteOnline;
        protected global::System.Web.UI.WebControls.Button btnChat;
        protected global::System.Web.UI.WebControls.Label lblEndereco;
        protected global::System.Web.UI.WebControls.Label lblTelefone;
        protected global::System.Web.UI.WebControls.Label lblServidor;
        protected global::System.Web.UI.WebControls.TextBox txtLogin;
        protected global::System.Web.UI.WebControls.TextBox txtSenha;
        protected global::System.Web.UI.WebControls.ImageButton lblLoga;
        protected global::System.Web.UI.WebControls.Literal ltrLog;
        protected global::System.Web.UI.WebControls.TextBox txtSenhaAtual;
        protected global::System.Web.UI.WebControls.TextBox txtNovaSenha;
        protected global::System.Web.UI.WebControls.TextBox txtConfirmarSenha;
        protected global::System.Web.UI.WebControls.Button btnOk;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.WebControls.Literal ltrAlterarSenha;
    }
}
