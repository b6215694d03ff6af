<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="usuarioslist.aspx.cs" Inherits="galriVex.JALNOTO.ajudas.usuarioslist" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Ajuda - Lista de usuários</title>
</head>
<body>
</body>
</html>
