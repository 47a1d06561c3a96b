<%@ Page Language="C#" Inherits="System_modlist" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
    protected string Options(int parent)
    {
        string html = "<option value=\"0\"></option>";
        if (parent != 0) foreach (DataRow r in new Company.BLL.Item().GetItemByAttribute(parent).Rows)
            html += "<option value=\"" + r["ItemId"] + "\">" + HttpUtility.HtmlEncode(r["ItemName"].ToString()) + "</option>";
        return html;
    }
</script>
<html>
<head>
<script type="text/javascript">
function unselectall() { }
</script>
</head>
<body>
<form id="form1" runat="server">
<asp:TextBox ID="txtKeyword" runat="server" />
<select name="drpitemtwo"><%= Options(Company.COMM.yiRequest.GetInt("itembigid", 0)) %></select>
<select name="drpitemthree"><%= Options(Company.COMM.yiRequest.GetInt("bigid", 0)) %></select>
<asp:Button ID="btnkeyword" runat="server" Text="搜索" OnClick="btnkeyword_Click" />
<table>
<tr><th></th><th>ID</th><th>标题</th><th>时间</th><th>添加人</th><th>操作</th></tr>
<%= reitemmod %>
</table>
<webdiyer:PageBar ID="pbComment" runat="server" />
<asp:Button ID="Button1" runat="server" Text="删除选中" OnClick="Button1_Click" />
转移到：<select name="drpitemtwo2"><%= Options(Company.COMM.yiRequest.GetInt("itembigid", 0)) %></select>
<select name="drpitemthree2"><%= Options(Company.COMM.yiRequest.GetInt("bigid", 0)) %></select>
<asp:Button ID="btntrancfor" runat="server" Text="转移选中" OnClick="btntrancfor_Click" />
</form>
</body>
</html>
