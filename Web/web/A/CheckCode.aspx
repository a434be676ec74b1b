<%@ Page Language="C#" AutoEventWireup="true" Inherits="A_CheckCode" %>
