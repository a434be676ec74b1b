<%@ Page Language="C#" AutoEventWireup="true" Inherits="Simple1" %>
