/*
 * Tests the column tree on additem.aspx and itemlist.aspx. It also holds ItemForm and IdOf, which
 * other test classes use to create columns and look up their ids.
 */
using Xunit;

namespace Company.Tests;

[Collection("site")]
public class ItemTests(Site site)
{
    public static Dictionary<string, string> ItemForm(string name, string type, string folder, string page = "index") => new()
    {
        ["txtItemName"] = name, ["txtOrder"] = "1", ["rblDisplay"] = "1", ["rblItemAttribute"] = "1", ["dodItemType"] = type, ["radUser"] = "0",
        ["txtItemFolder"] = folder, ["txtStaticPage"] = page, ["txtSeoKeyword"] = "", ["txtSeoDescription"] = "",
    };

    /// <summary>
    /// Finds the name as the whole text of an element in the tree, then takes the first edit link
    /// after it, which belongs to that row; a missing name fails the test instead of returning an
    /// empty id.
    /// </summary>
    public static string IdOf(Browser b, string name)
    {
        string list = b.Get("System/itemlist.aspx");
        int at = list.IndexOf(">" + name + "<");
        Assert.True(at >= 0, name + " is not listed");
        return System.Text.RegularExpressions.Regex.Match(list.Substring(at), "additem.aspx\\?id=(\\d+)&type=\\d&update=1").Groups[1].Value;
    }

    [Fact]
    public void ColumnTreeAddEditAndRefusals()
    {
        var b = site.Admin();
        Assert.Contains("成功执行", b.Postback("System/additem.aspx?type=1", "BtnSubmit", ItemForm("关于我们", "1", "about")));
        string top = IdOf(b, "关于我们");
        Assert.Contains("成功执行", b.Postback("System/additem.aspx?id=" + top + "&type=2", "BtnSubmit", ItemForm("公司简介", "1", "about", "intro")));
        string sub = IdOf(b, "公司简介");
        // update=1 with preid edits the child column in place, renaming it while it stays under
        // the top column.
        Assert.Contains("成功执行", b.Postback("System/additem.aspx?id=" + sub + "&type=2&update=1&preid=" + top, "BtnSubmit", ItemForm("公司概况", "1", "about", "intro")));
        string tree = b.Get("System/itemlist.aspx");
        Assert.Contains("公司概况", tree);
        Assert.Contains("additem.aspx?id=" + sub + "&type=2&update=1&preid=" + top, tree);
        // Both refusals reuse the about folder with a page name already taken there, first index
        // and then intro.
        Assert.Contains("静态页面名称在相同静态页面文件夹下已存在", b.Postback("System/additem.aspx?type=1", "BtnSubmit", ItemForm("重复", "2", "about")));
        Assert.Contains("静态页面名称在相同静态页面文件夹下已存在", b.Postback("System/additem.aspx?type=1", "BtnSubmit", ItemForm("重复二", "2", "about", "intro")));
        // System as a page name is refused with its own message, even in an unused folder.
        Assert.Contains("静态页面名称在已存在", b.Postback("System/additem.aspx?type=1", "BtnSubmit", ItemForm("保留", "2", "other", "System")));
        Assert.Contains("静态页面文件夹不能为空", b.Postback("System/additem.aspx?type=1", "BtnSubmit", ItemForm("空", "2", "")));
    }
}
