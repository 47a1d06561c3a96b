<%@ Page Language="C#" Inherits="System_addcontact" %>
<script runat="server">
    // The contact being edited (?id=), read from Xml/contact.config.
    System.Xml.XmlNode contact;
    string Value(string name) { return contact == null ? "" : HttpUtility.HtmlAttributeEncode(contact[name].InnerText); }
    protected override void OnLoad(EventArgs e)
    {
        var doc = new System.Xml.XmlDocument();
        doc.Load(Server.MapPath("../Xml/contact.config"));
        contact = doc.SelectSingleNode("/companycontact/contact[contact_id='" + Company.COMM.yiRequest.GetInt("id", 0) + "']");
        base.OnLoad(e);
    }
</script>
<html>
<body>
<form id="form1" runat="server">
<table>
<tr><td>名称：</td><td><input type="text" name="txtcontacttitle" value="<%= Value("contact_title") %>" /></td></tr>
<tr><td>排序：</td><td><input type="text" name="txtcontactorder" value="<%= Value("contact_order") %>" /></td></tr>
<tr><td>QQ：</td><td><input type="text" name="txtcontactqq" value="<%= Value("contact_qq") %>" /></td></tr>
<tr><td>旺旺：</td><td><input type="text" name="txtcontactalww" value="<%= Value("contact_alww") %>" /></td></tr>
<tr><td>MSN：</td><td><input type="text" name="txtcontactmsn" value="<%= Value("contact_msn") %>" /></td></tr>
</table>
<asp:Button ID="BtnSubmit" runat="server" Text="保存" OnClick="BtnSubmit_Click" />
</form>
</body>
</html>
