<%@ Page Title="Sobre" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="sobre.aspx.cs" Inherits="galriVex.JALNOTO.sobre" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Sobre</h2>
    <asp:Literal ID="ltrVersion" runat="server" />
</asp:Content>
