<%@ Page Language="C#" Inherits="System_center" %>
<html><body></body></html>
