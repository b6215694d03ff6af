<%@ Page Title="Apresentação" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="empresascad.aspx.cs" Inherits="galriVex.JALNOTO.apresentacao2" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:Timer ID="Timer1" runat="server" Interval="5000" OnTick="Timer1_Tick" />
</asp:Content>
