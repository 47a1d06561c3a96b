<%@ Page Language="C#" Inherits="System_flashlist" %>
<html>
<body>
<form id="form1" runat="server">
<table>
<%= stritemlist %>
</table>
<asp:Button ID="BtnSubmit" runat="server" Text="默认图片" OnClick="BtnSubmit_Click" />
</form>
</body>
</html>
