/*
 * Starts the whole site once for the test collection and gives tests a way to talk to it. The
 * constructor copies web/ into a new temporary root, removes any database files, picks three free
 * ports and points web.config's SQL address at one of them. It then runs start.sh and waits until
 * the login page answers. Browser keeps cookies per instance and replays Web Forms postbacks, so a
 * signed-in admin Browser can be reused across calls. Dispose stops the whole process group and
 * deletes the root.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

namespace Company.Tests;

/// <summary>Runs the README's start command on a copy of web/ with free ports and a fresh database.</summary>
public sealed class Site : IDisposable
{
    /// <summary>
    /// Walks up from the test binaries to the folder that contains Company.sln.
    /// </summary>
    public static readonly string Repo = FindRepo();
    /// <summary>
    /// A unique folder under the temp path, so runs never share files.
    /// </summary>
    public readonly string Root = Path.Combine(Path.GetTempPath(), "company-site-" + Guid.NewGuid().ToString("N"));
    public readonly string BaseUrl;
    readonly Process process;

    public Site()
    {
        CopyDirectory(Path.Combine(Repo, "web"), Root);
        // Deleting the copied database files makes each run start from an empty database.
        foreach (string db in Directory.GetFiles(Path.Combine(Root, "App_Data"), "*.db*")) File.Delete(db);
        // Port 0 lets the OS choose a free port; each one is released again before start.sh binds
        // it.
        int http = FreePort(), fastcgi = FreePort(), sql = FreePort();
        string config = Path.Combine(Root, "web.config");
        File.WriteAllText(config, Regex.Replace(File.ReadAllText(config), @"127\.0\.0\.1,\d+", "127.0.0.1," + sql));
        BaseUrl = "http://127.0.0.1:" + http + "/";
        // setsid starts the script in a new session and process group, so Dispose can signal the
        // script and every process it started at once.
        var info = new ProcessStartInfo("setsid", "bash " + Path.Combine(Repo, "start.sh")) { RedirectStandardOutput = true, RedirectStandardError = true };
        info.Environment["SITE_ROOT"] = Root;
        info.Environment["HTTP_PORT"] = http.ToString();
        info.Environment["FASTCGI_PORT"] = fastcgi.ToString();
        info.Environment["SQL_PORT"] = sql.ToString();
        process = Process.Start(info);
        // Output is redirected and drained in the background; without the readers, a full pipe
        // could block the server's processes.
        process.OutputDataReceived += (_, _) => { };
        process.ErrorDataReceived += (_, _) => { };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        using var http1 = new HttpClient();
        // Polls the login page every 500 ms for up to three minutes; connection failures surface
        // as AggregateException from .Result and count as not ready yet.
        for (var until = DateTime.Now.AddMinutes(3); DateTime.Now < until; Thread.Sleep(500))
        {
            try
            {
                if (http1.GetAsync(BaseUrl + "System/login.aspx").Result.StatusCode == HttpStatusCode.OK) return;
            }
            catch (AggregateException) { }
        }
        // A constructor that throws returns no object, so nothing would dispose it later; the
        // processes and root are cleaned up here before the throw.
        Dispose();
        throw new Exception("the site did not start");
    }

    /// <summary>Test data that only the public site writes: straight into the site's database file.</summary>
    public object Sql(string sql)
    {
        // Opens the SQLite file in App_Data directly; ExecuteScalar returns the first column of
        // the first row, or null for statements such as inserts.
        using var db = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine(Root, "App_Data", "Company.db"));
        db.Open();
        using var cmd = db.CreateCommand();
        cmd.CommandText = sql;
        return cmd.ExecuteScalar();
    }

    public Browser NewBrowser() => new Browser(BaseUrl);

    /// <summary>A browser signed in as the seeded admin.</summary>
    public Browser Admin()
    {
        var b = NewBrowser();
        // checklogin answers 1 on success; the session cookie stays in this Browser, so later
        // requests are signed in.
        Assert.Equal("1", b.Get("System/checklogin.aspx?adminname=admin&password=admin"));
        return b;
    }

    public void Dispose()
    {
        // A negative pid sends signal 15, SIGTERM, to the whole process group set up by setsid;
        // the wait allows up to ten seconds for it to exit.
        kill(-process.Id, 15);
        process.WaitForExit(10000);
        // The root is deleted on a best-effort basis; an IOException leaves it in place.
        try { Directory.Delete(Root, true); } catch (IOException) { }
    }

    [System.Runtime.InteropServices.DllImport("libc")]
    static extern int kill(int pid, int signal);

    static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    static string FindRepo()
    {
        var dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "Company.sln"))) dir = Path.GetDirectoryName(dir);
        return dir;
    }

    static void CopyDirectory(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
        foreach (string d in Directory.GetDirectories(from)) CopyDirectory(d, Path.Combine(to, Path.GetFileName(d)));
    }
}

/// <summary>
/// xUnit builds one Site for every class marked Collection("site") and runs those classes one after
/// another, so they share the site and its database.
/// </summary>
[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site> { }

/// <summary>Keeps cookies and does Web Forms postbacks as a browser does.</summary>
public sealed class Browser
{
    public readonly CookieContainer Cookies = new CookieContainer();
    readonly HttpClient client;
    public string LastUrl;

    public Browser(string baseUrl)
    {
        client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = true }) { BaseAddress = new Uri(baseUrl) };
    }

    public string Get(string url)
    {
        // Redirects are followed, so the URI of the final request is the page that was actually
        // reached.
        var response = client.GetAsync(url).Result;
        LastUrl = response.RequestMessage.RequestUri.ToString();
        return response.Content.ReadAsStringAsync().Result;
    }

    public byte[] GetBytes(string url) => client.GetByteArrayAsync(url).Result;

    /// <summary>GET the page, then POST its hidden fields, the given fields (repeated ones in more) and the button's name.</summary>
    public string Postback(string url, string button, Dictionary<string, string> fields = null, Dictionary<string, (string name, byte[] data)> files = null, params (string name, string value)[] more)
    {
        string page = Get(url);
        var form = new MultipartFormDataContent();
        // Takes the Web Forms hidden fields, such as view state, from the page just fetched; their
        // values are HTML-decoded because the page writes them encoded inside attributes.
        foreach (Match m in Regex.Matches(page, "<input type=\"hidden\" name=\"(__[A-Z]+)\" id=\"__[A-Z]+\" value=\"([^\"]*)\""))
        {
            form.Add(new StringContent(WebUtility.HtmlDecode(m.Groups[2].Value)), m.Groups[1].Value);
        }
        foreach (var f in fields ?? new()) form.Add(new StringContent(f.Value), f.Key);
        foreach (var f in more) form.Add(new StringContent(f.value), f.name);
        foreach (var f in files ?? new())
        {
            var part = new ByteArrayContent(f.Value.data);
            // The header is set by hand so the exact file name, even an empty one, is sent as the
            // browser would send it.
            part.Headers.TryAddWithoutValidation("Content-Disposition", "form-data; name=\"" + f.Key + "\"; filename=\"" + f.Value.name + "\"");
            form.Add(part);
        }
        // A button's name in the form is what makes Web Forms raise that button's click; the value
        // is not used.
        if (button != null) form.Add(new StringContent("x"), button);
        var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = form };
        request.Headers.Referrer = new Uri(client.BaseAddress, url);
        var response = client.SendAsync(request).Result;
        LastUrl = response.RequestMessage.RequestUri.ToString();
        return response.Content.ReadAsStringAsync().Result;
    }
}
