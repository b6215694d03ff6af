<%@ Page Title="Usuários" Language="C#" MasterPageFile="~/print.master" AutoEventWireup="true" CodeBehind="usuarioslistprint.aspx.cs" Inherits="galriVex.JALNOTO.usuarioslistprint" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p>Usuários de <asp:Label ID="ddlBrowse" runat="server" /></p>
    <asp:Literal ID="ltrLista" runat="server" />
</asp:Content>
