<%@ Page Language="C#" Inherits="System_mg_templatesedit" ValidateRequest="false" %>
<html>
<body>
<form id="form1" runat="server">
<p><%= HttpUtility.HtmlEncode(filename) %></p>
<asp:TextBox ID="templatenew" runat="server" TextMode="MultiLine" Rows="30" Columns="100" />
<asp:Button ID="btedit" runat="server" Text="保存" OnClick="btedit_Click" />
<asp:Button ID="btbackup" runat="server" Text="恢复默认" OnClick="btbackup_Click" />
</form>
</body>
</html>
