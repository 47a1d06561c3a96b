<%@ Page Language="C#" Inherits="test_morethread" %>
<html><body><form id="form1" runat="server"></form></body></html>
