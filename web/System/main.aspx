<%@ Page Language="C#" Inherits="System_main" %>
<html>
<head><title>后台管理</title></head>
<frameset rows="60,*" frameborder="0">
  <frame name="topFrame" src="top.aspx" scrolling="no" />
  <frame name="bodyFrame" src="mainfram.aspx" />
</frameset>
</html>
