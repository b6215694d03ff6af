<%@ Page Title="Consignáveis" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="consignaveis.aspx.cs" Inherits="galriVex.JALNOTO.consignaveis" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
</asp:Content>
