<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="detalhamento_print.aspx.cs" Inherits="galriVex.JALNOTO.ajudas.detalhamento_print" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Ajuda - Impressão do detalhamento</title>
</head>
<body>
</body>
</html>
