<%@ Page Language="C#" Inherits="System_addbaseinfo" ValidateRequest="false" %>
<script runat="server">
    System.Data.DataRow info = new Company.BLL.BaseInfo().GetBaseInfo().Rows[0];
    protected override void OnLoad(EventArgs e)
    {
        if (!IsPostBack) txtBaseName.Text = info["BaseName"].ToString();
        base.OnLoad(e);
    }
</script>
<html>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<table>
<tr><td>网站名称：</td><td><asp:TextBox ID="txtBaseName" runat="server" /></td></tr>
<tr><td>网站标志：</td><td><%= info["BaseLogo"].ToString() == "" ? "" : "<img src=\"../UploadImg/" + HttpUtility.HtmlAttributeEncode(info["BaseLogo"].ToString()) + "\" />" %> <asp:FileUpload ID="fuBaseLogo" runat="server" /></td></tr>
<tr><td>统计代码：</td><td><textarea name="txtStatisticsCode" rows="5" cols="60"><%= HttpUtility.HtmlEncode(info["StatisticsCode"].ToString()) %></textarea></td></tr>
</table>
<asp:Button ID="BtnSubmit" runat="server" Text="保存" OnClick="BtnSubmit_Click" />
</form>
</body>
</html>
