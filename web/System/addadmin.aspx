<%@ Page Language="C#" Inherits="System_addadmin" %>
<html>
<body>
<form id="form1" runat="server">
<table>
<tr><td>用户名：</td><td><asp:TextBox ID="txtAdminName" runat="server" /></td></tr>
<tr><td>密码：</td><td><asp:TextBox ID="txtAdminPassword2" runat="server" TextMode="Password" /></td></tr>
<tr><td>真实姓名：</td><td><asp:TextBox ID="txtAdminTrueName" runat="server" /></td></tr>
<tr><td>性别：</td><td><input type="radio" name="rdAdminSex" value="男" checked="checked" />男 <input type="radio" name="rdAdminSex" value="女" />女</td></tr>
<tr><td>手机：</td><td><asp:TextBox ID="txtAdminPhone" runat="server" /></td></tr>
<tr><td>电话：</td><td><asp:TextBox ID="txtAdminTel" runat="server" /></td></tr>
<tr><td>Email：</td><td><asp:TextBox ID="txtAdminEmail" runat="server" /></td></tr>
<tr><td>QQ：</td><td><asp:TextBox ID="txtAdminQq" runat="server" /></td></tr>
<tr><td>MSN：</td><td><asp:TextBox ID="txtAdminMsn" runat="server" /></td></tr>
<tr><td>淘宝旺旺：</td><td><asp:TextBox ID="txtAdminTaobao" runat="server" /></td></tr>
<tr><td>简介：</td><td><asp:TextBox ID="txtAdminIntro" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>内容栏目：</td><td><input type="checkbox" name="ckAdminIntropower" value="1" />不能管理内容栏目</td></tr>
<tr><td>操作权限：</td><td><input type="checkbox" name="ckAdminHandpower2" value="1" />全部
 <input type="checkbox" name="ckAdminHandpower3" value="0" />只读
 <input type="checkbox" name="ckAdminHandpower" value="add" />添加
 <input type="checkbox" name="ckAdminHandpower" value="editor" />修改
 <input type="checkbox" name="ckAdminHandpower" value="del" />删除</td></tr>
<tr><td>栏目权限：</td><td><input type="checkbox" name="ckAdminColumnpower2" value="1" />全部
 <input type="checkbox" name="ckAdminColumnpower" value="201" />介绍
 <input type="checkbox" name="ckAdminColumnpower" value="202" />新闻
 <input type="checkbox" name="ckAdminColumnpower" value="203" />图片
 <input type="checkbox" name="ckAdminColumnpower" value="204" />产品
 <input type="checkbox" name="ckAdminColumnpower" value="205" />下载</td></tr>
</table>
<asp:Button ID="BtnSubmit" runat="server" Text="提交" OnClick="BtnSubmit_Click" />
</form>
</body>
</html>
