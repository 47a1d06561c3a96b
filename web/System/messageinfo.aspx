<%@ Page Language="C#" Inherits="System_messageinfo" ValidateRequest="false" %>
<script runat="server">
    System.Data.DataRow message;
    string Value(string column) { return message == null ? "" : HttpUtility.HtmlEncode(message[column].ToString()); }
    protected override void OnLoad(EventArgs e)
    {
        var dt = new Company.BLL.InTable().GetMod(6, "MessageId=" + Company.COMM.yiRequest.GetInt("id", 0), 0, 0);
        message = dt.Rows.Count > 0 ? dt.Rows[0] : null;
        base.OnLoad(e);
    }
</script>
<html>
<body>
<form id="form1" runat="server">
<table>
<tr><td>标题：</td><td><input type="text" name="txtInfoTitle" value="<%= Value("InfoTitle") %>" /></td></tr>
<tr><td>内容：</td><td><textarea name="txtInfo"><%= Value("Info") %></textarea></td></tr>
<%= strinfo %>
<tr><td>时间：</td><td><%= Value("AddTime") %></td></tr>
<tr><td>回复：</td><td><textarea name="txtReInfo"><%= Value("ReInfo") %></textarea></td></tr>
<tr><td>回复人：</td><td><input type="text" name="txtPeoper" value="<%= Value("Peoper") %>" /></td></tr>
<tr><td>生效：</td><td><input type="checkbox" name="txtType" value="1" <%= Value("Type") == "1" ? "checked" : "" %> /></td></tr>
</table>
<asp:Button ID="BtnSubmit" runat="server" Text="回复" OnClick="BtnSubmit_Click" />
</form>
</body>
</html>
