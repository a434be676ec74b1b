<%@ Page Language="C#" AutoEventWireup="true" Inherits="ShowOrder" %>
