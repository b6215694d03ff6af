<%@ Page Title="Empresas" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="empresascad.aspx.cs" Inherits="galriVex.JALNOTO.empresascad" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:Image ID="imgIco" runat="server" Width="64" Height="64" />
    <h2><asp:Label ID="lblTitulo" runat="server" /></h2>
    <p><asp:Label ID="lblSubTitulo" runat="server" /></p>
    <ul class="sidemenu"><asp:Literal ID="ltrSideMenus" runat="server" /></ul>
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:Literal ID="ltrNavigate" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <asp:Panel ID="pnlControls" runat="server">
                <p>Razão social<br /><asp:TextBox ID="txtRazaoSocial" runat="server" Width="400" /></p>
                <p>Nome fantasia<br /><asp:TextBox ID="txtNomeFantasia" runat="server" Width="400" /></p>
                <p>CNPJ<br /><asp:TextBox ID="txtCNPJ" runat="server" /></p>
                <p>Inscrição estadual<br /><asp:TextBox ID="txtIE" runat="server" /></p>
                <p>Logradouro<br /><asp:TextBox ID="txtLogradouro" runat="server" Width="400" OnTextChanged="txtLogradouro_TextChanged" /></p>
                <p>Bairro<br /><asp:TextBox ID="txtBairro" runat="server" /></p>
                <p>Cidade<br /><asp:TextBox ID="txtCidade" runat="server" /></p>
                <p>UF<br />
                <asp:DropDownList ID="ddlUF" runat="server">
            <asp:ListItem Value=""></asp:ListItem>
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
                <p>CEP<br /><asp:TextBox ID="txtCEP" runat="server" /></p>
                <p>Email<br /><asp:TextBox ID="txtEmail" runat="server" Width="300" /></p>
                <p>Telefone 1<br /><asp:TextBox ID="txtTelefone1" runat="server" /></p>
                <p>Telefone 2<br /><asp:TextBox ID="txtTelefone2" runat="server" /></p>
                <p>Sublocado de<br /><asp:DropDownList ID="ddlSublocadoDe" runat="server" DataValueField="ID" DataTextField="RazaoSocial" /></p>
                <p><asp:CheckBox ID="chkAtivo" runat="server" Text="Ativo" /></p>
            </asp:Panel>
        </ContentTemplate>
    </asp:UpdatePanel>
    <p><asp:Literal ID="ltrContent" runat="server" /></p>
</asp:Content>
