<%@ Page Language="C#" AutoEventWireup="true" Inherits="Article" %>
