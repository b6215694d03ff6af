<%@ Page Title="Região" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="regiao.aspx.cs" Inherits="galriVex.JALNOTO.regiao" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div><h1>Escolha uma cidade</h1></div>
    <div><h4>Clique em uma cidade ou atenda todo o estado.</h4></div>
    <p><asp:Button ID="btntodoEstado" runat="server" Text="Todo o estado" OnClick="btntodoEstado_Click" /></p>
    <asp:Literal ID="ltrRegiao" runat="server" />
</asp:Content>
