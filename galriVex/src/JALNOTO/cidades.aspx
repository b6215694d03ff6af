<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="cidades.aspx.cs" Inherits="galriVex.JALNOTO.cidades" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Cidades</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>Cidade<br /><asp:TextBox ID="txtCidade" runat="server" /></p>
        <asp:Button ID="Button1" runat="server" Text="Pesquisar" />
        <asp:Button ID="Button2" runat="server" Text="Limpar" />
    </form>
</body>
</html>
