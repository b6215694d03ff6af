<%@ Page Title="Alterar senha" Language="C#" MasterPageFile="~/popup.master" AutoEventWireup="true" CodeBehind="changekey.aspx.cs" Inherits="galriVex.JALNOTO.changekey" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Alterar senha</h3>
    <p>Nova senha<br /><asp:TextBox ID="txtSenha" runat="server" TextMode="Password" /></p>
    <p>Confirmar senha<br /><asp:TextBox ID="txtConfirmarSenha" runat="server" TextMode="Password" /></p>
    <p><asp:Button ID="btnTrocarSenha" runat="server" Text="Alterar" OnClick="btnTrocarSenha_Click" /></p>
    <p><asp:Literal ID="ltr" runat="server" /></p>
</asp:Content>
