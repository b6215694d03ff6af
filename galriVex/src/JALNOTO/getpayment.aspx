<%@ Page Title="Renovação" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="getpayment.aspx.cs" Inherits="galriVex.JALNOTO.getpayment" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Renovação</h2>
    <p><asp:Literal ID="ltr" runat="server" /></p>
    <p><a href="Default.aspx">Continuar</a></p>
</asp:Content>
