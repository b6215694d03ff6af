<%@ Page Title="Idade" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="idade.aspx.cs" Inherits="galriVex.JALNOTO.idade" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div><h1>Qual a idade dos clientes?</h1></div>
    <p>Idade mínima<br />
        <asp:DropDownList ID="ddlIdadeMinima" runat="server">
            <asp:ListItem Value="0">Sem limite</asp:ListItem>
            <asp:ListItem Value="20">20 anos</asp:ListItem>
            <asp:ListItem Value="25">25 anos</asp:ListItem>
            <asp:ListItem Value="30">30 anos</asp:ListItem>
            <asp:ListItem Value="35">35 anos</asp:ListItem>
            <asp:ListItem Value="40">40 anos</asp:ListItem>
            <asp:ListItem Value="45">45 anos</asp:ListItem>
            <asp:ListItem Value="50">50 anos</asp:ListItem>
            <asp:ListItem Value="55">55 anos</asp:ListItem>
            <asp:ListItem Value="60">60 anos</asp:ListItem>
            <asp:ListItem Value="65">65 anos</asp:ListItem>
            <asp:ListItem Value="70">70 anos</asp:ListItem>
            <asp:ListItem Value="75">75 anos</asp:ListItem>
            <asp:ListItem Value="80">80 anos</asp:ListItem>
            <asp:ListItem Value="85">85 anos</asp:ListItem>
            <asp:ListItem Value="90">90 anos</asp:ListItem>
        </asp:DropDownList></p>
    <p>Idade máxima<br />
        <asp:DropDownList ID="ddlIdadeMaxima" runat="server">
            <asp:ListItem Value="0">Sem limite</asp:ListItem>
            <asp:ListItem Value="20">20 anos</asp:ListItem>
            <asp:ListItem Value="25">25 anos</asp:ListItem>
            <asp:ListItem Value="30">30 anos</asp:ListItem>
            <asp:ListItem Value="35">35 anos</asp:ListItem>
            <asp:ListItem Value="40">40 anos</asp:ListItem>
            <asp:ListItem Value="45">45 anos</asp:ListItem>
            <asp:ListItem Value="50">50 anos</asp:ListItem>
            <asp:ListItem Value="55">55 anos</asp:ListItem>
            <asp:ListItem Value="60">60 anos</asp:ListItem>
            <asp:ListItem Value="65">65 anos</asp:ListItem>
            <asp:ListItem Value="70">70 anos</asp:ListItem>
            <asp:ListItem Value="75">75 anos</asp:ListItem>
            <asp:ListItem Value="80">80 anos</asp:ListItem>
            <asp:ListItem Value="85">85 anos</asp:ListItem>
            <asp:ListItem Value="90">90 anos</asp:ListItem>
        </asp:DropDownList></p>
    <div id="pnlConsignaveis" runat="server"><asp:CheckBox ID="chkConsignaveis" runat="server" Text="Somente consignáveis" /></div>
    <div id="pnlTelefones" runat="server"><asp:CheckBox ID="chkTelefones" runat="server" Text="Somente com telefones" /></div>
    <p>
        <asp:Button ID="btnExecute" runat="server" Text="Escolher banco" OnClick="btnExecute_Click" />
        <asp:Button ID="btnVender" runat="server" Text="Vender agora" OnClick="btnVender_Click" />
    </p>
</asp:Content>
