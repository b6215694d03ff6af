<%@ Page Title="Bancos" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="bancos.aspx.cs" Inherits="galriVex.JALNOTO.bancos" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div><h1>Qual o banco do empréstimo?</h1></div>
    <p>Cliente já tem empréstimo?
        <asp:RadioButton ID="rdrNao" runat="server" GroupName="temEmprestimo" Text="Não" Checked="true" />
        <asp:RadioButton ID="rdrYes" runat="server" GroupName="temEmprestimo" Text="Sim" /></p>
    <p>Banco<br />
        <asp:DropDownList ID="ddlBanco" runat="server" DataTextField="Nome" DataValueField="ID" AppendDataBoundItems="true">
            <asp:ListItem Value="0">Todos</asp:ListItem>
        </asp:DropDownList></p>
    <p>Porcentagem paga<br />
        <asp:DropDownList ID="ddlPorcentagem" runat="server">
            <asp:ListItem Value="10%">10%</asp:ListItem>
            <asp:ListItem Value="20%">20%</asp:ListItem>
            <asp:ListItem Value="30%">30%</asp:ListItem>
            <asp:ListItem Value="40%">40%</asp:ListItem>
            <asp:ListItem Value="50%">50%</asp:ListItem>
            <asp:ListItem Value="60%">60%</asp:ListItem>
            <asp:ListItem Value="70%">70%</asp:ListItem>
            <asp:ListItem Value="80%">80%</asp:ListItem>
            <asp:ListItem Value="90%">90%</asp:ListItem>
            <asp:ListItem Value="100%">100%</asp:ListItem>
        </asp:DropDownList></p>
    <p><asp:Button ID="btnExecute" runat="server" Text="Vender" OnClick="btnExecute_Click" /></p>
</asp:Content>
