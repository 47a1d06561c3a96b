<%@ Page Language="C#" Inherits="System_addpagestatic" %>
<script runat="server">
    string Para(string key) { return HttpUtility.HtmlAttributeEncode(Company.COMM.handlexml.ReadXMLPara("PageStation.Config", "page", key)); }
</script>
<html>
<body>
<form id="form1" runat="server">
<table>
<tr><td>模板风格：</td><td><input type="text" name="cyclostyle" value="<%= Para("cyclostyle") %>" /></td></tr>
<tr><td>颜色：</td><td><input type="text" name="colour" value="<%= Para("colour") %>" /></td></tr>
<tr><td>产品列表数：</td><td><input type="text" name="productlist" value="<%= Para("productlist") %>" /></td></tr>
<tr><td>新闻列表数：</td><td><input type="text" name="newslist" value="<%= Para("newslist") %>" /></td></tr>
<tr><td>下载列表数：</td><td><input type="text" name="downlist" value="<%= Para("downlist") %>" /></td></tr>
<tr><td>图片列表数：</td><td><input type="text" name="imageslist" value="<%= Para("imageslist") %>" /></td></tr>
<tr><td>搜索列表数：</td><td><input type="text" name="searchlist" value="<%= Para("searchlist") %>" /></td></tr>
<tr><td>列表页格式：</td><td><input type="text" name="listformat" value="<%= Para("listformat") %>" /></td></tr>
<tr><td>内容页格式：</td><td><input type="text" name="infoformat" value="<%= Para("infoformat") %>" /></td></tr>
<tr><td>单页格式：</td><td><input type="text" name="pageformat" value="<%= Para("pageformat") %>" /></td></tr>
<tr><td>产品图宽：</td><td><input type="text" name="productwidth" value="<%= Para("productwidth") %>" /></td></tr>
<tr><td>产品图高：</td><td><input type="text" name="productheight" value="<%= Para("productheight") %>" /></td></tr>
<tr><td>图片宽：</td><td><input type="text" name="imagewidth" value="<%= Para("imagewidth") %>" /></td></tr>
<tr><td>图片高：</td><td><input type="text" name="imageheight" value="<%= Para("imageheight") %>" /></td></tr>
<tr><td>开启购买：</td><td><input type="text" name="unlockbuy" value="<%= Para("unlockbuy") %>" /></td></tr>
<tr><td>Banner宽：</td><td><input type="text" name="flashwidth" value="<%= Para("flashwidth") %>" /></td></tr>
<tr><td>Banner高：</td><td><input type="text" name="flashheight" value="<%= Para("flashheight") %>" /></td></tr>
<tr><td>首页新闻数：</td><td><input type="text" name="pagenewslist" value="<%= Para("pagenewslist") %>" /></td></tr>
</table>
<asp:Button ID="BtnSubmit" runat="server" Text="保存" OnClick="BtnSubmit_Click" />
</form>
</body>
</html>
