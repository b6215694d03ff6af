<%@ Page Title="Acesso" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="login.aspx.cs" Inherits="galriVex.JALNOTO.login" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Acesso ao sistema</h2>
    <p>Usuário<br /><asp:TextBox ID="txtLogin" runat="server" /></p>
    <p>Senha<br /><asp:TextBox ID="txtSenha" runat="server" TextMode="Password" /></p>
    <p><asp:Button ID="btnLogar" runat="server" Text="Entrar" OnClick="btnLogar_Click" /></p>
    <p><asp:Literal ID="ltrLogin" runat="server" /></p>
    <p><a href="givemethecontrol.aspx">Esqueceu a senha?</a> | <a href="assinar.aspx">Cadastrar-se</a></p>
</asp:Content>
