<%@ Page Title="Recuperar senha" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="givemethecontrol.aspx.cs" Inherits="galriVex.JALNOTO.givemethecontrol" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Recuperar senha</h2>
    <p>Informe o email cadastrado para receber sua senha.</p>
    <p>Email<br /><asp:TextBox ID="txtEmail" runat="server" /></p>
    <p><asp:Button ID="recuperar" runat="server" Text="Enviar" OnClick="recuperar_Click" /></p>
    <p><asp:Literal ID="ltr" runat="server" /></p>
</asp:Content>
