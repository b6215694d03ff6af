<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Main.aspx.cs" Inherits="galriVex.JALNOTO.main" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1">
    <meta charset="utf-8" />
    <title>Portal</title>
    <style type="text/css">
        ul.menu li { display: inline-block; vertical-align: top; margin-right: 1em; }
        ul.menu ul.sub-menu li { display: block; }
        ul.menu li:hover > ul.sub-menu { display: block !important; }
    </style>
    <script type="text/javascript">
        function submitform() { document.forms[0].submit(); }
        function ShowChangeKey() { document.getElementById('changekey').style.display = 'block'; }
    </script>
</head>
<body>
    <form id="Form2" runat="server">
        <asp:HiddenField ID="hdfLID" runat="server" />
        <asp:HiddenField ID="hdfEMP" runat="server" />
        <div id="header">
            <a id="lnkHome" runat="server" href="Default.aspx">Início</a>
            <ul class="menu">
                <asp:Literal ID="mnu_main" runat="server" />
            </ul>
            <ul class="menu">
                <asp:Literal ID="ltrSecMenus" runat="server" />
            </ul>
            <ul class="menu">
                <li id="pnlMensagens" runat="server"><span id="pnlMensagemIcon" runat="server">Mensagens</span> <asp:Label ID="txtTotalMensagens" runat="server" /></li>
                <li id="pnlForum" runat="server"><asp:Image ID="imgForumIcon" runat="server" AlternateText="Fórum" /> <asp:Label ID="txtTotalForuns" runat="server" /></li>
            </ul>
            <div id="searchbox" runat="server">
                <asp:TextBox ID="s" runat="server" placeholder="Pesquise aqui o CPF ou Matrícula" />
                <asp:ImageButton ID="btnBuscaConsulta" runat="server" AlternateText="Buscar" OnClick="btnBuscaConsulta_Click" />
            </div>
            <asp:Literal ID="ltrLogin" runat="server" />
        </div>
        <hr />
        <div id="changekey" style="display: none">
            <h3>Alterar senha</h3>
            <p>Senha atual<br /><asp:TextBox ID="txtSenhaAtual" runat="server" TextMode="Password" /></p>
            <p>Nova senha<br /><asp:TextBox ID="txtNovaSenha" runat="server" TextMode="Password" /></p>
            <p>Confirmar senha<br /><asp:TextBox ID="txtConfirmarSenha" runat="server" TextMode="Password" /></p>
            <asp:Button ID="btnOk" runat="server" Text="Alterar" OnClick="lblAlteraSenha_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="Cancelar" />
            <asp:Literal ID="ltrAlterarSenha" runat="server" />
        </div>
        <div id="loginbox" style="display: none">
            <asp:TextBox ID="txtLogin" runat="server" />
            <asp:TextBox ID="txtSenha" runat="server" TextMode="Password" />
            <asp:ImageButton ID="lblLoga" runat="server" AlternateText="Entrar" />
            <asp:Literal ID="ltrLog" runat="server" />
        </div>
        <hr />
        <div id="footer">
            <asp:Label ID="lblEndereco" runat="server" />
            <asp:Label ID="lblTelefone" runat="server" />
            <asp:Label ID="lblServidor" runat="server" />
        </div>
    </form>
</body>
</html>
