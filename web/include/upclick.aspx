<%@ Page Language="C#" Inherits="ASP.include_upclick" %>
