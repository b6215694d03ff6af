<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="atendimento_automatico.aspx.cs" Inherits="galriVex.JALNOTO.ajudas.atendimento_automatico" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Ajuda - Atendimento automático</title>
</head>
<body>
</body>
</html>
