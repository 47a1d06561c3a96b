<%@ Page Language="C#" Inherits="System_checklogin" %>
