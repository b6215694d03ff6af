<%@ Page Title="Até logo" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="out.aspx.cs" Inherits="galriVex.JALNOTO._out" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Até logo</h2>
    <p><a href="Default.aspx">Voltar ao início</a></p>
</asp:Content>
