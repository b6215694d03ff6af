<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="detalhamento_print.aspx.cs" Inherits="galriVex.JALNOTO.ajudas.detalhamento_print" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Ajuda - Impressão do detalhamento</title>
</head>
<body>
    <h2>Ajuda - Impressão do detalhamento</h2>
    <p>O detalhamento mostra a consulta do benefício do cliente na data informada.</p>
    <p>Abra o detalhamento a partir do cadastro do cliente e clique em Imprimir para obter a versão para impressão. Use o comando de impressão do navegador para imprimir ou salvar.</p>
    <p><a href="../Default.aspx">Voltar</a></p>
</body>
</html>
