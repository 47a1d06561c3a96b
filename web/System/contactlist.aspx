<%@ Page Language="C#" Inherits="System_contactlist" %>
<html>
<head><script type="text/javascript">function unselectall() { }</script></head>
<body>
<form id="form1" runat="server">
<table>
<tr><th></th><th>ID</th><th>排序</th><th>名称</th><th>QQ</th><th>旺旺</th><th>MSN</th><th>操作</th></tr>
<%= Recontactlist() %>
</table>
<webdiyer:PageBar ID="pbComment" runat="server" />
<asp:Button ID="Button1" runat="server" Text="删除选中" OnClick="Button1_Click" />
<asp:Button ID="btnpower" runat="server" Text="添加客服" OnClick="btnpower_Click" />
</form>
</body>
</html>
