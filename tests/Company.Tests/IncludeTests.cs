/*
 * Calls the include pages anonymously with a fresh Browser and checks their raw output.
 */
using Xunit;

namespace Company.Tests;

[Collection("site")]
public class IncludeTests(Site site)
{
    [Fact]
    public void MemberFormFieldsForAType()
    {
        string rows = site.NewBrowser().Get("include/userinfo.aspx?type=9");
        Assert.Contains("name=\"txtEmail\"", rows);
        Assert.Contains("value=\"\"", rows);
        // Member forms must leave out the system AddTime column.
        Assert.DoesNotContain("txtAddTime", rows);
    }

    [Fact]
    public void InstallType()
    {
        Assert.Equal("1", site.NewBrowser().Get("include/install.aspx"));
    }

    [Fact]
    public void CheckCodeImageWithItsCookie()
    {
        var b = site.NewBrowser();
        byte[] image = b.GetBytes("include/CheckCode.aspx");
        // FF D8 is the JPEG start-of-image marker; the cookie set with the image holds the
        // six-character code.
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, image[..2]);
        string code = b.Cookies.GetCookies(new Uri(site.BaseUrl))["htpCheckCode"].Value;
        Assert.Matches("^valCheckCode=[0-9A-Z]{6}$", code);
    }
}
