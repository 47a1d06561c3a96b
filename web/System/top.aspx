<%@ Page Language="C#" Inherits="System_top" %>
<html>
<body>
<b>后台管理</b> <a href="../index.html" target="_blank">网站首页</a> <a href="logoout.aspx">退出</a>
</body>
</html>
