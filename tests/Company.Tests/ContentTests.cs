/*
 * Drives the admin content pages through a signed-in Browser on the shared Site. It checks both
 * the returned HTML and the static files the site writes under its root. Each test builds its own
 * columns first, then posts forms made by InfoForm and reads ids back from list pages with Ids.
 * Names and folders differ from test to test because every class in the collection uses one site
 * and one database.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Company.Tests;

[Collection("site")]
public class ContentTests(Site site)
{
    /// <summary>
    /// Bytes of the template logo, read once from the repository and reused by other test classes
    /// wherever an upload must be accepted as a picture.
    /// </summary>
    public static readonly byte[] Gif = File.ReadAllBytes(Path.Combine(Site.Repo, "web/templates/default/images/logo.gif"));

    /// <summary>
    /// Fills every field the addInfo form posts with neutral defaults; the title is also put into
    /// the editor body, so each item's text differs.
    /// </summary>
    public static Dictionary<string, string> InfoForm(string title, Dictionary<string, string> more = null)
    {
        var form = new Dictionary<string, string>
        {
            ["txtInfoTitle"] = title, ["FCKeditor1"] = "<p>正文" + title + "</p>", ["drpitemtwo"] = "0", ["drpitemthree"] = "0", ["txtSeoKeyword"] = "",
            ["txtSeoDescription"] = "", ["txtClickNum"] = "0", ["txtStaticPage"] = "", ["Link"] = "图一",
        };
        // Entries in more replace or extend the defaults, such as a custom field like txtPainter
        // or a different FCKeditor1 body; a null more keeps the defaults.
        foreach (var m in more ?? new()) form[m.Key] = m.Value;
        return form;
    }

    /// <summary>A top column of the type, a sub-column under it, and the ids of both.</summary>
    static (string top, string sub) Columns(Browser b, string name, string type, string folder)
    {
        b.Postback("System/additem.aspx?type=1", "BtnSubmit", ItemTests.ItemForm(name, type, folder));
        string top = ItemTests.IdOf(b, name);
        // Type 2 with the top id adds a child column in the same folder whose static page is named
        // sub, which is why content filed there is written as sub plus its id.
        b.Postback("System/additem.aspx?id=" + top + "&type=2", "BtnSubmit", ItemTests.ItemForm(name + "子类", type, folder, "sub"));
        return (top, ItemTests.IdOf(b, name + "子类"));
    }

    /// <summary>
    /// List rows carry a checkbox named id whose value is the record id; a page with no rows yields
    /// an empty array.
    /// </summary>
    public static string[] Ids(string list) => Regex.Matches(list, "name='id' type='checkbox' onClick='unselectall\\(\\)' id='id' value='(\\d+)'").Select(m => m.Groups[1].Value).ToArray();

    [Fact]
    public void AddContentWithCustomFieldAndPictureThenEditMoveAndDelete()
    {
        var b = site.Admin();
        var (top, sub) = Columns(b, "图片中心", "3", "pictures");
        // Adding the Painter field to type 3 is what makes the add form render the txtPainter
        // input that the next Get looks for.
        Assert.Contains("成功执行", b.Postback("System/addfield.aspx?type=3", "BtnSubmit", new() { ["txtFieldName"] = "Painter", ["txtFieldMarker"] = "作者", ["radFieldType"] = "1", ["txtFieldText"] = "", ["txtGradation"] = "1", ["rblPostion"] = "1", ["slIsNullColumn"] = "0" }));
        string url = "System/addInfo.aspx?type=3&itemid=" + top + "&itembigid=" + top;
        Assert.Contains("txtPainter", b.Get(url));
        string saved = b.Postback(url, "BtnSubmit", InfoForm("日出", new() { ["txtPainter"] = "王五" }), new() { ["file1"] = ("sun.gif", Gif) });
        Assert.Contains("成功执行", saved);
        string list = b.Get("System/modlist.aspx?type=3&itemid=" + top + "&itembigid=" + top);
        string id = Assert.Single(Ids(list));
        // The static page refers to the picture by its BreviaryImg path, and a file with that same
        // name must exist in both BreviaryImg and UploadImg.
        string picture = Regex.Match(File.ReadAllText(Path.Combine(site.Root, "pictures", "index" + id + ".html")), "BreviaryImg/(\\d+zenvavan\\.jpg)").Groups[1].Value;
        Assert.True(File.Exists(Path.Combine(site.Root, "BreviaryImg", picture)), "thumbnail");
        Assert.True(File.Exists(Path.Combine(site.Root, "UploadImg", picture)), "watermarked copy");
        Assert.Contains("王五", File.ReadAllText(Path.Combine(site.Root, "pictures", "index" + id + ".html")));

        string edit = "System/addInfo.aspx?id=" + id + "&type=3&itemid=" + top + "&itembigid=" + top;
        Assert.Contains("value=\"日出\"", b.Get(edit));
        // The empty file2 part imitates a file input left blank, which the edit must accept
        // alongside the new file1.
        Assert.Contains("成功执行", b.Postback(edit, "BtnSubmit", InfoForm("日落", new() { ["txtPainter"] = "赵六" }), new() { ["file1"] = ("sunset.gif", Gif), ["file2"] = ("", new byte[0]) }));
        string replaced = Regex.Match(File.ReadAllText(Path.Combine(site.Root, "pictures", "index" + id + ".html")), "BreviaryImg/(\\d+zenvavan\\.jpg)").Groups[1].Value;
        Assert.NotEqual(picture, replaced);
        Assert.True(File.Exists(Path.Combine(site.Root, "BreviaryImg", replaced)), "new picture kept");
        Assert.Contains("日落", b.Get("System/modlist.aspx?type=3&itemid=" + top + "&itembigid=" + top));
        Assert.Contains("value=\"赵六\"", b.Get(edit));

        // btntrancfor moves the checked id into the column chosen in drpitemtwo2, here the child
        // column, with no third-level column.
        b.Postback("System/modlist.aspx?type=3&itemid=" + top + "&itembigid=" + top, "btntrancfor", new() { ["id"] = id, ["drpitemtwo2"] = sub, ["drpitemthree2"] = "0" });
        Assert.Single(Ids(b.Get("System/modlist.aspx?type=3&itemid=" + top + "&itembigid=" + top + "&key=&bigid=" + sub)));

        // Button1 deletes the checked ids; the item's static page must be removed along with the
        // row.
        b.Postback("System/modlist.aspx?type=3&itemid=" + top + "&itembigid=" + top, "Button1", new() { ["id"] = id });
        Assert.Empty(Ids(b.Get("System/modlist.aspx?type=3&itemid=" + top + "&itembigid=" + top)));
        Assert.False(File.Exists(Path.Combine(site.Root, "pictures", "index" + id + ".html")), "static page removed");

        // Adding content straight into the child column by setting drpitemtwo, with the custom
        // field left empty.
        b.Postback(url, "BtnSubmit", InfoForm("晚霞", new() { ["drpitemtwo"] = sub, ["txtPainter"] = "" }));
        string subId = Assert.Single(Ids(b.Get("System/modlist.aspx?type=3&itemid=" + top + "&itembigid=" + top)));
        Assert.True(File.Exists(Path.Combine(site.Root, "pictures", "sub" + subId + ".html")), "page in its own column");
        b.Postback("System/modlist.aspx?type=3&itemid=" + top + "&itembigid=" + top, "Button1", new() { ["id"] = subId });
        // After this second delete, no generated HTML file anywhere under the root may still
        // contain a showClick call for that id with type 3.
        Assert.DoesNotContain(Directory.GetFiles(site.Root, "*.html", SearchOption.AllDirectories), f => File.ReadAllText(f).Contains("showClick(" + subId + ", 3,"));
    }

    [Fact]
    public void UploadRefusesWrongFormats()
    {
        var b = site.Admin();
        var (top, _) = Columns(b, "下载中心", "5", "downloads");
        string url = "System/addInfo.aspx?type=5&itemid=" + top + "&itembigid=" + top;
        // An .exe part must be refused with the format-limit message instead of being saved.
        Assert.Contains("上传文件格式超出限制范围", b.Postback(url, "BtnSubmit", InfoForm("文件"), new() { ["file1"] = ("run.exe", new byte[] { 1, 2 }) }));
    }

    [Fact]
    public void SearchAndPageContent()
    {
        var b = site.Admin();
        var (top, _) = Columns(b, "新闻动态", "2", "newsroom");
        string url = "System/addInfo.aspx?type=2&itemid=" + top + "&itembigid=" + top;
        // 21 items are one more than a list page holds; the first title contains angle brackets so
        // that encoding can be checked in the search result.
        for (int i = 0; i < 21; i++) b.Postback(url, "BtnSubmit", InfoForm(i == 0 ? "特别<报道>" : "新闻" + i));
        string list = "System/modlist.aspx?type=2&itemid=" + top + "&itembigid=" + top;
        // 20 rows on page 1 and the 21st alone on page 2 fix the page size at 20.
        Assert.Equal(20, Ids(b.Get(list)).Length);
        Assert.Single(Ids(b.Get(list + "&page=2")));
        string found = b.Postback(list, "btnkeyword", new() { ["txtKeyword"] = "特别", ["drpitemtwo"] = "0", ["drpitemthree"] = "0" });
        Assert.Single(Ids(found));
        Assert.Contains("特别&lt;报道&gt;", found);
    }

    [Fact]
    public void IntroductionColumnKeepsOneIntroduction()
    {
        var b = site.Admin();
        b.Postback("System/additem.aspx?type=1", "BtnSubmit", ItemTests.ItemForm("公司介绍", "1", "company"));
        string top = ItemTests.IdOf(b, "公司介绍");
        // A second post with the same title must replace the text of the single introduction, so
        // both the form and company/index.html show the newer body.
        string url = "System/addInfo.aspx?itemid=" + top + "&itemtype=1&type=1&itembigid=" + top;
        Assert.Contains("成功执行", b.Postback(url, "BtnSubmit", InfoForm("介绍系列")));
        Assert.Contains("成功执行", b.Postback(url, "BtnSubmit", InfoForm("介绍系列", new() { ["FCKeditor1"] = "<p>第二版介绍</p>" })));
        Assert.Contains("第二版介绍", b.Get(url));
        Assert.Contains("第二版介绍", File.ReadAllText(Path.Combine(site.Root, "company", "index.html")));
    }

    [Fact]
    public void FieldsListAddEditAndDuplicate()
    {
        var b = site.Admin();
        Assert.Contains("fieldcolumn.aspx?type=4", b.Get("System/fieldlist.aspx"));
        // radFieldType 6 takes its choices comma-separated from txtFieldText; each one becomes an
        // option on the type 4 add form, as the last assert checks.
        var form = new Dictionary<string, string> { ["txtFieldName"] = "Color", ["txtFieldMarker"] = "颜色", ["radFieldType"] = "6", ["txtFieldText"] = "红,蓝", ["txtGradation"] = "2", ["rblPostion"] = "1", ["slIsNullColumn"] = "0" };
        Assert.Contains("成功执行", b.Postback("System/addfield.aspx?type=4", "BtnSubmit", form));
        string columns = b.Get("System/fieldcolumn.aspx?type=4");
        Assert.Contains("Color", columns);
        Assert.Contains("AddTime", columns);
        // Posting the same field name again must be refused because the column already exists.
        Assert.Contains("数据库中已存在此字段", b.Postback("System/addfield.aspx?type=4", "BtnSubmit", form));
        string fieldId = Regex.Match(columns, "addfield.aspx\\?id=(\\d+)&type=4\" class=\"handle\">修改标识").Groups[1].Value;
        form["txtFieldMarker"] = "颜色选择";
        Assert.Contains("成功执行", b.Postback("System/addfield.aspx?id=" + fieldId + "&type=4", "BtnSubmit", form));
        Assert.Contains("颜色选择", b.Get("System/fieldcolumn.aspx?type=4"));
        Assert.Contains("<option value=\"蓝\">", b.Get("System/addInfo.aspx?type=4&itemid=1&itembigid=1"));
    }
}
