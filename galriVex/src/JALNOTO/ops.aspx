<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ops.aspx.cs" Inherits="galriVex.JALNOTO.ops" %>
<!DOCTYPE html>
<html>
<head runat="server" id="Head1">
    <meta charset="utf-8" />
    <title>Ops!</title>
</head>
<body>
    <form id="Form1" runat="server">
        <h2>Ops!</h2>
        <asp:Literal ID="ltrLogin" runat="server" />
        <p><asp:Literal ID="ltrErro" runat="server" /></p>
        <p><a href="Default.aspx">Voltar ao início</a></p>
    </form>
</body>
</html>
