<%@ Page Language="C#" Inherits="System_mg_templates" %>
<html>
<body>
<table>
<tr><th>名称</th><th>文件夹</th><th>作者</th><th>版本</th><th>时间</th><th>说明</th><th>操作</th></tr>
<%= templateslist %>
</table>
</body>
</html>
