<%@ Page Language="C#" Inherits="System_addPageInfo" ValidateRequest="false" %>
<script runat="server">
    System.Data.DataRow info = new Company.BLL.PageInfo().GetPageInfo().Rows[0];
    string Value(string column) { return HttpUtility.HtmlAttributeEncode(info[column].ToString()); }
    protected override void OnLoad(EventArgs e)
    {
        if (!IsPostBack)
        {
            txtCompanyNews.Value = info["CompanyNews"].ToString();
            txtCompSynopsis.Value = info["CompSynopsis"].ToString();
        }
        base.OnLoad(e);
    }
</script>
<html>
<body>
<form id="form1" runat="server">
<table>
<tr><td>公司名称：</td><td><input type="text" name="txtCompanyName" value="<%= Value("CompanyName") %>" /></td></tr>
<tr><td>地址：</td><td><input type="text" name="txtCompanyAddress" value="<%= Value("CompanyAddress") %>" /></td></tr>
<tr><td>手机：</td><td><input type="text" name="txtCompanyPhone" value="<%= Value("CompanyPhone") %>" /></td></tr>
<tr><td>电话：</td><td><input type="text" name="txtCompanyTel" value="<%= Value("CompanyTel") %>" /></td></tr>
<tr><td>传真：</td><td><input type="text" name="txtCompanyFax" value="<%= Value("CompanyFax") %>" /></td></tr>
<tr><td>QQ：</td><td><input type="text" name="txtCompanyqq" value="<%= Value("Companyqq") %>" /></td></tr>
<tr><td>邮编：</td><td><input type="text" name="txtCompanyPost" value="<%= Value("CompanyPost") %>" /></td></tr>
<tr><td>Email：</td><td><input type="text" name="txtCompanyEmail" value="<%= Value("CompanyEmail") %>" /></td></tr>
<tr><td>网址：</td><td><input type="text" name="txtCompanyHttp" value="<%= Value("CompanyHttp") %>" /></td></tr>
<tr><td>公司新闻：</td><td><FCKeditorV2:FCKeditor ID="txtCompanyNews" runat="server" /></td></tr>
<tr><td>公司简介：</td><td><FCKeditorV2:FCKeditor ID="txtCompSynopsis" runat="server" /></td></tr>
<tr><td>案例：</td><td><textarea name="txtCompanyCase"><%= HttpUtility.HtmlEncode(info["CompanyCase"].ToString()) %></textarea></td></tr>
<tr><td>版权：</td><td><textarea name="txtCopyright"><%= HttpUtility.HtmlEncode(info["Copyright"].ToString()) %></textarea></td></tr>
</table>
<asp:Button ID="BtnSubmit" runat="server" Text="保存" OnClick="BtnSubmit_Click" />
</form>
</body>
</html>
