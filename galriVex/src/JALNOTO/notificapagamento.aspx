<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="notificapagamento.aspx.cs" Inherits="galriVex.JALNOTO.notificapagamento" %>
