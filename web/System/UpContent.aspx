<%@ Page Language="C#" Inherits="System_UpContent" %>
<html><body><form id="form1" runat="server"></form></body></html>
