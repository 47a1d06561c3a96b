<%@ Page Language="C#" Inherits="System_mg_templatesimg" %>
<html>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<%= templateimg %>
<asp:FileUpload ID="fluimg" runat="server" />
<asp:Button ID="btedit" runat="server" Text="替换" OnClick="btedit_Click" />
<asp:Button ID="btbackup" runat="server" Text="恢复默认" OnClick="btbackup_Click" />
</form>
</body>
</html>
