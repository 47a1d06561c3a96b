<%@ Page Language="C#" Inherits="System_messagelist" %>
<html>
<head><script type="text/javascript">function unselectall() { }</script></head>
<body>
<form id="form1" runat="server">
<table>
<%= reitemmod %>
</table>
<webdiyer:PageBar ID="pbComment" runat="server" />
<asp:Button ID="Button1" runat="server" Text="删除选中" OnClick="Button1_Click" />
</form>
</body>
</html>
