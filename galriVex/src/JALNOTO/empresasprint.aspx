<%@ Page Title="Empresa" Language="C#" MasterPageFile="~/print.master" AutoEventWireup="true" CodeBehind="empresasprint.aspx.cs" Inherits="galriVex.JALNOTO.empresasprint" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Empresa</h2>
    <p>Razão social: <asp:Label ID="txtRazaoSocial" runat="server" /></p>
    <p>Nome fantasia: <asp:Label ID="txtNomeFantasia" runat="server" /></p>
    <p>CNPJ: <asp:Label ID="txtCNPJ" runat="server" /></p>
    <p>Inscrição estadual: <asp:Label ID="txtIE" runat="server" /></p>
    <p>Logradouro: <asp:Label ID="txtLogradouro" runat="server" /></p>
    <p>Bairro: <asp:Label ID="txtBairro" runat="server" /></p>
    <p>Cidade: <asp:Label ID="txtCidade" runat="server" /> UF: <asp:Label ID="ddlUF" runat="server" /></p>
    <p>CEP: <asp:Label ID="txtCEP" runat="server" /></p>
    <p>Email: <asp:Label ID="txtEmail" runat="server" /></p>
    <p>Telefone 1: <asp:Label ID="txtTelefone1" runat="server" /></p>
    <p>Telefone 2: <asp:Label ID="txtTelefone2" runat="server" /></p>
    <p>Sublocado de: <asp:Label ID="ddlSublocadoDe" runat="server" /></p>
    <p>Ativo: <asp:Label ID="chkAtivo" runat="server" /></p>
</asp:Content>
