<%@ Page Language="C#" AutoEventWireup="true" Inherits="Order" %>
