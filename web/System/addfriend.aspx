<%@ Page Language="C#" Inherits="System_addfriend" %>
<html>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<table>
<tr><td>类型：</td><td><asp:RadioButtonList ID="rblLinkType" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">文字链接</asp:ListItem><asp:ListItem Value="2">图片链接</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>名称：</td><td><asp:TextBox ID="txtLinkName" runat="server" /></td></tr>
<tr><td>地址：</td><td><asp:TextBox ID="txtLinkAddress" runat="server" /></td></tr>
<tr><td>标志：</td><td><input type="file" name="LinkInfo" /></td></tr>
<tr><td>说明：</td><td><asp:TextBox ID="txtExplain" runat="server" /></td></tr>
<tr><td>排序：</td><td><asp:TextBox ID="txtGadation" runat="server" Text="0" /></td></tr>
</table>
<asp:Button ID="BtnSubmit" runat="server" Text="保存" OnClick="BtnSubmit_Click" />
</form>
</body>
</html>
