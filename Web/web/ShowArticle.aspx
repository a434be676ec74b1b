<%@ Page Language="C#" AutoEventWireup="true" Inherits="ShowArticle" %>
