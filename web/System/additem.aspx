<%@ Page Language="C#" Inherits="System_additem" %>
<html>
<head>
<script type="text/javascript">
function check() { if (document.getElementById("txtItemName").value == "") { alert("栏目名称不能为空!"); return false; } return true; }
</script>
</head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>级别：</td><td><asp:DropDownList ID="dodtype" runat="server"><asp:ListItem Value="1">一级栏目</asp:ListItem><asp:ListItem Value="2">二级栏目</asp:ListItem><asp:ListItem Value="3">三级栏目</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>上级栏目：</td><td><asp:TextBox ID="txtPreItemName" runat="server" /></td></tr>
<tr><td>栏目名称：</td><td><asp:TextBox ID="txtItemName" runat="server" /></td></tr>
<tr><td>排序：</td><td><asp:TextBox ID="txtOrder" runat="server" Text="0" /></td></tr>
<tr><td>显示位置：</td><td><asp:RadioButtonList ID="rblDisplay" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">顶部导航栏</asp:ListItem><asp:ListItem Value="2">底部链接</asp:ListItem><asp:ListItem Value="3">显示顶部导航栏和底部链接</asp:ListItem><asp:ListItem Value="4">不显示</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>新窗口打开：</td><td><asp:CheckBox ID="cbOpenModel" runat="server" /></td></tr>
<tr><td>栏目属性：</td><td><asp:RadioButtonList ID="rblItemAttribute" runat="server" AutoPostBack="true" OnSelectedIndexChanged="rblItemAttribute_SelectedIndexChanged" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">本站栏目</asp:ListItem><asp:ListItem Value="2">外部链接</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>内容类型：</td><td><select name="dodItemType">
<option value="1" <%= ItemTypePage == "1" ? "selected" : "" %>>介绍系列</option>
<option value="2" <%= ItemTypePage == "2" ? "selected" : "" %>>新闻系列</option>
<option value="3" <%= ItemTypePage == "3" ? "selected" : "" %>>图片系列</option>
<option value="4" <%= ItemTypePage == "4" ? "selected" : "" %>>产品系列</option>
<option value="5" <%= ItemTypePage == "5" ? "selected" : "" %>>下载系列</option>
<option value="6" <%= ItemTypePage == "6" ? "selected" : "" %>>留言系列</option>
<option value="7" <%= ItemTypePage == "7" ? "selected" : "" %>>招聘系列</option>
<option value="9" <%= ItemTypePage == "9" ? "selected" : "" %>>会员系列</option>
</select>
<input type="radio" name="radUser" value="0" <%= ItemSmallTypePage != "1" ? "checked" : "" %> />列表 <input type="radio" name="radUser" value="1" <%= ItemSmallTypePage == "1" ? "checked" : "" %> />单页</td></tr>
<tbody id="linkhidden" runat="server" visible="false"><tr><td>链接地址：</td><td><asp:TextBox ID="txtItemUrl" runat="server" /></td></tr></tbody>
<tbody id="nolinkhidden" runat="server">
<tr><td>静态页文件夹：</td><td><asp:TextBox ID="txtItemFolder" runat="server" /></td></tr>
</tbody>
<tbody id="nolinkhidden2" runat="server">
<tr><td>静态页名称：</td><td><asp:TextBox ID="txtStaticPage" runat="server" /></td></tr>
</tbody>
<tr><td>SEO关键字：</td><td><asp:TextBox ID="txtSeoKeyword" runat="server" /></td></tr>
<tr><td>SEO描述：</td><td><asp:TextBox ID="txtSeoDescription" runat="server" TextMode="MultiLine" /></td></tr>
</table>
<asp:Button ID="BtnSubmit" runat="server" Text="提交" OnClick="BtnSubmit_Click" />
</form>
</body>
</html>
