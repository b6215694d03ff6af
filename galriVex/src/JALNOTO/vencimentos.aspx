<%@ Page Title="Vencimentos" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="vencimentos.aspx.cs" Inherits="galriVex.JALNOTO.vencimentos" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .vendasdiv table { border-collapse: collapse; }
        .vendasdiv td { vertical-align: top; border: 1px solid #ddd; padding: 4px; }
        .vendasvencimento, .vendasplano { font-weight: bold; }
        .vendascard { border: 1px solid #999; margin: 2px; padding: 4px; }
        .vendasvencimentoa { background: #fff; }
        .vendasvencimentob { background: #f2f2f2; }
        .vendasvencimentovencidaa { background: #fde; }
        .vendasvencimentovencidab { background: #fcc; }
    </style>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <div id="titulo">
        <asp:Image ID="imgIco" runat="server" />
        <h2><asp:Label ID="lblTitulo" runat="server" /></h2>
        <asp:Label ID="lblSubTitulo" runat="server" />
    </div>
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div id="sidemenus"><ul><asp:Literal ID="ltrSideMenus" runat="server" /></ul></div>
    <p>Consulta <asp:TextBox ID="txtConsulta" runat="server" />
        <asp:Button ID="btnFiltrar" runat="server" Text="Filtrar" OnClick="btnFiltrar_Click" /></p>
    <asp:Literal ID="ltr" runat="server" />
</asp:Content>
