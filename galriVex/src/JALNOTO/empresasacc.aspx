<%@ Page Title="Acionamentos" Language="C#" MasterPageFile="~/popup.master" AutoEventWireup="true" CodeBehind="empresasacc.aspx.cs" Inherits="galriVex.JALNOTO.empresasacc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <h3><asp:Label ID="lblTitulo" runat="server" Text="Acionamentos" /></h3>
    <p><asp:Label ID="lblSubTitulo" runat="server" Text="Histórico de contatos com a empresa" /></p>
    <ul class="sidemenu"><asp:Literal ID="ltrSideMenus" runat="server" /></ul>
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p>Resumo do contato<br /><asp:TextBox ID="txtResumo" runat="server" TextMode="MultiLine" Rows="4" Columns="50" /></p>
    <asp:Literal ID="ltrHistorico" runat="server" />
</asp:Content>
