<%@ Page Title="Ativação" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="activating.aspx.cs" Inherits="galriVex.JALNOTO.activating" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Ative sua conta</h2>
    <p>Enviamos um email para <b><asp:Label ID="lblEmail" runat="server" /></b> com o link de ativação da sua conta.</p>
    <p>Não recebeu? <asp:LinkButton ID="lnkReenvio" runat="server" Text="Reenviar o email" OnClick="lnkReenvio_Click" /></p>
</asp:Content>
