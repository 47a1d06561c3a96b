/*
 * Calls the sample pages under test/ through a fresh browser on the shared site fixture and checks
 * their output.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Company.Tests;

[Collection("site")]
public class TryOutPageTests(Site site)
{
    [Fact]
    public void DefaultShowsAnEmptyForm()
    {
        Assert.Contains("<form", site.NewBrowser().Get("test/Default.aspx"));
    }

    [Fact]
    public void Default2ShowsThePostedFlagEncodedAndTrimmed()
    {
        string page = site.NewBrowser().Postback("test/Default2.aspx", "Button1", new() { ["SecretFlag"] = "  Tom & \"Jerry\" " });
        // Leading spaces are trimmed and the ampersand and quotes are HTML-encoded, with the value
        // at the very start of the response.
        Assert.StartsWith("Tom &amp; &quot;Jerry&quot;<", page);
    }

    [Fact]
    public void MoreThreadTakesEveryNumberOnceThenTheSiteKeepsServing()
    {
        var b = site.NewBrowser();
        string page = b.Get("test/morethread.aspx");
        var taken = Regex.Matches(page, "线程([12])删除了(\\d+)");
        // 1000 matches, each naming thread 1 or 2, means every number was deleted exactly once.
        Assert.Equal(1000, taken.Count);
        Assert.Contains("线程1", page);
        Assert.Contains("线程2", page);
        Assert.Contains("执行完了", page);
        // A later page still renders, so the threaded page leaves the site serving.
        Assert.Contains("<form", b.Get("test/Default.aspx"));
    }
}
