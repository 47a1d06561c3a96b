/*
 * Posts each settings form in the admin area and checks the change three ways: in the form when it
 * is read again, in the XML config files under Xml, and in regenerated static pages such as
 * index.html. The upload test also raises the size limit, so later uploads on the shared site stay
 * within it. It then puts the format list and thumbnail setting back, because other tests upload
 * gifs and look for thumbnails.
 */
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Company.Tests;

[Collection("site")]
public class SettingsTests(Site site)
{
    /// <summary>
    /// The contact config files are read as GB2312, which needs the provider registered below.
    /// </summary>
    string Xml(string file) => File.ReadAllText(Path.Combine(site.Root, "Xml", file), Encoding.GetEncoding("GB2312"));

    /// <summary>
    /// .NET does not include the GB2312 code page by default; registering the code-pages provider
    /// once per class makes Encoding.GetEncoding find it.
    /// </summary>
    static SettingsTests() => Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

    [Fact]
    public void SiteNameLogoAndStatisticsCodeRegenerateTheHomePage()
    {
        var b = site.Admin();
        // The site name, the statistics script and the uploaded logo must all reach the
        // regenerated home page; the script must appear there unescaped.
        Assert.Contains("成功执行", b.Postback("System/addbaseinfo.aspx", "BtnSubmit", new() { ["txtBaseName"] = "示例公司", ["txtStatisticsCode"] = "<script>var stat=1;</script>" }, new() { ["fuBaseLogo"] = ("logo.gif", ContentTests.Gif) }));
        string form = b.Get("System/addbaseinfo.aspx");
        Assert.Contains("value=\"示例公司\"", form);
        string logo = Regex.Match(form, "UploadImg/(\\d+\\.gif)").Groups[1].Value;
        Assert.True(File.Exists(Path.Combine(site.Root, "UploadImg", logo)));
        string home = File.ReadAllText(Path.Combine(site.Root, "index.html"));
        Assert.Contains("<h1>示例公司</h1>", home);
        Assert.Contains("<script>var stat=1;</script>", home);
        Assert.Contains(logo, home);
    }

    [Fact]
    public void SeoInfo()
    {
        var b = site.Admin();
        Assert.Contains("成功执行", b.Postback("System/addbaseinfo2.aspx", "BtnSubmit", new() { ["txtSeoKeyword"] = "企业,网站", ["txtSeoDescription"] = "描述", ["txtAuthor"] = "作者甲", ["txtSeocopyright"] = "版权所有" }));
        string form = b.Get("System/addbaseinfo2.aspx");
        Assert.Contains("value=\"企业,网站\"", form);
        Assert.Contains("value=\"作者甲\"", form);
    }

    [Fact]
    public void CompanyDetails()
    {
        var b = site.Admin();
        var fields = new Dictionary<string, string> { ["txtCompanyName"] = "甲公司", ["txtCompanyAddress"] = "北京", ["txtCompanyTel"] = "010-1", ["txtCompanyNews"] = "<p>新闻</p>", ["txtCompSynopsis"] = "<p>我们的简介</p>", ["txtCompanyCase"] = "", ["txtCopyright"] = "" };
        Assert.Contains("成功执行", b.Postback("System/addPageInfo.aspx", "BtnSubmit", fields));
        string form = b.Get("System/addPageInfo.aspx");
        Assert.Contains("value=\"甲公司\"", form);
        // The form shows the stored HTML encoded inside its textarea, while the home page gets the
        // raw HTML.
        Assert.Contains("&lt;p&gt;我们的简介&lt;/p&gt;</textarea>", form);
        Assert.Contains("<p>我们的简介</p>", File.ReadAllText(Path.Combine(site.Root, "index.html")));
    }

    [Fact]
    public void StaticPageSettings()
    {
        var b = site.Admin();
        string form = b.Get("System/addpagestatic.aspx");
        // Collects every text input of the form with its current value so the postback sends the
        // whole form back unchanged except pagenewslist.
        var values = Regex.Matches(form, "type=\"text\" name=\"(\\w+)\" value=\"([^\"]*)\"").ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
        Assert.Equal(18, values.Count);
        values["pagenewslist"] = "7";
        Assert.Contains("成功执行", b.Postback("System/addpagestatic.aspx", "BtnSubmit", values));
        // The value is written to Xml/PageStation.Config and read back from there by the form.
        Assert.Contains("<pagenewslist>7</pagenewslist>", File.ReadAllText(Path.Combine(site.Root, "Xml/PageStation.Config")));
        Assert.Contains("name=\"pagenewslist\" value=\"7\"", b.Get("System/addpagestatic.aspx"));
    }

    [Fact]
    public void UploadAndWatermarkSettings()
    {
        var b = site.Admin();
        Assert.Contains("value=\"jpg,gif,png,bmp\"", b.Get("System/addwartmark.aspx"));
        var fields = new Dictionary<string, string>
        {
            ["txtImgFormat"] = "jpg,gif", ["txtImgSiz"] = "1000", ["txtIsAbbreviative"] = "1", ["txtAbbreviativeWidth"] = "100", ["txtAbbreviativeHeight"] = "80",
            ["txtWatemarkIsAdd"] = "2", ["txtWatemarkType"] = "2", ["txtWatemarktext"] = "水印", ["txtWatemarkImgClarity"] = "50", ["txtWatemarktextClarity"] = "70", ["txtWatemarkLocation"] = "5",
        };
        // The limit is set to 1000 and thumbnails are on, so the 2000-byte upload below must be
        // refused for its size.
        Assert.Contains("成功执行", b.Postback("System/addwartmark.aspx", "BtnSubmit", fields));
        string form = b.Get("System/addwartmark.aspx");
        Assert.Contains("value=\"jpg,gif\"", form);
        Assert.Contains("value=\"水印\"", form);
        Assert.Contains("value=\"5\" checked", form);
        b.Postback("System/additem.aspx?type=1", "BtnSubmit", ItemTests.ItemForm("资料下载", "5", "files"));
        string top = ItemTests.IdOf(b, "资料下载");
        // The 2000 zero bytes exceed the 1000 limit; the size is refused even though the gif name
        // passes the format list.
        string big = b.Postback("System/addInfo.aspx?type=5&itemid=" + top + "&itembigid=" + top, "BtnSubmit", ContentTests.InfoForm("大文件"), new() { ["file1"] = ("big.gif", new byte[2000]) });
        Assert.Contains("上传文件大小超过限制", big);
        fields["txtImgSiz"] = "2048000";
        fields["txtIsAbbreviative"] = "0";
        b.Postback("System/addwartmark.aspx", "BtnSubmit", fields);
        // With thumbnails off, an upload must succeed even after the BreviaryImg folder has been
        // removed.
        Directory.Delete(Path.Combine(site.Root, "BreviaryImg"), true);
        Assert.Contains("成功执行", b.Postback("System/addInfo.aspx?type=5&itemid=" + top + "&itembigid=" + top, "BtnSubmit", ContentTests.InfoForm("无缩略图"), new() { ["file1"] = ("small.gif", ContentTests.Gif) }));
        // Restores the full format list and thumbnails. The size limit stays at 2048000.
        fields["txtImgFormat"] = "jpg,gif,png,bmp";
        fields["txtIsAbbreviative"] = "1";
        b.Postback("System/addwartmark.aspx", "BtnSubmit", fields);
    }

    [Fact]
    public void ContactsListAddEditDeleteAndBoxSettings()
    {
        var b = site.Admin();
        Assert.Contains("客服一", b.Get("System/contactlist.aspx"));
        var fields = new Dictionary<string, string> { ["txtcontacttitle"] = "客服二", ["txtcontactorder"] = "2", ["txtcontactqq"] = "20002", ["txtcontactalww"] = "", ["txtcontactmsn"] = "" };
        Assert.Contains("成功执行", b.Postback("System/addcontact.aspx", "BtnSubmit", fields));
        // The newest contact's edit link is the last one in the list.
        string id = Regex.Matches(b.Get("System/contactlist.aspx"), "addcontact.aspx\\?id=(\\d+)").Last().Groups[1].Value;
        Assert.Contains("value=\"20002\"", b.Get("System/addcontact.aspx?id=" + id));
        fields["txtcontactqq"] = "30003";
        Assert.Contains("成功执行", b.Postback("System/addcontact.aspx?id=" + id, "BtnSubmit", fields));
        Assert.Contains("<contact_qq>30003</contact_qq>", Xml("contact.config"));
        b.Postback("System/contactlist.aspx", "Button1", new() { ["id"] = id });
        Assert.DoesNotContain("客服二", b.Get("System/contactlist.aspx"));

        var set = new Dictionary<string, string> { ["radcontactsettype"] = "1", ["txtrightdistance"] = "25", ["txttopdistance"] = "150", ["rdqq"] = "1", ["rdalww"] = "0", ["rdmsn"] = "0", ["txtcontactsetintro"] = "欢迎咨询" };
        Assert.Contains("成功执行", b.Postback("System/addcontactset.aspx", "BtnSubmit", set));
        Assert.Contains("<rightdistance>25</rightdistance>", Xml("contactset.config"));
        Assert.Contains("value=\"欢迎咨询\"", b.Get("System/addcontactset.aspx"));
    }

    [Fact]
    public void DefaultAndColumnBanners()
    {
        var b = site.Admin();
        // Submitting the banner list goes to the default banner page; LastUrl shows the address
        // reached after the redirect.
        string stored = b.Postback("System/flashlist.aspx", "BtnSubmit");
        Assert.EndsWith("addflash.aspx?type=1", b.LastUrl);
        Assert.Contains("name=\"File\" type=\"file\"", stored);
        // The form starts with one upload row whose link is prefilled with a slash and a button
        // that adds more rows.
        Assert.Contains("value=\"/\"/><input name=\"button1\" id=\"button1\" type=\"button\" value=\"增加上传文件\"", stored);
        // Two links are posted under the same name Link, one for each upload row, which is why
        // they go through the repeated params instead of the dictionary; fields is null so only
        // the hidden fields are sent besides them.
        Assert.Contains("成功执行", b.Postback("System/addflash.aspx?type=1", "BtnSubmit", null, new() { ["File"] = ("a.gif", ContentTests.Gif) }, ("Link", "/"), ("Link", "http://example.com/a")));
        // An .aspx upload is refused and must leave the two saved banners untouched.
        Assert.Contains("上传文件格式超出限制范围", b.Postback("System/addflash.aspx?type=1", "BtnSubmit", null, new() { ["File"] = ("page.aspx", new byte[] { 1 }) }, ("Link", "/"), ("Link", "/p")));
        string both = b.Get("System/addflash.aspx?type=1");
        Assert.Equal(2, Regex.Matches(both, "value=\"增加上传文件\"").Count);
        Assert.Contains("value=\"/\"", both);
        Assert.Contains("value=\"http://example.com/a\"", both);
        // The one FlashImg file that is not default.gif is the banner just added.
        string added = Path.GetFileName(Directory.GetFiles(Path.Combine(site.Root, "FlashImg")).Single(f => !f.EndsWith("default.gif")));
        // all=1 regenerates the static pages so the home page picks up both banners, in the order
        // they were posted.
        b.Get("System/staticpage.aspx?all=1");
        Assert.Contains("<a href=\"/\"><img src=\"/FlashImg/default.gif\" width=\"960\" height=\"240\" /></a><a href=\"http://example.com/a\"><img src=\"/FlashImg/" + added + "\"", File.ReadAllText(Path.Combine(site.Root, "index.html")));
        b.Postback("System/additem.aspx?type=1", "BtnSubmit", ItemTests.ItemForm("案例", "3", "cases"));
        string top = ItemTests.IdOf(b, "案例");
        Assert.Contains("addflash.aspx?id=" + top, b.Get("System/flashlist.aspx"));
        // Column banners check formats the same way.
        Assert.Contains("上传文件格式超出限制范围", b.Postback("System/addflash.aspx?id=" + top, "BtnSubmit", new() { ["nav"] = "3", ["Link"] = "/p" }, new() { ["File"] = ("page.aspx", new byte[] { 1 }) }));
        Assert.Contains("成功执行", b.Postback("System/addflash.aspx?id=" + top, "BtnSubmit", new() { ["nav"] = "3", ["Link"] = "http://example.com/b" }, new() { ["File"] = ("b.gif", ContentTests.Gif) }));
        Assert.Contains("单张图片", b.Get("System/flashlist.aspx"));
        Assert.Contains("http://example.com/b", b.Get("System/addflash.aspx?id=" + top));
        // FlashImg ends with default.gif, the default banner just added and the column banner.
        Assert.Equal(3, Directory.GetFiles(Path.Combine(site.Root, "FlashImg")).Length);
    }

    [Fact]
    public void FriendLinksListAddEditAndRefusedAddress()
    {
        var b = site.Admin();
        var fields = new Dictionary<string, string> { ["rblLinkType"] = "1", ["txtLinkName"] = "伙伴", ["txtLinkAddress"] = "http://partner.example.com", ["txtExplain"] = "", ["txtGadation"] = "1" };
        Assert.Contains("成功执行", b.Postback("System/addfriend.aspx", "BtnSubmit", fields));
        string list = b.Get("System/friendlinklist.aspx");
        Assert.Contains("伙伴", list);
        string id = Regex.Match(list, "addfriend.aspx\\?id=(\\d+)").Groups[1].Value;
        Assert.Contains("value=\"http://partner.example.com\"", b.Get("System/addfriend.aspx?id=" + id));
        fields["txtLinkName"] = "老伙伴";
        Assert.Contains("成功执行", b.Postback("System/addfriend.aspx?id=" + id, "BtnSubmit", fields));
        Assert.Contains("老伙伴", b.Get("System/friendlinklist.aspx"));
        fields["txtLinkAddress"] = "not an address";
        // An address that is not a URL is refused.
        Assert.Contains("地址格式必须为网址", b.Postback("System/addfriend.aspx", "BtnSubmit", fields));
    }
}
