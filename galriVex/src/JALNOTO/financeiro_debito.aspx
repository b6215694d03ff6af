<%@ Page Title="Informar Débito" Language="C#" MasterPageFile="~/popup.master" AutoEventWireup="true" CodeBehind="financeiro_debito.aspx.cs" Inherits="galriVex.JALNOTO.financeiro_debito" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Informar débito</h3>
    <p>Tipo<br />
    <asp:DropDownList ID="ddlTipo" runat="server">
        <asp:ListItem Value="1">Débito</asp:ListItem>
    </asp:DropDownList></p>
    <p>Título<br /><asp:TextBox ID="txtTitulo" runat="server" /></p>
    <p>Valor<br /><asp:TextBox ID="txtValor" runat="server" /></p>
    <p>Data (dd/mm/aaaa)<br /><asp:TextBox ID="txtDataBase" runat="server" /></p>
    <p><asp:Button ID="btnConfirm" runat="server" Text="Confirmar" OnClick="Unnamed1_Click" /></p>
</asp:Content>
