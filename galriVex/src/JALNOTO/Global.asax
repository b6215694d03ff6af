<%@ Application Language="C#" CodeBehind="Global.asax.cs" Inherits="galriVex.JALNOTO.Global" %>
