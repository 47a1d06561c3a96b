/*
 * Runs the compiled cart example against the test site's database and checks the summary lines it
 * prints about sign-in, count change, removal and the final cart.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;
using Xunit;

namespace Company.Tests;

[Collection("site")]
public class ExampleTests(Site site)
{
    [Fact]
    public void CartExampleRegistersSignsInAndWorksTheCart()
    {
        string dir = Path.Combine(site.Root, "example");
        Directory.CreateDirectory(dir);
        foreach (string f in Directory.GetFiles(Path.Combine(Site.Repo, "examples/CartExample/bin"))) File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
        string config = Path.Combine(dir, "CartExample.exe.config");
        // The SQL port is read from web.config, which Site has already rewritten, and copied into
        // the example's own config so that both use the same server.
        string port = Regex.Match(File.ReadAllText(Path.Combine(site.Root, "web.config")), @"127\.0\.0\.1,(\d+)").Groups[1].Value;
        File.WriteAllText(config, Regex.Replace(File.ReadAllText(config), @"127\.0\.0\.1,\d+", "127.0.0.1," + port));
        var run = Process.Start(new ProcessStartInfo("mono", Path.Combine(dir, "CartExample.exe")) { RedirectStandardOutput = true });
        string output = run.StandardOutput.ReadToEnd();
        run.WaitForExit();
        Assert.Contains("sign-in: 1, wrong password: 0", output);
        Assert.Contains("count changed: 1", output);
        Assert.Contains("removed: 1", output);
        Assert.Contains("cart: 示例产品 x 5 at 12.5 (1 in cart)", output);
    }
}
