<%@ Page Language="C#" Inherits="System_adminlist" %>
<html>
<head>
<script type="text/javascript">
function unselectall() { document.getElementById("chkall").checked = false; }
function checkall(box) { var ids = document.getElementsByName("id"); for (var i = 0; i < ids.length; i++) ids[i].checked = box.checked; }
</script>
</head>
<body>
<form id="form1" runat="server">
<table>
<tr><th><input type="checkbox" id="chkall" onclick="checkall(this)" /></th><th>ID</th><th>用户名</th><th>登录次数</th><th>最后登录</th><th>IP</th><th>操作</th></tr>
<%= reitemmod %>
</table>
<webdiyer:PageBar ID="pbComment" runat="server" />
<asp:Button ID="Button1" runat="server" Text="删除选中" OnClick="Button1_Click" />
<asp:Button ID="BtnSubmit" runat="server" Text="添加管理员" OnClick="BtnSubmit_Click" />
</form>
</body>
</html>
