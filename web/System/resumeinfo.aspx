<%@ Page Language="C#" Inherits="System_resumeinfo" ValidateRequest="false" %>
<html>
<body>
<form id="form1" runat="server">
<table>
<%= strjoinjob %>
</table>
<asp:Button ID="BtnSubmit" runat="server" Text="返回" OnClick="BtnSubmit_Click" />
</form>
</body>
</html>
