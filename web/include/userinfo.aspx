<%@ Page Language="C#" Inherits="ASP.include_userinfo" %>
