<%@ Page Title="Overview" Language="C#" MasterPageFile="~/Plain.Master" AutoEventWireup="true" CodeBehind="overview.aspx.cs" Inherits="galriVex.administrativo_overview" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Literal ID="ltr" runat="server" />
</asp:Content>
