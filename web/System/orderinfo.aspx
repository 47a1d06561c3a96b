<%@ Page Language="C#" Inherits="System_orderinfo" %>
<html>
<body>
<table>
<%= stroderinfo %>
</table>
</body>
</html>
