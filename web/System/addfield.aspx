<%@ Page Language="C#" Inherits="System_addfield" %>
<html>
<head>
<script type="text/javascript">
function check() { return true; }
</script>
</head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>字段名：</td><td><asp:TextBox ID="txtFieldName" runat="server" /></td></tr>
<tr><td>标识：</td><td><asp:TextBox ID="txtFieldMarker" runat="server" /></td></tr>
<tr><td>类型：</td><td>
<input type="radio" name="radFieldType" value="1" <%= strFieldType == null || strFieldType == "1" ? "checked" : "" %> />单行文本
<input type="radio" name="radFieldType" value="2" <%= strFieldType == "2" ? "checked" : "" %> />多行文本
<input type="radio" name="radFieldType" value="3" <%= strFieldType == "3" ? "checked" : "" %> />日期
<input type="radio" name="radFieldType" value="4" <%= strFieldType == "4" ? "checked" : "" %> />数字
<input type="radio" name="radFieldType" value="5" <%= strFieldType == "5" ? "checked" : "" %> />链接
<input type="radio" name="radFieldType" value="6" <%= strFieldType == "6" ? "checked" : "" %> />下拉菜单
<input type="radio" name="radFieldType" value="7" <%= strFieldType == "7" ? "checked" : "" %> />列表菜单</td></tr>
<tr><td>菜单选项：</td><td><asp:TextBox ID="txtFieldText" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>排序：</td><td><asp:TextBox ID="txtGradation" runat="server" Text="0" /></td></tr>
<tr><td>位置：</td><td><asp:RadioButtonList ID="rblPostion" runat="server" RepeatDirection="Horizontal" /></td></tr>
<tr><td>必填：</td><td><asp:DropDownList ID="slIsNullColumn" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></td></tr>
</table>
<asp:Button ID="BtnSubmit" runat="server" Text="提交" OnClick="BtnSubmit_Click" />
</form>
</body>
</html>
