<%@ Page Title="Enviar email" Language="C#" MasterPageFile="~/popup.master" AutoEventWireup="true" CodeBehind="sendmail.aspx.cs" Inherits="galriVex.JALNOTO.sendmail" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Enviar email</h3>
    <p>Título<br /><asp:TextBox ID="txtTitulo" runat="server" Width="400" /></p>
    <p>Mensagem<br /><asp:TextBox ID="txtMSG" runat="server" TextMode="MultiLine" Rows="8" Columns="50" /></p>
    <p><asp:Button ID="btnSend" runat="server" Text="Enviar" OnClick="btnSend_Click" /></p>
    <asp:Literal ID="ltr" runat="server" />
</asp:Content>
