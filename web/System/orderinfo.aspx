<%@ Page Language="C#" Inherits="System_orderinfo" %>
<html>
<body>
<table>
<%= strorderinfo %>
</table>
</body>
</html>
