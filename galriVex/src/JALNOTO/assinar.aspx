<%@ Page Title="Cadastrar-se" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="assinar.aspx.cs" Inherits="galriVex.JALNOTO.assinar" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h2>Cadastre sua empresa</h2>
    <asp:Literal ID="ltrNavigate" runat="server" />
    <asp:Panel ID="pnlControls" runat="server">
        <p>Razão social<br /><asp:TextBox ID="txtRazaoSocial" runat="server" /></p>
        <p>CNPJ<br /><asp:TextBox ID="txtCNPJ" runat="server" /></p>
        <p>Cidade<br /><asp:TextBox ID="txtCidade" runat="server" /></p>
        <p>UF<br />
        <asp:DropDownList ID="ddlUF" runat="server">
            <asp:ListItem Value="AC">AC</asp:ListItem>
            <asp:ListItem Value="AL">AL</asp:ListItem>
            <asp:ListItem Value="AP">AP</asp:ListItem>
            <asp:ListItem Value="AM">AM</asp:ListItem>
            <asp:ListItem Value="BA">BA</asp:ListItem>
            <asp:ListItem Value="CE">CE</asp:ListItem>
            <asp:ListItem Value="DF">DF</asp:ListItem>
            <asp:ListItem Value="ES">ES</asp:ListItem>
            <asp:ListItem Value="GO">GO</asp:ListItem>
            <asp:ListItem Value="MA">MA</asp:ListItem>
            <asp:ListItem Value="MT">MT</asp:ListItem>
            <asp:ListItem Value="MS">MS</asp:ListItem>
            <asp:ListItem Value="MG">MG</asp:ListItem>
            <asp:ListItem Value="PA">PA</asp:ListItem>
            <asp:ListItem Value="PB">PB</asp:ListItem>
            <asp:ListItem Value="PR">PR</asp:ListItem>
            <asp:ListItem Value="PE">PE</asp:ListItem>
            <asp:ListItem Value="PI">PI</asp:ListItem>
            <asp:ListItem Value="RJ">RJ</asp:ListItem>
            <asp:ListItem Value="RN">RN</asp:ListItem>
            <asp:ListItem Value="RS">RS</asp:ListItem>
            <asp:ListItem Value="RO">RO</asp:ListItem>
            <asp:ListItem Value="RR">RR</asp:ListItem>
            <asp:ListItem Value="SC">SC</asp:ListItem>
            <asp:ListItem Value="SP">SP</asp:ListItem>
            <asp:ListItem Value="SE">SE</asp:ListItem>
            <asp:ListItem Value="TO">TO</asp:ListItem>
        </asp:DropDownList></p>
        <p>Email<br /><asp:TextBox ID="txtEmail" runat="server" /></p>
        <p>Telefone<br /><asp:TextBox ID="txtTelefone1" runat="server" /></p>
        <p>Título da empresa (seu login será admin@título)<br /><asp:TextBox ID="txtLogin" runat="server" /></p>
        <p>Senha<br /><asp:TextBox ID="txtSenha" runat="server" TextMode="Password" /></p>
        <p>Plano<br />
        <asp:DropDownList ID="ddlPlano" runat="server">
            <asp:ListItem Value="1">Plano 1 (5 usuários)</asp:ListItem>
            <asp:ListItem Value="2">Plano 2 (5 usuários)</asp:ListItem>
            <asp:ListItem Value="4">Plano 4 (5 usuários)</asp:ListItem>
            <asp:ListItem Value="5">Plano 5 (10 usuários)</asp:ListItem>
            <asp:ListItem Value="6">Plano 6 (10 usuários)</asp:ListItem>
            <asp:ListItem Value="7">Plano 7 (20 usuários)</asp:ListItem>
            <asp:ListItem Value="10">Plano 10 (1 usuário)</asp:ListItem>
            <asp:ListItem Value="11">Plano 11 (3 usuários)</asp:ListItem>
            <asp:ListItem Value="12">Plano 12 (5 usuários)</asp:ListItem>
            <asp:ListItem Value="13">Plano 13 (10 usuários)</asp:ListItem>
            <asp:ListItem Value="14">Plano 14 (20 usuários)</asp:ListItem>
            <asp:ListItem Value="15">Plano 15 (5 usuários)</asp:ListItem>
            <asp:ListItem Value="16">Plano 16 (10 usuários)</asp:ListItem>
            <asp:ListItem Value="17">Plano 17 (20 usuários)</asp:ListItem>
        </asp:DropDownList></p>
        <p><asp:Button runat="server" Text="Cadastrar" OnClick="Unnamed1_Click" /></p>
    </asp:Panel>
    <p><asp:Literal ID="ltr" runat="server" /></p>
    <asp:Literal ID="ltrContent" runat="server" />
</asp:Content>
