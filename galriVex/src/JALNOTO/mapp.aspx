<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="mapp.aspx.cs" Inherits="galriVex.JALNOTO.mapp" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Estados</title>
    <style type="text/css">
        #estados li { display: inline-block; width: 3em; margin: .3em; text-align: center; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Literal ID="ltrMsg" runat="server" />
        <ul id="estados">
            <li><a href="mapp.aspx?uf=AC">AC</a></li>
            <li><a href="mapp.aspx?uf=AL">AL</a></li>
            <li><a href="mapp.aspx?uf=AP">AP</a></li>
            <li><a href="mapp.aspx?uf=AM">AM</a></li>
            <li><a href="mapp.aspx?uf=BA">BA</a></li>
            <li><a href="mapp.aspx?uf=CE">CE</a></li>
            <li><a href="mapp.aspx?uf=DF">DF</a></li>
            <li><a href="mapp.aspx?uf=ES">ES</a></li>
            <li><a href="mapp.aspx?uf=GO">GO</a></li>
            <li><a href="mapp.aspx?uf=MA">MA</a></li>
            <li><a href="mapp.aspx?uf=MT">MT</a></li>
            <li><a href="mapp.aspx?uf=MS">MS</a></li>
            <li><a href="mapp.aspx?uf=MG">MG</a></li>
            <li><a href="mapp.aspx?uf=PA">PA</a></li>
            <li><a href="mapp.aspx?uf=PB">PB</a></li>
            <li><a href="mapp.aspx?uf=PR">PR</a></li>
            <li><a href="mapp.aspx?uf=PE">PE</a></li>
            <li><a href="mapp.aspx?uf=PI">PI</a></li>
            <li><a href="mapp.aspx?uf=RJ">RJ</a></li>
            <li><a href="mapp.aspx?uf=RN">RN</a></li>
            <li><a href="mapp.aspx?uf=RS">RS</a></li>
            <li><a href="mapp.aspx?uf=RO">RO</a></li>
            <li><a href="mapp.aspx?uf=RR">RR</a></li>
            <li><a href="mapp.aspx?uf=SC">SC</a></li>
            <li><a href="mapp.aspx?uf=SP">SP</a></li>
            <li><a href="mapp.aspx?uf=SE">SE</a></li>
            <li><a href="mapp.aspx?uf=TO">TO</a></li>
        </ul>
        <asp:Button ID="btnXX" runat="server" Text="Todo o Brasil" OnClick="btnXX_Click" />
    </form>
</body>
</html>
