<%@ Page Title="Atendimento" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="atendimentocliente.aspx.cs" Inherits="galriVex.JALNOTO.atendimentocliente" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .helptopics ul li { display: inline-block; margin: 1em; text-align: center; }
    </style>
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div id="sidemenus"><ul><asp:Literal ID="ltrSideMenus" runat="server" /></ul></div>
    <asp:Literal ID="ltrContent" runat="server" />
</asp:Content>
