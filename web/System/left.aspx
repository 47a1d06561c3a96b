<%@ Page Language="C#" Inherits="System_left" %>
<html>
<head>
<script type="text/javascript">
function go(url) { window.open(url, "mainFrame"); }
function tourl(type, itemid) { go("addInfo.aspx?type=" + type + "&itemid=" + itemid + "&itembigid=" + itemid); }
function tourl2(itemid, itemtype, type) { go("addInfo.aspx?itemid=" + itemid + "&itemtype=" + itemtype + "&type=" + type + "&itembigid=" + itemid); }
function Managertourl(type, itemid) { go("modlist.aspx?type=" + type + "&itemid=" + itemid + "&itembigid=" + itemid); }
function chengstate(id) { var row = document.getElementById("item" + id); row.style.display = row.style.display == "none" ? "" : "none"; }
</script>
</head>
<body>
<%= stritem %>
<table cellspacing="0" cellpadding="0" border="0" width="155">
<tr><td class="file"><a href="systeminfo.aspx" target="mainFrame">系统信息</a></td></tr>
<tr><td class="file"><a href="addbaseinfo.aspx" target="mainFrame">网站信息</a></td></tr>
<tr><td class="file"><a href="addbaseinfo2.aspx" target="mainFrame">SEO设置</a></td></tr>
<tr><td class="file"><a href="addPageInfo.aspx" target="mainFrame">公司信息</a></td></tr>
<tr><td class="file"><a href="addpagestatic.aspx" target="mainFrame">静态页设置</a></td></tr>
<tr><td class="file"><a href="addwartmark.aspx" target="mainFrame">上传与水印</a></td></tr>
<tr><td class="file"><a href="contactlist.aspx" target="mainFrame">在线客服</a></td></tr>
<tr><td class="file"><a href="addcontactset.aspx" target="mainFrame">客服设置</a></td></tr>
<tr><td class="file"><a href="itemlist.aspx" target="mainFrame">栏目管理</a></td></tr>
<tr><td class="file"><a href="fieldlist.aspx" target="mainFrame">字段管理</a></td></tr>
<tr><td class="file"><a href="flashlist.aspx" target="mainFrame">栏目图片</a></td></tr>
<tr><td class="file"><a href="friendlinklist.aspx" target="mainFrame">友情链接</a></td></tr>
<tr><td class="file"><a href="userinfolist.aspx" target="mainFrame">会员管理</a></td></tr>
<tr><td class="file"><a href="messagelist.aspx" target="mainFrame">留言管理</a></td></tr>
<tr><td class="file"><a href="orderlist.aspx" target="mainFrame">订单管理</a></td></tr>
<tr><td class="file"><a href="resumelist.aspx" target="mainFrame">简历管理</a></td></tr>
<tr><td class="file"><a href="staticpage.aspx" target="mainFrame">生成静态页</a></td></tr>
<tr><td class="file"><a href="mg_templates.aspx" target="mainFrame">模板管理</a></td></tr>
<tr><td class="file"><a href="adminlist.aspx" target="mainFrame">管理员</a></td></tr>
<tr><td class="file"><a href="logoout.aspx" target="mainFrame">退出</a></td></tr>
</table>
</body>
</html>
