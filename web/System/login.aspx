<%@ Page Language="C#" Inherits="System_login" %>
<html>
<head><title>login</title>
<script type="text/javascript">
function login() {
    var xhr = new XMLHttpRequest();
    xhr.open("GET", "checklogin.aspx?adminname=" + escape(document.getElementById("adminname").value) + "&password=" + escape(document.getElementById("password").value) + "&t=" + new Date().getTime(), false);
    xhr.send(null);
    if (xhr.responseText == "-1") { document.getElementById("msg").innerHTML = "用户名或密码错误!"; return false; }
    location.href = "main.aspx";
    return false;
}
</script>
</head>
<body>
<form onsubmit="return login();">
用户名：<input type="text" id="adminname" name="adminname" /><br />
密码：<input type="password" id="password" name="password" /><br />
<input type="submit" value="登录" /> <span id="msg"></span>
</form>
</body>
</html>
