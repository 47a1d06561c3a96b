<%@ Page Language="C#" Inherits="System_adduserinfo" %>
<html>
<body>
<form id="form1" runat="server">
<table>
<tr><td>用户名：</td><td><input type="text" name="txtUserName" /></td></tr>
<tr><td>密码：</td><td><input type="password" name="txtUserPassword" /></td></tr>
<%= strinfo %>
</table>
<asp:Button ID="BtnSubmit" runat="server" Text="添加" OnClick="BtnSubmit_Click" />
</form>
</body>
</html>
