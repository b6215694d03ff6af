<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="clientes_agendamento.aspx.cs" Inherits="galriVex.clientes_agendamento" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>Agendar atendimento</title>
    <link id="theme_base" runat="server" rel="stylesheet" type="text/css" href="css/theme_base.css" />
    <link id="theme_date" runat="server" rel="stylesheet" type="text/css" href="css/theme_date.css" />
    <link id="theme_time" runat="server" rel="stylesheet" type="text/css" href="css/theme_time.css" />
</head>
<body>
    <form id="form1" runat="server">
        <asp:Panel ID="pnl" runat="server">
            <h3>Agendar atendimento</h3>
            <p>Data (dd/mm/aaaa)<br /><input type="text" id="txtData" maxlength="10" placeholder="dd/mm/aaaa" /></p>
            <p>Hora (hh:mm)<br /><input type="text" id="txtHora" maxlength="5" placeholder="hh:mm" /></p>
            <asp:HiddenField ID="hdfData" runat="server" />
            <asp:HiddenField ID="hdfAgenda" runat="server" />
            <asp:Button ID="btnAgendar" runat="server" Text="Agendar" OnClientClick="return copiaAgenda();" OnClick="btnAgendar_Click" />
        </asp:Panel>
    </form>
    <script type="text/javascript">
        function copiaAgenda() {
            document.getElementById('<%= hdfData.ClientID %>').value = document.getElementById('txtData').value;
            document.getElementById('<%= hdfAgenda.ClientID %>').value = document.getElementById('txtHora').value;
            return true;
        }
    </script>
</body>
</html>
