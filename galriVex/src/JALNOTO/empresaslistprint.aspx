<%@ Page Title="Empresas" Language="C#" MasterPageFile="~/print.master" AutoEventWireup="true" CodeBehind="empresaslistprint.aspx.cs" Inherits="galriVex.JALNOTO.empresaslistprint" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p>Empresas de <asp:Label ID="ddlBrowse" runat="server" /></p>
    <asp:Literal ID="ltrLista" runat="server" />
</asp:Content>
