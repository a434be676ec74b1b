<%@ Page Language="C#" AutoEventWireup="true" Inherits="Write" %>
