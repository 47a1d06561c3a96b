<%@ Page Language="C#" Inherits="System_userInfo" ValidateRequest="false" %>
<script runat="server">
    System.Data.DataRow user;
    string Value(string column) { return user == null ? "" : HttpUtility.HtmlAttributeEncode(user[column].ToString()); }
    protected override void OnLoad(EventArgs e)
    {
        var dt = new Company.BLL.InTable().GetMod(9, "UserInfoId=" + Company.COMM.yiRequest.GetInt("userid", 0), 0, 0);
        user = dt.Rows.Count > 0 ? dt.Rows[0] : null;
        base.OnLoad(e);
    }
</script>
<html>
<body>
<form id="form1" runat="server">
<table>
<tr><td>用户名：</td><td><input type="text" name="txtUserName" value="<%= Value("UserName") %>" /></td></tr>
<tr><td>密码：</td><td><input type="password" name="txtUserPassword" />（留空不修改）</td></tr>
<%= strinfo %>
</table>
<asp:Button ID="BtnSubmit" runat="server" Text="保存" OnClick="BtnSubmit_Click" />
</form>
</body>
</html>
