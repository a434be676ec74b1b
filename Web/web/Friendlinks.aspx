<%@ Page Language="C#" AutoEventWireup="true" Inherits="Friendlinks" %>
