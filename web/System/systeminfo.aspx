<%@ Page Language="C#" Inherits="System_systeminfo" %>
<html>
<head>
<script type="text/javascript">
function showInfo() { document.getElementById("upgrade").style.display = ""; }
</script>
</head>
<body>
<form id="form1" runat="server">
<div id="upgrade" style="display:none"><%= upgradeInfo %></div>
<p><%= MangerInfo() %></p>
<table><%= ServerList() %></table>
<table><%= ClientList() %></table>
</form>
<%= footjs %>
</body>
</html>
