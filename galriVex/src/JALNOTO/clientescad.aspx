<%@ Page Title="Cliente" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="clientescad.aspx.cs" Inherits="galriVex.JALNOTO.clientescad" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:HiddenField ID="hdfConsultaTelefone" runat="server" />
    <asp:HiddenField ID="hdfBanco" runat="server" />
    <asp:HiddenField ID="hdfLocalidade" runat="server" />
    <asp:HiddenField ID="hdfRegiao" runat="server" />
    <asp:HiddenField ID="hdfCPF" runat="server" />
    <asp:HiddenField ID="hdfMatricula" runat="server" />
    <asp:HiddenField ID="hdfCoeficiente" runat="server" />
    <asp:HiddenField ID="hdfOrigem" runat="server" />
    <asp:HiddenField ID="hdfUF" runat="server" Value="XX" />
    <asp:HiddenField ID="hdfConvenio" runat="server" />
    <asp:HiddenField ID="hdfCidade" runat="server" Value="XX" />
    <asp:HiddenField ID="hdfIdadeMinima" runat="server" />
    <asp:HiddenField ID="hdfIdadeMaxima" runat="server" />
    <asp:HiddenField ID="hdfConsignaveis" runat="server" />
    <asp:HiddenField ID="hdfConsultadoInss" runat="server" />
    <asp:HiddenField ID="hdfUltimaMatricula" runat="server" />
    <div id="sidemenus">
        <ul><asp:Literal ID="ltrSideMenus" runat="server" /></ul>
        <asp:Panel ID="Panel1" runat="server">
            <h4>Post-it</h4>
            <asp:TextBox ID="txtPostit" runat="server" TextMode="MultiLine" Rows="6" Columns="30" /><br />
            <asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="images/save.png" AlternateText="Salvar post-it" OnClick="btnSalvaPostit_Click" />
        </asp:Panel>
    </div>
    <asp:Button ID="Button3" runat="server" Text="INSS Max" style="display:none" OnClick="Button3_Click" />
    <asp:Button ID="Button4" runat="server" Text="Próximo cliente" style="display:none" OnClick="Button4_Click" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
        <asp:Literal ID="ltrNavigate" runat="server" />
        <asp:Panel ID="pnlControls" runat="server">
            <div>Nome: <asp:Label ID="txtNome" runat="server" /></div>
            <div>CPF: <asp:Label ID="txtCPF" runat="server" /></div>
            <div id="pnlMatricula" runat="server"><asp:Label ID="lblMatricula" runat="server" Text="Matrícula" />: <asp:Label ID="txtMatricula" runat="server" /></div>
            <div>Nascimento: <asp:Label ID="txtNascimento" runat="server" />
                Idade: <asp:Label ID="txtIdade" runat="server" />
                <asp:Button ID="btnConsultaDetalhamento" runat="server" Text="Detalhamento" OnClick="btnConsultaDetalhamento_Click" /></div>
            <div>Endereço: <asp:Label ID="txtLogradouro" runat="server" /></div>
            <div>Bairro: <asp:Label ID="txtBairro" runat="server" /></div>
            <div>Cidade: <asp:Label ID="txtCidade" runat="server" /> UF: <asp:Label ID="ddlUF" runat="server" /> CEP: <asp:Label ID="txtCEP" runat="server" /></div>
            <div>Email: <asp:Label ID="txtEmail" runat="server" /></div>
            <div id="pnlLinhasTel1" runat="server">Telefone 1: <asp:Label ID="txtTelefone1" runat="server" />
                <asp:Image ID="imgTel1" runat="server" ImageUrl="images/confirmeonline.png" AlternateText="(ConfirmeOnline)" ToolTip="ConfirmeOnline" />
                <asp:Image ID="imgTelMax1" runat="server" ImageUrl="images/rubby.png" AlternateText="(INSS Max)" ToolTip="INSS Max" /></div>
            <div id="pnlLinhasTel2" runat="server">Telefone 2: <asp:Label ID="txtTelefone2" runat="server" />
                <asp:Image ID="imgTel2" runat="server" ImageUrl="images/confirmeonline.png" AlternateText="(ConfirmeOnline)" ToolTip="ConfirmeOnline" />
                <asp:Image ID="imgTelMax2" runat="server" ImageUrl="images/rubby.png" AlternateText="(INSS Max)" ToolTip="INSS Max" /></div>
            <div id="pnlLinhasTel3" runat="server">Telefone 3: <asp:Label ID="txtTelefone3" runat="server" />
                <asp:Image ID="imgTel3" runat="server" ImageUrl="images/confirmeonline.png" AlternateText="(ConfirmeOnline)" ToolTip="ConfirmeOnline" />
                <asp:Image ID="imgTelMax3" runat="server" ImageUrl="images/rubby.png" AlternateText="(INSS Max)" ToolTip="INSS Max" /></div>
            <div id="pnlLinhasTe4" runat="server">Telefone 4: <asp:Label ID="txtTelefone4" runat="server" />
                <asp:Image ID="imgTel4" runat="server" ImageUrl="images/confirmeonline.png" AlternateText="(ConfirmeOnline)" ToolTip="ConfirmeOnline" />
                <asp:Image ID="imgTelMax4" runat="server" ImageUrl="images/rubby.png" AlternateText="(INSS Max)" ToolTip="INSS Max" /></div>
            <div id="pnlLinhasTel5" runat="server"><asp:Label ID="lblTelefone5" runat="server" Text="Telefone 5" />: <asp:Label ID="txtTelefone5" runat="server" />
                <asp:Image ID="imgTel5" runat="server" ImageUrl="images/confirmeonline.png" AlternateText="(ConfirmeOnline)" ToolTip="ConfirmeOnline" />
                <asp:Image ID="imgTelMax5" runat="server" ImageUrl="images/rubby.png" AlternateText="(INSS Max)" ToolTip="INSS Max" /></div>
            <div id="pnlLinhasTel6" runat="server"><asp:Label ID="lblTelefone6" runat="server" Text="Telefone 6" />: <asp:Label ID="txtTelefone6" runat="server" />
                <asp:Image ID="imgTel6" runat="server" ImageUrl="images/confirmeonline.png" AlternateText="(ConfirmeOnline)" ToolTip="ConfirmeOnline" />
                <asp:Image ID="imgTelMax6" runat="server" ImageUrl="images/rubby.png" AlternateText="(INSS Max)" ToolTip="INSS Max" /></div>
            <div id="pnlLinhasTel7" runat="server"><asp:Label ID="lblTelefone7" runat="server" Text="Telefone 7" />: <asp:Label ID="txtTelefone7" runat="server" />
                <asp:Image ID="imgTel7" runat="server" ImageUrl="images/confirmeonline.png" AlternateText="(ConfirmeOnline)" ToolTip="ConfirmeOnline" />
                <asp:Image ID="imgTelMax7" runat="server" ImageUrl="images/rubby.png" AlternateText="(INSS Max)" ToolTip="INSS Max" /></div>
            <div id="pnlLinhasTel8" runat="server"><asp:Label ID="lblTelefone8" runat="server" Text="Telefone 8" />: <asp:Label ID="txtTelefone8" runat="server" />
                <asp:Image ID="imgTel8" runat="server" ImageUrl="images/confirmeonline.png" AlternateText="(ConfirmeOnline)" ToolTip="ConfirmeOnline" />
                <asp:Image ID="imgTelMax8" runat="server" ImageUrl="images/rubby.png" AlternateText="(INSS Max)" ToolTip="INSS Max" /></div>
            <div id="pnlLinhasTel9" runat="server"><asp:Label ID="lblTelefone9" runat="server" Text="Telefone 9" />: <asp:Label ID="txtTelefone9" runat="server" />
                <asp:Image ID="imgTel9" runat="server" ImageUrl="images/confirmeonline.png" AlternateText="(ConfirmeOnline)" ToolTip="ConfirmeOnline" />
                <asp:Image ID="imgTelMax9" runat="server" ImageUrl="images/rubby.png" AlternateText="(INSS Max)" ToolTip="INSS Max" /></div>
            <div id="pnlLinhasTel10" runat="server"><asp:Label ID="lblTelefone10" runat="server" Text="Telefone 10" />: <asp:Label ID="txtTelefone10" runat="server" />
                <asp:Image ID="imgTel10" runat="server" ImageUrl="images/confirmeonline.png" AlternateText="(ConfirmeOnline)" ToolTip="ConfirmeOnline" />
                <asp:Image ID="imgTelMax10" runat="server" ImageUrl="images/rubby.png" AlternateText="(INSS Max)" ToolTip="INSS Max" /></div>
            <div>Órgão: <asp:Label ID="ddlOrgao" runat="server" /></div>
            <div id="pnlIndicativo" runat="server"><asp:Label ID="lblEspecie" runat="server" Text="Espécie" />: <asp:Label ID="ddlIndicativo" runat="server" /></div>
            <div id="pnlMargem" runat="server"><asp:Label ID="lblMargem" runat="server" Text="Margem" />: <asp:Label ID="txtMargem" runat="server" /></div>
            <div id="pnlNovo" runat="server"><asp:Label ID="lblNovo" runat="server" Text="Novo" />: <asp:Label ID="txtNovo" runat="server" /></div>
            <div id="pnlCoeficiente" runat="server">Coeficiente: <asp:TextBox ID="txtCoeficiente" runat="server" Columns="10" />
                <asp:ImageButton ID="btnCoeficiente" runat="server" ImageUrl="images/calc.png" AlternateText="Calcular" OnClick="btnCoeficiente_Click" /></div>
            <asp:GridView ID="dgvDividas" runat="server" AutoGenerateColumns="False">
                <Columns>
                    <asp:BoundField DataField="Nome" HeaderText="Banco" />
                    <asp:BoundField DataField="Valor" HeaderText="Valor" />
                    <asp:BoundField DataField="Prazo" HeaderText="Prazo" />
                    <asp:BoundField DataField="Restantes" HeaderText="Restantes" />
                    <asp:BoundField DataField="Plano" HeaderText="Plano" />
                    <asp:BoundField DataField="Saldo" HeaderText="Saldo" />
                    <asp:BoundField DataField="Compra" HeaderText="Compra" />
                    <asp:BoundField DataField="Banco" HeaderText="Cód." />
                    <asp:BoundField DataField="Coeficiente" HeaderText="Coeficiente" />
                </Columns>
            </asp:GridView>
        </asp:Panel>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:Literal ID="ltrInssMax" runat="server" />
    <asp:Literal ID="ltrContent" runat="server" />
</asp:Content>
