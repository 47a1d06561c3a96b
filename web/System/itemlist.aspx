<%@ Page Language="C#" Inherits="System_itemlist" %>
<html>
<body>
<form id="form1" runat="server">
<table>
<tr><th>名称</th><th>ID</th><th>显示</th><th>类型</th><th>操作</th></tr>
<%= stritemlist %>
</table>
<asp:Button ID="BtnSubmit" runat="server" Text="添加一级栏目" OnClick="BtnSubmit_Click" />
</form>
</body>
</html>
