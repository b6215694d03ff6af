<%@ Page Title="Conta ativada" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="images/ativado.aspx.cs" Inherits="galriVex.JALNOTO.images.ativado" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Conta ativada</h2>
    <p>Sua conta foi ativada e está pronta para o uso.</p>
    <p><a href="login.aspx">Acesse o sistema</a></p>
</asp:Content>
