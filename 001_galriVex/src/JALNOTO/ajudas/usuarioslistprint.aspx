<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="usuarioslistprint.aspx.cs" Inherits="galriVex.JALNOTO.ajudas.usuarioslistprint" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Ajuda - Impressão de usuários</title>
</head>
<body>
    <h2>Ajuda - Impressão de usuários</h2>
    <p>A impressão lista a sua empresa e as empresas subordinadas, com os dados de cada uma e a tabela dos seus usuários ativos: nome, login, grupo e email.</p>
    <p>Use o comando de impressão do navegador para imprimir ou salvar a lista.</p>
    <p><a href="../usuarioslist.aspx">Voltar</a></p>
</body>
</html>
