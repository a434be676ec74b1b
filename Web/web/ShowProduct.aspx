<%@ Page Language="C#" AutoEventWireup="true" Inherits="ShowProduct" %>
