<%@ Page Title="Adicionar produto" Language="C#" MasterPageFile="~/popup.master" AutoEventWireup="true" CodeBehind="financeiro_addproduto.aspx.cs" Inherits="galriVex.JALNOTO.financeiro_addproduto" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h3>Adicionar produto (plano adicional)</h3>
    <asp:Literal ID="ltrNavigate" runat="server" />
    <asp:Panel ID="pnlControls" runat="server">
        <p>Plano<br />
        <asp:DropDownList ID="ddlPlano" runat="server">
            <asp:ListItem Value="1">Plano 1 (5 usuários)</asp:ListItem>
            <asp:ListItem Value="2">Plano 2 (5 usuários)</asp:ListItem>
            <asp:ListItem Value="4">Plano 4 (5 usuários)</asp:ListItem>
            <asp:ListItem Value="5">Plano 5 (10 usuários)</asp:ListItem>
            <asp:ListItem Value="6">Plano 6 (10 usuários)</asp:ListItem>
            <asp:ListItem Value="7">Plano 7 (20 usuários)</asp:ListItem>
            <asp:ListItem Value="10">Plano 10 (1 usuário)</asp:ListItem>
            <asp:ListItem Value="11">Plano 11 (3 usuários)</asp:ListItem>
            <asp:ListItem Value="12">Plano 12 (5 usuários)</asp:ListItem>
            <asp:ListItem Value="13">Plano 13 (10 usuários)</asp:ListItem>
            <asp:ListItem Value="14">Plano 14 (20 usuários)</asp:ListItem>
            <asp:ListItem Value="15">Plano 15 (5 usuários)</asp:ListItem>
            <asp:ListItem Value="16">Plano 16 (10 usuários)</asp:ListItem>
            <asp:ListItem Value="17">Plano 17 (20 usuários)</asp:ListItem>
        </asp:DropDownList></p>
        <p>Data do débito (dd/mm/aaaa)<br /><asp:TextBox ID="txtDataBase" runat="server" /></p>
        <p><asp:Button ID="Button1" runat="server" Text="Adicionar" OnClick="Button1_Click" /></p>
    </asp:Panel>
    <p><asp:Literal ID="ltr" runat="server" /></p>
    <asp:Literal ID="ltrContent" runat="server" />
</asp:Content>
