<%@ Page Language="C#" Inherits="System_logoout" %>
