<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="usuarioscad.aspx.cs" Inherits="galriVex.JALNOTO.ajudas.usuarioscad" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Ajuda - Cadastro de usuários</title>
</head>
<body>
</body>
</html>
