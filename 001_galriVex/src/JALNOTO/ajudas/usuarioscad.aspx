<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="usuarioscad.aspx.cs" Inherits="galriVex.JALNOTO.ajudas.usuarioscad" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Ajuda - Cadastro de usuários</title>
</head>
<body>
    <h2>Ajuda - Cadastro de usuários</h2>
    <p>Nesta página você visualiza, inclui, altera e exclui os usuários da sua empresa. Use o menu lateral para escolher a operação: Editar, Excluir, Salvar ou Incluir, Cancelar, Altera senha e Imprimir.</p>
    <p>Informe o nome, o email e o login do usuário. O login não pode ter espaços nem caracteres especiais e recebe automaticamente o domínio da empresa (login@dominio). A senha deve ter 6 ou mais caracteres.</p>
    <p>O grupo define o que o usuário pode acessar. O limite de usuários filhos indica quantos usuários ele pode cadastrar, até o máximo disponível na sua conta. Desmarque "Ativo" para bloquear o acesso do usuário.</p>
    <p>Um novo usuário só pode ser incluído enquanto houver licenças de usuários disponíveis no seu plano.</p>
    <p><a href="../usuarioslist.aspx">Voltar</a></p>
</body>
</html>
