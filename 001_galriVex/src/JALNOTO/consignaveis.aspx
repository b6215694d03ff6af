<%@ Page Title="Consignáveis" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="consignaveis.aspx.cs" Inherits="galriVex.JALNOTO.consignaveis" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Consignáveis</h2>
    <p>Consignáveis são os clientes que ainda têm margem livre para um novo empréstimo consignado.</p>
</asp:Content>
