<%@ Page Language="C#" Inherits="System_staticpage" %>
<html>
<body>
<form id="form1" runat="server">
<table>
<% string[] names = { "", "介绍系列", "新闻系列", "图片系列", "产品系列", "下载系列", "留言系列", "招聘系列" };
   for (int t = 1; t <= 7; t++) if (IsItemType(t)) { %>
<tr><td><a href="staticpage.aspx?type=<%= t %>">生成<%= names[t] %></a></td></tr>
<% } %>
<tr><td><a href="staticpage.aspx?all=1">生成全部</a></td></tr>
</table>
</form>
</body>
</html>
