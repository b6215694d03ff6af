<%@ Page Title="Overview" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="dash.aspx.cs" Inherits="galriVex.JALNOTO.dash" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .dashbox { display: inline-block; vertical-align: top; margin: 0 2em 1em 0; }
        #chart { border: 1px solid #ccc; }
    </style>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <div class="dashbox"><h4>Acessos de hoje por usuário</h4><asp:Literal ID="ltr2" runat="server" /></div>
    <div class="dashbox"><h4>Acessos de hoje por empresa</h4><asp:Literal ID="ltr3" runat="server" /></div>
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <asp:Timer ID="Timer1" runat="server" Interval="60000" OnTick="Timer1_Tick" />
            <asp:HiddenField ID="hdfInicio" runat="server" />
            <asp:HiddenField ID="hdfFim" runat="server" />
            <asp:HiddenField ID="ninetyninemin" runat="server" />
            <asp:HiddenField ID="ninetyninemax" runat="server" />
            <div class="dashbox"><h4>Empresas</h4>
                <div>Cadastradas: <asp:LinkButton ID="lblEmpresasCadastradas" runat="server" /></div>
                <div>Ativas: <asp:LinkButton ID="lblEmpresasAtivas" runat="server" /></div>
                <div>Pendentes: <asp:LinkButton ID="lblEmpresasPendentes" runat="server" /></div>
                <div>Inativas: <asp:LinkButton ID="lblEmpresasInativas" runat="server" /></div>
            </div>
            <div class="dashbox"><h4>Produção interna</h4>
                <div>Cadastradas: <asp:LinkButton ID="lblProducaoInterna" runat="server" /></div>
                <div>Ativas: <asp:LinkButton ID="lblEmpresasAtivasInterna" runat="server" /></div>
                <div>Pendentes: <asp:LinkButton ID="lblEmpresasPendentesInterna" runat="server" /></div>
                <div>Inativas: <asp:LinkButton ID="lblEmpresasInativasInterna" runat="server" /></div>
            </div>
            <div class="dashbox"><h4>Produção externa</h4>
                <div>Cadastradas: <asp:LinkButton ID="lblEmpresasExterna" runat="server" /></div>
                <div>Ativas: <asp:LinkButton ID="lblEmpresasAtivaExterna" runat="server" /></div>
                <div>Pendentes: <asp:LinkButton ID="lblEmpresasPendentesExterna" runat="server" /></div>
                <div>Inativas: <asp:LinkButton ID="lblEmpresasInativasExterna" runat="server" /></div>
            </div>
            <div class="dashbox"><h4>Consultas</h4>
                <div>Total: <asp:LinkButton ID="lblConsultas" runat="server" /></div>
                <div>Mês: <asp:LinkButton ID="lblConsultasMes" runat="server" /></div>
                <div>Semana: <asp:LinkButton ID="lblConsultasSemana" runat="server" /></div>
                <div>Dia: <asp:LinkButton ID="lblConsultasDia" runat="server" /></div>
            </div>
        </ContentTemplate>
    </asp:UpdatePanel>
    <h4>Cadastros no período</h4>
    <p><a id="lnkSemana" runat="server" href="dash.aspx?grp=semana">Semana</a> |
        <a href="dash.aspx?grp=mes">Mês</a> |
        <a id="lnkSemestre" runat="server" href="dash.aspx?grp=semestre">Semestre</a></p>
    <canvas id="chart" width="600" height="200"></canvas>
    <script type="text/javascript">
        (function () {
            var dados = [<%= vardates %>];
            var min = new Date(document.getElementById('<%= hdfInicio.ClientID %>').value).getTime();
            var max = new Date(document.getElementById('<%= hdfFim.ClientID %>').value).getTime();
            var c = document.getElementById('chart'), g = c.getContext('2d');
            var top = 1;
            for (var i = 0; i < dados.length; i++) if (dados[i][1] > top) top = dados[i][1];
            g.fillStyle = '#36c'; g.font = '10px sans-serif';
            for (var i = 0; i < dados.length; i++) {
                var x = 20 + (dados[i][0].getTime() - min) / (max - min) * (c.width - 40);
                var h = dados[i][1] / top * (c.height - 30);
                g.fillRect(x - 5, c.height - 15 - h, 10, h);
                g.fillText(dados[i][1], x - 3, c.height - 18 - h);
                g.fillText(dados[i][0].getDate() + '/' + (dados[i][0].getMonth() + 1), x - 10, c.height - 3);
            }
        })();
    </script>
</asp:Content>
