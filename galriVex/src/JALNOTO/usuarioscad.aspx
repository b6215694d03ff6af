<%@ Page Title="Usuários" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="usuarioscad.aspx.cs" Inherits="galriVex.JALNOTO.usuarioscad" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:Image ID="imgIco" runat="server" Width="64" Height="64" />
    <h2><asp:Label ID="lblTitulo" runat="server" /></h2>
    <p><asp:Label ID="lblSubTitulo" runat="server" /></p>
    <ul class="sidemenu"><asp:Literal ID="ltrSideMenus" runat="server" /></ul>
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:Literal ID="ltrNavigate" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <asp:Panel ID="pnlControls" runat="server">
                <p>Nome<br /><asp:TextBox ID="txtUser" runat="server" Width="300" /></p>
                <p>Email<br /><asp:TextBox ID="txtEmail" runat="server" Width="300" /></p>
                <p>Empresa<br /><asp:DropDownList ID="ddlEmpresas" runat="server" DataValueField="ID" DataTextField="RazaoSocial" /></p>
                <p>Login<br /><asp:TextBox ID="txtLogin" runat="server" /><asp:Label ID="lblDominio" runat="server" /></p>
                <p>Senha<br /><asp:TextBox ID="txtSenha" runat="server" TextMode="Password" /></p>
                <p>Grupo<br /><asp:DropDownList ID="ddlGrupo" runat="server" /></p>
                <p>Limite de usuários filhos<br /><asp:TextBox ID="txtLimiteUsuariosFilhos" runat="server" Width="60" /> <asp:Label ID="lblMax" runat="server" /></p>
                <p><asp:CheckBox ID="chkAtivo" runat="server" Text="Ativo" /></p>
            </asp:Panel>
        </ContentTemplate>
    </asp:UpdatePanel>
    <p><asp:Literal ID="ltrContent" runat="server" /></p>
</asp:Content>
