<%@ Page Language="C#" Inherits="test_Default" %>
<html><body><form id="form1" runat="server"></form></body></html>
