<%@ Page Language="C#" Inherits="System_addbaseinfo2" %>
<script runat="server">
    System.Data.DataRow info = new Company.BLL.BaseInfo().GetBaseInfo().Rows[0];
    string Value(string column) { return HttpUtility.HtmlAttributeEncode(info[column].ToString()); }
</script>
<html>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<table>
<tr><td>关键字：</td><td><input type="text" name="txtSeoKeyword" value="<%= Value("SeoKeyword") %>" /></td></tr>
<tr><td>描述：</td><td><input type="text" name="txtSeoDescription" value="<%= Value("SeoDescription") %>" /></td></tr>
<tr><td>作者：</td><td><input type="text" name="txtAuthor" value="<%= Value("Author") %>" /></td></tr>
<tr><td>版权：</td><td><input type="text" name="txtSeocopyright" value="<%= Value("Copyright") %>" /></td></tr>
<tr><td>网站标志：</td><td><asp:FileUpload ID="fuBaseLogo" runat="server" /></td></tr>
</table>
<asp:Button ID="BtnSubmit" runat="server" Text="保存" OnClick="BtnSubmit_Click" />
</form>
</body>
</html>
