<%@ Page Title="Extrato Financeiro" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="extratofinanceiro.aspx.cs" Inherits="galriVex.JALNOTO.extratofinanceiro" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:Image ID="imgIco" runat="server" Width="64" Height="64" />
    <h2><asp:Label ID="lblTitulo" runat="server" /></h2>
    <p><asp:Label ID="lblSubTitulo" runat="server" /></p>
    <ul class="sidemenu"><asp:Literal ID="ltrSideMenus" runat="server" /></ul>
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="ltrExtrato" runat="server" />
</asp:Content>
