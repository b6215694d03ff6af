<%@ Page Title="Localizar" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="localizar.aspx.cs" Inherits="galriVex.JALNOTO.localizar" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <div id="titulo">
        <asp:Image ID="imgIco" runat="server" />
        <h2><asp:Label ID="lblTitulo" runat="server" Text="Localizar" /></h2>
        <asp:Label ID="lblSubTitulo" runat="server" Text="Resultado da pesquisa" />
    </div>
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div id="sidemenus"><ul><asp:Literal ID="ltrSideMenus" runat="server" /></ul></div>
    <asp:Literal ID="ltrMais" runat="server" />
    <asp:GridView ID="dgvMais" runat="server" AutoGenerateColumns="False" OnRowCommand="dgvMais_RowCommand1" EmptyDataText="Nenhum registro encontrado.">
        <Columns>
            <asp:ButtonField CommandName="View" Text="Ver" />
            <asp:BoundField DataField="CPF" HeaderText="CPF" />
            <asp:BoundField DataField="Matricula" HeaderText="Matrícula" />
            <asp:BoundField DataField="Nome" HeaderText="Nome" />
            <asp:BoundField DataField="Orgao" HeaderText="Convênio" />
        </Columns>
    </asp:GridView>
</asp:Content>
