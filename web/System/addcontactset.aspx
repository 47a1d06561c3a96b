<%@ Page Language="C#" Inherits="System_addcontactset" %>
<script runat="server">
    System.Xml.XmlNode set;
    string Value(string name) { return HttpUtility.HtmlAttributeEncode(set[name].InnerText); }
    string Checked(string name, string value) { return set[name].InnerText == value ? "checked" : ""; }
    protected override void OnLoad(EventArgs e)
    {
        var doc = new System.Xml.XmlDocument();
        doc.Load(Server.MapPath("../Xml/contactset.config"));
        set = doc.SelectSingleNode("/companycontactset/contactset[contactsetid='1']");
        base.OnLoad(e);
    }
</script>
<html>
<body>
<form id="form1" runat="server">
<table>
<tr><td>显示方式：</td><td><input type="radio" name="radcontactsettype" value="1" <%= Checked("contactsettype", "1") %> />浮动 <input type="radio" name="radcontactsettype" value="0" <%= Checked("contactsettype", "0") %> />不显示</td></tr>
<tr><td>右边距：</td><td><input type="text" name="txtrightdistance" value="<%= Value("rightdistance") %>" /></td></tr>
<tr><td>上边距：</td><td><input type="text" name="txttopdistance" value="<%= Value("topdistance") %>" /></td></tr>
<tr><td>QQ：</td><td><input type="radio" name="rdqq" value="1" <%= Checked("qq", "1") %> />显示 <input type="radio" name="rdqq" value="0" <%= Checked("qq", "0") %> />隐藏</td></tr>
<tr><td>旺旺：</td><td><input type="radio" name="rdalww" value="1" <%= Checked("alww", "1") %> />显示 <input type="radio" name="rdalww" value="0" <%= Checked("alww", "0") %> />隐藏</td></tr>
<tr><td>MSN：</td><td><input type="radio" name="rdmsn" value="1" <%= Checked("msn", "1") %> />显示 <input type="radio" name="rdmsn" value="0" <%= Checked("msn", "0") %> />隐藏</td></tr>
<tr><td>说明：</td><td><input type="text" name="txtcontactsetintro" value="<%= Value("contactsetintro") %>" /></td></tr>
</table>
<asp:Button ID="BtnSubmit" runat="server" Text="保存" OnClick="BtnSubmit_Click" />
</form>
</body>
</html>
