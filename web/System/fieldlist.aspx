<%@ Page Language="C#" Inherits="System_fieldlist" %>
<html>
<body>
<table>
<tr><td><a href="fieldcolumn.aspx?type=1">介绍系列</a></td></tr>
<tr><td><a href="fieldcolumn.aspx?type=2">新闻系列</a></td></tr>
<tr><td><a href="fieldcolumn.aspx?type=3">图片系列</a></td></tr>
<tr><td><a href="fieldcolumn.aspx?type=4">产品系列</a></td></tr>
<tr><td><a href="fieldcolumn.aspx?type=5">下载系列</a></td></tr>
<tr><td><a href="fieldcolumn.aspx?type=6">留言系列</a></td></tr>
<tr><td><a href="fieldcolumn.aspx?type=7">招聘系列</a></td></tr>
<tr><td><a href="fieldcolumn.aspx?type=8">简历</a></td></tr>
<tr><td><a href="fieldcolumn.aspx?type=9">会员</a></td></tr>
<tr><td><a href="fieldcolumn.aspx?type=10">订单</a></td></tr>
</table>
</body>
</html>
