<%@ Page Language="C#" Inherits="System_addInfo" ValidateRequest="false" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
    // The record being edited (?id=), or the column's single introduction (?itemtype=1), shown in the form.
    DataRow record;
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        int type = Company.COMM.yiRequest.GetInt("type", 0);
        string remark = "";
        if (Company.COMM.yiRequest.GetInt("id", 0) != 0)
            remark = new string[] { "", "Introduce", "News", "Images", "Product", "DownLoad", "Message", "Job" }[type] + "Id=" + Company.COMM.yiRequest.GetInt("id", 0);
        else if (Company.COMM.yiRequest.GetString2("itemtype") == "1")
            remark = "ItemId=" + Company.COMM.yiRequest.GetInt("itemid", 0);
        DataTable dt = remark == "" ? null : new Company.BLL.InTable().GetMod(type, remark, 0, 0);
        record = dt != null && dt.Rows.Count > 0 ? dt.Rows[0] : null;
        if (!IsPostBack && record != null)
        {
            txtInfoTitle.Text = record["InfoTitle"].ToString();
            FCKeditor1.Value = record["Info"].ToString();
        }
    }
    protected string Stored(string column)
    {
        return record == null || !record.Table.Columns.Contains(column) ? "" : HttpUtility.HtmlAttributeEncode(record[column].ToString().Trim());
    }
    protected string Options(int parent, string selected)
    {
        string html = "<option value=\"0\"></option>";
        if (parent != 0) foreach (DataRow r in new Company.BLL.Item().GetItemByAttribute(parent).Rows)
            html += "<option value=\"" + r["ItemId"] + "\"" + (r["ItemId"].ToString() == selected ? " selected" : "") + ">" + HttpUtility.HtmlEncode(r["ItemName"].ToString()) + "</option>";
        return html;
    }
</script>
<html>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<table>
<tr style="<%= divInfoTitle %>"><td>标题：</td><td><asp:TextBox ID="txtInfoTitle" runat="server" /></td></tr>
<tr style="<%= divInfoTitle2 %>"><td>分类：</td><td><select name="drpitemtwo"><%= Options(Company.COMM.yiRequest.GetInt("itembigid", 0), Stored("BigTypeId")) %></select>
<select name="drpitemthree"><%= Options(Company.COMM.yiRequest.GetInt("bigid", 0), Stored("SmallTypeId")) %></select></td></tr>
<tr><td>内容：</td><td><FCKeditorV2:FCKeditor ID="FCKeditor1" runat="server" /></td></tr>
<%= strinfo %>
<% if (Company.COMM.handlexml.ReadXMLPara("PageStation.Config", "page", "unlockbuy") == "1" && Company.COMM.yiRequest.GetInt("type", 0) == 4) { %>
<tr><td>价格：</td><td><input type="text" name="txtProductMoney" value="<%= Stored("ProductMoney") %>" /></td></tr>
<% } %>
<tr><td>SEO关键字：</td><td><input type="text" name="txtSeoKeyword" value="<%= Stored("SeoKeyword") %>" /></td></tr>
<tr><td>SEO描述：</td><td><input type="text" name="txtSeoDescription" value="<%= Stored("SeoDescription") %>" /></td></tr>
<tr><td>点击数：</td><td><input type="text" name="txtClickNum" value="<%= record == null ? "0" : Stored("ClickNum") %>" /></td></tr>
<tr><td>静态页名称：</td><td><input type="text" name="txtStaticPage" value="<%= Stored("StaticPage") %>" /></td></tr>
<tr><td>推荐：</td><td><input type="checkbox" name="txtrecomm" value="1" <%= Stored("Recomm") == "1" ? "checked" : "" %> /></td></tr>
</table>
<div id="divUploadInfo" runat="server">
上传：<input type="file" name="file1" /> 名称：<input type="text" name="Link" value="<%= Stored("UploadInfoName") %>" />
</div>
<asp:Button ID="BtnSubmit" runat="server" Text="提交" OnClick="BtnSubmit_Click" />
</form>
</body>
</html>
