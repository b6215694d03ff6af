<%@ Page Title="Usuários" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="usuarioslist.aspx.cs" Inherits="galriVex.JALNOTO.usuarioslist" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:Image ID="imgIco" runat="server" Width="64" Height="64" />
    <h2><asp:Label ID="lblTitulo" runat="server" /></h2>
    <ul class="sidemenu"><asp:Literal ID="ltrSideMenus" runat="server" /></ul>
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p>
        <asp:Label ID="lblSubTitulo" runat="server" />
        <asp:TextBox ID="txtPesquisa" runat="server" />
        <asp:ImageButton runat="server" AlternateText="Pesquisar" OnClick="Unnamed1_Click" />
        <asp:CheckBox ID="chkDisableds" runat="server" Text="Mostrar desativados" />
    </p>
    <p><asp:Literal ID="ltrNavigate" runat="server" /></p>
    <asp:Panel ID="pnlBrowse" runat="server">
        <asp:Label ID="lblBrowseTitle" runat="server" />
        <asp:DropDownList ID="ddlBrowse" runat="server" AutoPostBack="True" DataTextField="Dominio" DataValueField="ID" OnSelectedIndexChanged="ddlBrowse_SelectedIndexChanged" />
    </asp:Panel>
    <asp:GridView ID="dgvRegistros" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20"
        OnRowCreated="dgvRegistros_RowCreated" OnRowCommand="dgvRegistros_RowCommand"
        OnPageIndexChanging="dgvRegistros_PageIndexChanging" OnPageIndexChanged="dgvRegistros_PageIndexChanged"
        OnRowEditing="dgvRegistros_RowEditing" OnRowDeleting="dgvRegistros_RowDeleting"
        OnPreRender="dgvRegistros_PreRender" OnSelectedIndexChanged="dgvRegistros_SelectedIndexChanged">
        <Columns>
            <asp:ButtonField CommandName="View" Text="Ver" />
            <asp:BoundField DataField="ID" HeaderText="ID" />
            <asp:TemplateField />
            <asp:TemplateField HeaderText="Usuário" />
            <asp:ButtonField CommandName="List" Text="Subalternos" />
            <asp:ButtonField CommandName="Edit" Text="Editar" />
            <asp:ButtonField CommandName="Delete" Text="Excluir" />
        </Columns>
    </asp:GridView>
</asp:Content>
