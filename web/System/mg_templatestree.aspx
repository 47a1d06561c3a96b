<%@ Page Language="C#" Inherits="System_mg_templatestree" %>
<html>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<h3>html</h3><table><%= templatefile %></table>
<h3>css</h3><table><%= templatecss %></table>
<h3>js</h3><table><%= templatejs %></table>
<h3>images</h3><table><%= templateimg %></table>
<asp:FileUpload ID="fluimg" runat="server" />
<asp:Button ID="Button1" runat="server" Text="上传图片" OnClick="Button1_Click" />
</form>
</body>
</html>
