<%@ Page Title="Contato" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="contato.aspx.cs" Inherits="galriVex.JALNOTO.contato" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
</asp:Content>
