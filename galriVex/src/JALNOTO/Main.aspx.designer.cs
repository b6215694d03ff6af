namespace galriVex.JALNOTO
{
    public partial class main
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;
        protected global::System.Web.UI.HtmlControls.HtmlForm Form2;
        protected global::System.Web.UI.WebControls.HiddenField hdfLID;
        protected global::System.Web.UI.WebControls.HiddenField hdfEMP;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor lnkHome;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pnlMensagens;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pnlMensagemIcon;
        protected global::System.Web.UI.WebControls.Label txtTotalMensagens;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pnlForum;
        protected global::System.Web.UI.WebControls.Image imgForumIcon;
        protected global::System.Web.UI.WebControls.Label txtTotalForuns;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl searchbox;
        protected global::System.Web.UI.WebControls.TextBox s;
        protected global::System.Web.UI.WebControls.ImageButton btnBuscaConsulta;
        public global::System.Web.UI.WebControls.CheckBox chkExpressa;
        protected global::System.Web.UI.WebControls.Literal mnu_main;
        protected global::System.Web.UI.WebControls.Literal ltrSecMenus;
        protected global::System.Web.UI.WebControls.Literal ltrLogin;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder2;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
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
