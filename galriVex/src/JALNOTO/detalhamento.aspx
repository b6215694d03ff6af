<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="detalhamento.aspx.cs" Inherits="galriVex.JALNOTO.detalhamento" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Detalhamento</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Button ID="btnImprimir" runat="server" Text="Imprimir" OnClick="btnImprimir_Click" />
        <asp:Literal ID="ltrDetalhamento" runat="server" />
    </form>
</body>
</html>
