<%@ Page Language="C#" Inherits="System_mainfram" %>
<html>
<frameset cols="170,8,*" frameborder="0">
  <frame name="leftFrame" src="left.aspx" />
  <frame name="centerFrame" src="center.aspx" scrolling="no" />
  <frame name="mainFrame" src="systeminfo.aspx" />
</frameset>
</html>
