<%@ Page Language="C#" Inherits="System_DelContent" %>
<html><body><form id="form1" runat="server"></form></body></html>
