<%@ Page Language="C#" Inherits="System_fieldcolumn" %>
<html>
<body>
<form id="form1" runat="server">
<table>
<tr><th>排序</th><th>字段名</th><th>标识</th><th>类型</th><th>操作</th></tr>
<%= refieldcolumn %>
</table>
<webdiyer:PageBar ID="pbComment" runat="server" />
<asp:Button ID="BtnSubmit" runat="server" Text="添加字段" OnClick="BtnSubmit_Click" />
</form>
</body>
</html>
