<%@ Page Language="C#" Inherits="System_friendlinklist" %>
<html>
<body>
<form id="form1" runat="server">
<table>
<%= strfriendlinklist %>
</table>
<a href="addfriend.aspx">添加链接</a>
</form>
</body>
</html>
