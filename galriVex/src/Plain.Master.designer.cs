namespace galriVex
{
    public partial class Plain
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.WebControls.ContentPlaceHolder head;
        protected System.Web.UI.HtmlControls.HtmlForm Form2;
        protected System.Web.UI.WebControls.HiddenField hdfLID;
        protected System.Web.UI.WebControls.HiddenField hdfEMP;
        protected System.Web.UI.HtmlControls.HtmlAnchor lnkHome;
        protected System.Web.UI.HtmlControls.HtmlGenericControl pnlMensagens;
        protected System.Web.UI.HtmlControls.HtmlGenericControl pnlMensagemIcon;
        protected System.Web.UI.WebControls.Label txtTotalMensagens;
        protected System.Web.UI.HtmlControls.HtmlGenericControl pnlForum;
        protected System.Web.UI.WebControls.Image imgForumIcon;
        protected System.Web.UI.WebControls.Label txtTotalForuns;
        protected System.Web.UI.HtmlControls.HtmlGenericControl searchbox;
        protected System.Web.UI.WebControls.TextBox s;
        protected System.Web.UI.WebControls.ImageButton btnBuscaConsulta;
        protected System.Web.UI.WebControls.CheckBox chkExpressa;
        protected System.Web.UI.WebControls.Literal mnu_main;
        protected System.Web.UI.WebControls.Literal ltrSecMenus;
        protected System.Web.UI.WebControls.Literal ltrLogin;
        protected System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder2;
        protected System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
        protected System.Web.UI.WebControls.Label lblEndereco;
        protected System.Web.UI.WebControls.Label lblTelefone;
        protected System.Web.UI.WebControls.Label lblServidor;
        protected System.Web.UI.WebControls.TextBox txtLogin;
        protected System.Web.UI.WebControls.TextBox txtSenha;
        protected System.Web.UI.WebControls.ImageButton lblLoga;
        protected System.Web.UI.WebControls.Literal ltrLog;
        protected System.Web.UI.WebControls.TextBox txtSenhaAtual;
        protected System.Web.UI.WebControls.TextBox txtNovaSenha;
        protected System.Web.UI.WebControls.TextBox txtConfirmarSenha;
        protected System.Web.UI.WebControls.Button btnOk;
        protected System.Web.UI.WebControls.Button btnCancel;
        protected System.Web.UI.WebControls.Literal ltrAlterarSenha;
    }
}
