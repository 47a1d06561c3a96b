<%@ Page Language="C#" Inherits="test_Default2" %>
<html><body><form id="form1" runat="server">
<input type="text" name="SecretFlag" />
<asp:Button ID="Button1" runat="server" Text="提交" OnClick="Button1_Click" />
</form></body></html>
