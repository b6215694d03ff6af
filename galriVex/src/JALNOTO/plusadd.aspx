<%@ Page Title="Adicionar plus" Language="C#" MasterPageFile="~/popup.master" AutoEventWireup="true" CodeBehind="plusadd.aspx.cs" Inherits="galriVex.JALNOTO.plusadd" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Adicionar dias de plus</h3>
    <p>Dias<br /><asp:TextBox ID="txtPagamento" runat="server" /></p>
    <p>Senha<br /><asp:TextBox ID="txtSenha" runat="server" TextMode="Password" /></p>
    <p><asp:Button ID="btnExecutar" runat="server" Text="Executar" OnClick="btnExecutar_Click" /></p>
</asp:Content>
