<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="usuarioslistprint.aspx.cs" Inherits="galriVex.JALNOTO.ajudas.usuarioslistprint" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Ajuda - Impressão de usuários</title>
</head>
<body>
</body>
</html>
