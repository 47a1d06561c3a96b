<%@ Page Language="C#" Inherits="System_addflash" %>
<html>
<head>
<script type="text/javascript">
function addFile() {
    var div = document.createElement("div");
    div.innerHTML = '图片地址：<input name="File" type="file" />&nbsp;&nbsp;链接地址：<input name="Link" type="text" size="20" />';
    document.getElementById("files").appendChild(div);
}
</script>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<div id="navtype" runat="server">类型：
<input type="radio" name="nav" value="0" <%= strFlashType == null || strFlashType == "0" || strFlashType == "" ? "checked" : "" %> />默认
<input type="radio" name="nav" value="1" <%= strFlashType == "1" ? "checked" : "" %> />图片轮换
<input type="radio" name="nav" value="2" <%= strFlashType == "2" ? "checked" : "" %> />Flash动画
<input type="radio" name="nav" value="3" <%= strFlashType == "3" ? "checked" : "" %> />单张图片
</div>
<div id="files"><%= strDefaultFlash %></div>
<asp:Button ID="BtnSubmit" runat="server" Text="保存" OnClick="BtnSubmit_Click" />
</form>
</body>
</html>
