<%@ Page Language="C#" Inherits="System_addwartmark" %>
<script runat="server">
    System.Data.DataRow set = new Company.Templates.comm().GetWartMark().Rows[0];
    string Value(string column) { return HttpUtility.HtmlAttributeEncode(set[column].ToString()); }
    string Checked(string column, string value) { return ("," + set[column] + ",").Contains("," + value + ",") ? "checked" : ""; }
</script>
<html>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<table>
<tr><td>允许格式：</td><td><input type="text" name="txtImgFormat" value="<%= Value("ImgFormat") %>" /></td></tr>
<tr><td>大小限制：</td><td><input type="text" name="txtImgSiz" value="<%= Value("ImgSiz") %>" /></td></tr>
<tr><td>缩略图：</td><td><input type="checkbox" name="txtIsAbbreviative" value="1" <%= Checked("IsAbbreviative", "1") %> />生成
宽<input type="text" name="txtAbbreviativeWidth" value="<%= Value("AbbreviativeWidth") %>" /> 高<input type="text" name="txtAbbreviativeHeight" value="<%= Value("AbbreviativeHeight") %>" /></td></tr>
<tr><td>水印：</td><td><input type="checkbox" name="txtWatemarkIsAdd" value="1" <%= Checked("WatemarkIsAdd", "1") %> />图片水印 <input type="checkbox" name="txtWatemarkIsAdd" value="2" <%= Checked("WatemarkIsAdd", "2") %> />文字水印</td></tr>
<tr><td>水印类型：</td><td><input type="radio" name="txtWatemarkType" value="1" <%= Checked("WatemarkType", "1") %> />图片 <input type="radio" name="txtWatemarkType" value="2" <%= Checked("WatemarkType", "2") %> />文字</td></tr>
<tr><td>水印图片：</td><td><%= Value("WatemarkImg") %> <input type="file" name="WatemarkImgFile" /></td></tr>
<tr><td>水印文字：</td><td><input type="text" name="txtWatemarktext" value="<%= Value("Watemarktext") %>" /></td></tr>
<tr><td>图片透明度：</td><td><input type="text" name="txtWatemarkImgClarity" value="<%= Value("WatemarkImgClarity") %>" /></td></tr>
<tr><td>文字透明度：</td><td><input type="text" name="txtWatemarktextClarity" value="<%= Value("WatemarktextClarity") %>" /></td></tr>
<tr><td>水印位置：</td><td><asp:Literal ID="position" runat="server" /></td></tr>
</table>
<asp:Button ID="BtnSubmit" runat="server" Text="保存" OnClick="BtnSubmit_Click" />
</form>
</body>
</html>
