/*
 * Drives the admin pages through a shared site fixture and checks the files they write under the
 * site root. Each test logs in with site.Admin(), creates a column with ItemTests.ItemForm and
 * posts content with ContentTests.InfoForm, then reads the generated HTML straight from disk.
 * Other tests cover the template editor's text edit, image replace, restore from backup and
 * upload.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Company.Tests;

[Collection("site")]
public class StaticSiteTests(Site site)
{
    [Fact]
    public void GenerateAllThenOneType()
    {
        var b = site.Admin();
        b.Postback("System/additem.aspx?type=1", "BtnSubmit", ItemTests.ItemForm("产品中心", "4", "products"));
        string top = ItemTests.IdOf(b, "产品中心");
        // The column id is passed as both itemid and itembigid, placing the record directly under
        // the top column; txtStaticPage "good" sets the prefix that the later good*.html search
        // relies on.
        b.Postback("System/addInfo.aspx?type=4&itemid=" + top + "&itembigid=" + top, "BtnSubmit", ContentTests.InfoForm("好产品", new() { ["FCKeditor1"] = "产品说明", ["txtStaticPage"] = "good", ["txtProductMoney"] = "9.5" }));
        Assert.Contains("staticpage.aspx?type=4", b.Get("System/staticpage.aspx"));
        Assert.Contains("成功执行", b.Get("System/staticpage.aspx?all=1"));
        string home = File.ReadAllText(Path.Combine(site.Root, "index.html"));
        Assert.Contains("/products/index.html", home);
        Assert.Contains("客服一", home);
        // Single() requires exactly one generated record page, so a second match or none fails the
        // test here.
        string record = Directory.GetFiles(Path.Combine(site.Root, "products"), "good*.html").Single();
        // Deleting the record before regenerating only type 4 shows that the per-type run rewrites
        // record pages and not just the list index.
        File.Delete(record);
        Assert.Contains("成功执行", b.Get("System/staticpage.aspx?type=4"));
        Assert.Contains("产品说明", File.ReadAllText(record));
        Assert.Contains("好产品", File.ReadAllText(Path.Combine(site.Root, "products", "index.html")));
    }

    [Fact]
    public void RecordPageCountsAndShowsViews()
    {
        var b = site.Admin();
        b.Postback("System/additem.aspx?type=1", "BtnSubmit", ItemTests.ItemForm("公告", "2", "notice"));
        string top = ItemTests.IdOf(b, "公告");
        b.Postback("System/addInfo.aspx?type=2&itemid=" + top + "&itembigid=" + top, "BtnSubmit", ContentTests.InfoForm("通知"));
        // The record page is the only notice file named index plus digits plus .html; Single()
        // fails if generation produced zero or several.
        string page = File.ReadAllText(Directory.GetFiles(Path.Combine(site.Root, "notice")).Single(f => Regex.IsMatch(f, "index\\d+\\.html$")));
        // Captures the three showClick arguments embedded in the page, in order modeid, type and
        // remark, so the visitor can call the click endpoints the page itself would call.
        var call = Regex.Match(page, "showClick\\((\\d+), (\\d+), \"([^\"]+)\"\\)");
        var visitor = site.NewBrowser();
        visitor.Get("include/upclick.aspx?modeid=" + call.Groups[1].Value + "&type=" + call.Groups[2].Value + "&remark=");
        // A fresh visitor's first hit must read back as 1 and the second as 2.
        Assert.Equal("1", visitor.Get("include/click.aspx?itemtype=" + call.Groups[2].Value + "&remark=" + call.Groups[3].Value));
        visitor.Get("include/upclick.aspx?modeid=" + call.Groups[1].Value + "&type=" + call.Groups[2].Value + "&remark=");
        Assert.Equal("2", visitor.Get("include/click.aspx?itemtype=" + call.Groups[2].Value + "&remark=" + call.Groups[3].Value));
    }

    [Fact]
    public void TemplateListTreeEditAndRestore()
    {
        var b = site.Admin();
        Assert.Contains("默认模板", b.Get("System/mg_templates.aspx"));
        string tree = b.Get("System/mg_templatestree.aspx?path=default");
        Assert.Contains("mg_templatesedit.aspx?path=default&filename=index.html&filetype=html", tree);
        Assert.Contains("filename=style.css", tree);
        Assert.Contains("filename=logo.gif", tree);
        string edit = "System/mg_templatesedit.aspx?path=default&filename=list.html&filetype=html";
        // The stock list template holds {$Content}, which the edit replaces and the backup later
        // brings back.
        Assert.Contains("{$Content}", b.Get(edit));
        b.Postback(edit, "btedit", new() { ["templatenew"] = "<p>{$Title} changed</p>" });
        Assert.Equal("<p>{$Title} changed</p>", File.ReadAllText(Path.Combine(site.Root, "templates/default/list.html")));
        b.Postback(edit, "btbackup");
        Assert.Contains("{$Content}", File.ReadAllText(Path.Combine(site.Root, "templates/default/list.html")));
    }

    [Fact]
    public void TemplateImageReplaceRestoreAndUpload()
    {
        var b = site.Admin();
        string img = "System/mg_templatesimg.aspx?path=default/images&filename=logo.gif&filetype=img";
        Assert.Matches("tempimg/\\d+\\.jpg", b.Get(img));
        string file = Path.Combine(site.Root, "templates/default/images/logo.gif");
        // Any bytes differing from the stock logo will do; the check-code image response supplies
        // them.
        byte[] replacement = b.GetBytes("include/CheckCode.aspx");
        b.Postback(img, "btedit", null, new() { ["fluimg"] = ("new.gif", replacement) });
        Assert.Equal(replacement, File.ReadAllBytes(file));
        b.Postback(img, "btbackup");
        // Restoring must return the logo to exactly ContentTests.Gif.
        Assert.Equal(ContentTests.Gif, File.ReadAllBytes(file));
        Assert.Contains("成功执行", b.Postback("System/mg_templatestree.aspx?path=default", "Button1", null, new() { ["fluimg"] = ("up.gif", ContentTests.Gif) }));
        // Two files remain, logo.gif and the uploaded up.gif.
        Assert.Equal(2, Directory.GetFiles(Path.Combine(site.Root, "templates/default/images")).Length);
    }
}
