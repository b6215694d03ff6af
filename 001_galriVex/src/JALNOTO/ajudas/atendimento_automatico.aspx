<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="atendimento_automatico.aspx.cs" Inherits="galriVex.JALNOTO.ajudas.atendimento_automatico" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Ajuda - Atendimento automático</title>
</head>
<body>
    <h2>Ajuda - Atendimento automático</h2>
    <p>O atendimento automático seleciona os clientes da campanha para você atender, um de cada vez.</p>
    <p>Escolha o convênio e, no mapa, o estado. Em seguida escolha a região ou a cidade (ou todo o estado), a faixa de idade e, se quiser, apenas clientes com margem consignável ou com telefone. Por fim escolha, se quiser, um banco e um percentual.</p>
    <p>O sistema abre então o cadastro de um cliente que atende aos filtros escolhidos.</p>
    <p><a href="../atendimentocliente.aspx">Voltar</a></p>
</body>
</html>
