/*
 * xUnit tests that drive the site's System admin pages over HTTP through the shared Site fixture
 * of the "site" collection, checking the returned HTML or text. site.NewBrowser gives a browser
 * without cookies, and site.Admin gives one already signed in as admin. Postback submits a form
 * through the named button with the given fields. Tests in one collection share the Site instance
 * and run one after another, so records one test adds may be seen by later ones.
 */
using Xunit;

namespace Company.Tests;

[Collection("site")]
public class AdminTests(Site site)
{
    [Fact]
    public void SignInAnswersTheIdOrMinusOne()
    {
        var b = site.NewBrowser();
        // checklogin answers -1 for a failed sign-in and the admin's id on success. Until then
        // main.aspx shows the login form with its adminname field, and afterwards it shows the
        // frame page.
        Assert.Equal("-1", b.Get("System/checklogin.aspx?adminname=admin&password=wrong"));
        Assert.Contains("adminname", b.Get("System/main.aspx"));
        Assert.Equal("1", b.Get("System/checklogin.aspx?adminname=admin&password=admin"));
        Assert.Contains("mainfram.aspx", b.Get("System/main.aspx"));
    }

    [Fact]
    public void PagesWithoutTheCookieGoToLogin()
    {
        var b = site.NewBrowser();
        b.Get("System/adminlist.aspx");
        Assert.EndsWith("System/login.aspx", b.LastUrl);
        // A cookie written by hand with the admin id is not enough to get in: the page still
        // redirects to login.
        b.Cookies.Add(new Uri(site.BaseUrl), new System.Net.Cookie("htpAdminId", "valAdminId=1"));
        b.Get("System/adminlist.aspx");
        Assert.EndsWith("System/login.aspx", b.LastUrl);
        Assert.Contains("adminname", b.Get("System/main.aspx"));
    }

    [Fact]
    public void SignOutDropsTheCookie()
    {
        var b = site.Admin();
        b.Get("System/logoout.aspx");
        b.Get("System/systeminfo.aspx");
        Assert.EndsWith("System/login.aspx", b.LastUrl);
    }

    [Fact]
    public void SystemInfoShowsTheAdminAndTheUpdateNotice()
    {
        string page = site.Admin().Get("System/systeminfo.aspx");
        Assert.Contains("用户名：admin", page);
        Assert.Contains("今日新增用户", page);
        Assert.Contains("检测到最新版本：V2.0", page);
        Assert.Contains("Patch 2", page);
        Assert.DoesNotContain("Patch 1", page);
    }

    /// <summary>
    /// handpower and columnpower fill the permission fields. The password is always pw, which the
    /// limited sign-in below relies on.
    /// </summary>
    static Dictionary<string, string> AdminForm(string name, string handpower, string columnpower) => new()
    {
        ["txtAdminName"] = name, ["txtAdminPassword2"] = "pw", ["txtAdminTrueName"] = "T", ["txtAdminPhone"] = "", ["txtAdminTel"] = "",
        ["txtAdminEmail"] = "", ["txtAdminQq"] = "", ["txtAdminMsn"] = "", ["txtAdminTaobao"] = "", ["txtAdminIntro"] = "",
        ["rdAdminSex"] = "男", ["ckAdminHandpower"] = handpower, ["ckAdminColumnpower"] = columnpower,
    };

    static string IdOf(Browser b, string name)
    {
        // Finds the row whose name cell equals name and returns the checkbox value two cells
        // before it. The pattern expects CRLF line breaks and puts name in unescaped.
        var m = System.Text.RegularExpressions.Regex.Match(b.Get("System/adminlist.aspx"), "value='(\\d+)'></td>\\r\\n<td align=\"center\">\\d+</td>\\r\\n<td align=\"center\">" + name + "<");
        Assert.True(m.Success, name + " is not listed");
        return m.Groups[1].Value;
    }

    [Fact]
    public void AddEditListAndDeleteAdmins()
    {
        var b = site.Admin();
        Assert.Contains("成功执行", b.Postback("System/addadmin.aspx", "BtnSubmit", AdminForm("editor1", "add", "202")));
        string id = IdOf(b, "editor1");
        // Posting with ?id= edits that record in place, so the renamed admin keeps the same id.
        Assert.Contains("成功执行", b.Postback("System/addadmin.aspx?id=" + id, "BtnSubmit", AdminForm("editor2", "add", "202")));
        Assert.Equal(id, IdOf(b, "editor2"));
        Assert.Contains("请选择操作权限", b.Postback("System/addadmin.aspx", "BtnSubmit", AdminForm("x", "", "202")));
        b.Postback("System/adminlist.aspx", "Button1", new() { ["id"] = id });
        Assert.DoesNotContain(">editor2<", b.Get("System/adminlist.aspx"));
    }

    [Fact]
    public void AdminListPages()
    {
        var b = site.Admin();
        // Twenty more admins push the list past one page. The existing admin account is then
        // expected on the last page and not on the first.
        for (int i = 0; i < 20; i++) b.Postback("System/addadmin.aspx", "BtnSubmit", AdminForm("many" + i, "add", "1"));
        string first = b.Get("System/adminlist.aspx");
        Assert.Contains("下一页", first);
        var last = System.Text.RegularExpressions.Regex.Match(first, "<a href=\"([^\"]+)\">尾页</a>").Groups[1].Value;
        // The href is HTML-decoded so that an encoded ampersand in it does not break the query.
        Assert.Contains(">admin<", b.Get("System/adminlist.aspx" + System.Net.WebUtility.HtmlDecode(last)));
        Assert.DoesNotContain(">admin<", first);
    }

    [Fact]
    public void LimitedAdminSeesOnlyItsColumnsAndCannotDelete()
    {
        var b = site.Admin();
        Assert.Contains("成功执行", b.Postback("System/additem.aspx?type=1", "BtnSubmit", ItemTests.ItemForm("新闻中心", "2", "news")));
        Assert.Contains("成功执行", b.Postback("System/additem.aspx?type=1", "BtnSubmit", ItemTests.ItemForm("产品展示", "4", "product")));
        // This admin gets column permission 202 and only the add right. Its menu is expected to
        // list the first column created above but not the second, and deletion is refused.
        b.Postback("System/addadmin.aspx", "BtnSubmit", AdminForm("limited", "add", "202"));
        string id = IdOf(b, "limited");
        var limited = site.NewBrowser();
        Assert.Equal(id, limited.Get("System/checklogin.aspx?adminname=limited&password=pw"));
        string menu = limited.Get("System/left.aspx");
        Assert.Contains("新闻中心", menu);
        Assert.DoesNotContain("产品展示", menu);
        Assert.Contains("没有删除操作权限", limited.Get("System/DelContent.aspx?id=1&tablename=Admin&tableid=AdminId"));
    }
}
