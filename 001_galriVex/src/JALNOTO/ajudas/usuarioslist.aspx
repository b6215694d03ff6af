<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="usuarioslist.aspx.cs" Inherits="galriVex.JALNOTO.ajudas.usuarioslist" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Ajuda - Lista de usuários</title>
</head>
<body>
    <h2>Ajuda - Lista de usuários</h2>
    <p>Esta página lista os usuários das empresas ligadas ao seu usuário. Digite um termo e clique em pesquisar para filtrar a lista; marque "Mostrar desativados" para incluir usuários inativos e excluídos.</p>
    <p>A cor do marcador indica a situação: verde para ativo, laranja para inativo e vermelho para excluído. Em cada linha você pode ver, editar ou excluir o usuário. O usuário administrador (admin@) não pode ser editado nem excluído pela lista.</p>
    <p>Use "Novo" no menu lateral para cadastrar um usuário enquanto houver licenças disponíveis. Quando não houver, contrate um upgrade do seu plano pela página de contato. "Imprimir" abre a lista para impressão.</p>
    <p><a href="../usuarioslist.aspx">Voltar</a></p>
</body>
</html>
