<%@ Page Title="Informar Crédito" Language="C#" MasterPageFile="~/popup.master" AutoEventWireup="true" CodeBehind="financeiro_credito.aspx.cs" Inherits="galriVex.JALNOTO.financeiro_credito" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Informar crédito</h3>
    <p>Documento<br /><asp:TextBox ID="txtDocumento" runat="server" /></p>
    <p>Valor<br /><asp:TextBox ID="txtValor" runat="server" /></p>
    <p>Data (dd/mm/aaaa)<br /><asp:TextBox ID="txtDataBase" runat="server" /></p>
    <p><asp:Button ID="btnConfirm" runat="server" Text="Confirmar" OnClick="Unnamed1_Click" /></p>
</asp:Content>
