<%@ Page Title="Informar pagamento" Language="C#" MasterPageFile="~/popup.master" AutoEventWireup="true" ValidateRequest="false" CodeBehind="vencimentosadd.aspx.cs" Inherits="galriVex.JALNOTO.vencimentosadd" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Informar pagamento</h3>
    <p>Data do pagamento<br /><asp:TextBox ID="txtPagamento" runat="server" /></p>
    <p>Novo vencimento<br /><asp:TextBox ID="txtVencimento" runat="server" /></p>
    <p>Número do comprovante<br /><asp:TextBox ID="txtNumeroComprovante" runat="server" /></p>
    <p>Senha<br /><asp:TextBox ID="txtSenha" runat="server" TextMode="Password" /></p>
    <p><asp:Button ID="btnExecutar" runat="server" Text="Salvar" OnClick="btnExecutar_Click" /></p>
</asp:Content>
