<%@ Page Title="Usuário" Language="C#" MasterPageFile="~/print.master" AutoEventWireup="true" CodeBehind="usuariosprint.aspx.cs" Inherits="galriVex.JALNOTO.usuariosprint" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2><asp:Label ID="lblTitulo" runat="server" Text="Usuário" /></h2>
    <asp:Panel ID="pnlControls" runat="server">
        <p>Nome<br /><asp:TextBox ID="txtUser" runat="server" ReadOnly="true" Width="300" /></p>
        <p>Email<br /><asp:TextBox ID="txtEmail" runat="server" ReadOnly="true" Width="300" /></p>
        <p>Login<br /><asp:TextBox ID="txtLogin" runat="server" ReadOnly="true" /></p>
        <p>Empresa<br /><asp:TextBox ID="ddlEmpresas" runat="server" ReadOnly="true" Width="300" /></p>
        <p>Usuário master<br /><asp:TextBox ID="ddlUsuarioMaster" runat="server" ReadOnly="true" Width="300" /></p>
        <p>Grupo<br /><asp:TextBox ID="ddlGrupo" runat="server" ReadOnly="true" /></p>
        <p>Limite de usuários filhos<br /><asp:TextBox ID="txtLimiteUsuariosFilhos" runat="server" ReadOnly="true" /></p>
        <p>Ativo<br /><asp:TextBox ID="chkAtivo" runat="server" ReadOnly="true" /></p>
    </asp:Panel>
    <asp:Literal ID="ltrContent" runat="server" />
</asp:Content>
