<%@ Page Title="Empresas" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="empresaslist.aspx.cs" Inherits="galriVex.JALNOTO.empresaslist" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:Image ID="imgIco" runat="server" Width="64" Height="64" />
    <h2><asp:Label ID="lblTitulo" runat="server" /></h2>
    <p><asp:Label ID="lblSubTitulo" runat="server" /></p>
    <ul class="sidemenu"><asp:Literal ID="ltrSideMenus" runat="server" /></ul>
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p>
        Pesquisar <asp:TextBox ID="txtPesquisa" runat="server" />
        <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="Pesquisar" OnClick="ImageButton1_Click" />
        <asp:CheckBox ID="chkDisableds" runat="server" Text="Mostrar desativadas" />
    </p>
    <p><asp:DropDownList ID="ddlBrowse" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddlBrowse_SelectedIndexChanged" /></p>
    <asp:GridView ID="dgvRegistros" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20"
        OnRowCreated="dgvRegistros_RowCreated" OnRowCommand="dgvRegistros_RowCommand"
        OnPageIndexChanging="dgvRegistros_PageIndexChanging" OnPageIndexChanged="dgvRegistros_PageIndexChanged"
        OnRowEditing="dgvRegistros_RowEditing" OnRowDeleting="dgvRegistros_RowDeleting"
        OnPreRender="dgvRegistros_PreRender" OnSelectedIndexChanged="dgvRegistros_SelectedIndexChanged">
        <Columns>
            <asp:ButtonField CommandName="View" Text="Ver" />
            <asp:BoundField DataField="ID" HeaderText="ID" />
            <asp:TemplateField />
            <asp:TemplateField HeaderText="Empresa" />
            <asp:ButtonField CommandName="List" Text="Subalternas" />
            <asp:ButtonField CommandName="Edit" Text="Editar" />
            <asp:ButtonField CommandName="Delete" Text="Excluir" />
            <asp:ButtonField CommandName="Financeiro" Text="Financeiro" />
        </Columns>
    </asp:GridView>
</asp:Content>
