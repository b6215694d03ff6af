<%@ Page Title="Acionamentos" Language="C#" MasterPageFile="~/print.master" AutoEventWireup="true" CodeBehind="empresasaccprint.aspx.cs" Inherits="galriVex.JALNOTO.empresasaccprint" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="ltrHistorico" runat="server" />
</asp:Content>
