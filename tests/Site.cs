/*
 * Gives each test class a running copy of the site and a scripted client for it. Site picks a free
 * loopback port, runs start.sh with PORT and SITE_ROOT set, and blocks until Default.aspx answers
 * with a redirect. Tests then make Browser objects bound to BaseUrl, and read or seed the SQLite
 * files under Root through Sql. Browser keeps the current page in Html and Url, and Post reads the
 * form fields out of that page, so each Post, Click or PostBack acts on whatever the previous Get
 * or Post loaded. Dispose stops the process tree and deletes Root.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace solneren.Tests;

// Starts the site through the README's start command on a free port, with a fresh copy of the database.
public sealed class Site : IDisposable
{
    static readonly string Repo = FindRepo();
    readonly Process process;
    /// <summary>
    /// A new GUID per instance, so fixtures for different test classes do not share a site root or
    /// database; it is passed to the script as SITE_ROOT.
    /// </summary>
    public readonly string Root = Path.Combine(Path.GetTempPath(), "solneren-test-" + Guid.NewGuid().ToString("N"));
    public readonly string BaseUrl;

    public Site()
    {
        // Binding to port 0 lets the OS pick a free port; the listener is stopped right away so
        // the site can bind that port itself.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        BaseUrl = $"http://127.0.0.1:{port}/";
        var psi = new ProcessStartInfo("bash", Path.Combine(Repo, "start.sh")) { RedirectStandardOutput = true, RedirectStandardError = true };
        psi.Environment["PORT"] = port.ToString();
        psi.Environment["SITE_ROOT"] = Root;
        process = Process.Start(psi);
        // Both streams are redirected and read asynchronously by handlers that discard the lines,
        // so the child's output is drained and a full pipe cannot stall it.
        process.OutputDataReceived += (_, _) => { };
        process.ErrorDataReceived += (_, _) => { };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        // Redirects are not followed, so the 302 from Default.aspx can serve as the sign that the
        // site is ready.
        using var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        // Polls every 500 ms for up to five minutes; a refused connection surfaces as
        // AggregateException from .Result and only means the site is not ready yet, and any status
        // other than 302 also keeps polling.
        for (var until = DateTime.Now.AddMinutes(5); ; Thread.Sleep(500))
        {
            try { if (http.GetAsync(BaseUrl + "Default.aspx").Result.StatusCode == HttpStatusCode.Found) break; }
            catch (AggregateException) { }
            // Fails early if start.sh has exited instead of waiting out the full timeout.
            if (process.HasExited || DateTime.Now > until) throw new Exception("the site did not start");
        }
    }

    /// <summary>
    /// Walks up from the test binaries' folder to the first directory holding start.sh; the
    /// constructor runs the script from there.
    /// </summary>
    static string FindRepo()
    {
        var dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "start.sh"))) dir = Path.GetDirectoryName(dir);
        return dir;
    }

    public Browser Browser() => new Browser(BaseUrl);

    // Runs SQL on the site's database with the sqlite3 shell and returns its output, one row a line, '|' between columns.
    public string Sql(string sql, string file = "solneren.aspx")
    {
        // The .timeout command makes sqlite3 wait up to 10000 ms on a locked database, since the
        // running site may hold the same file.
        var psi = new ProcessStartInfo("sqlite3", $"-cmd \".timeout 10000\" \"{Path.Combine(Root, "database", file)}\"")
            { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        using var p = Process.Start(psi);
        p.StandardInput.Write(sql);
        // Closing stdin ends the shell's input, so it runs the statements and exits.
        p.StandardInput.Close();
        string output = p.StandardOutput.ReadToEnd(), error = p.StandardError.ReadToEnd();
        p.WaitForExit();
        if (p.ExitCode != 0) throw new Exception(error);
        // Trim drops the trailing newline so a single value compares directly: count(*) over five
        // rows gives "5", and no rows gives "".
        return output.Trim();
    }

    public void Dispose()
    {
        // SIGTERM first lets start.sh and its children shut down; after 15 s the whole process
        // tree is killed. Errors are ignored so Dispose still reaches the kill and delete steps.
        try { Process.Start("kill", "-TERM " + process.Id).WaitForExit(); process.WaitForExit(15000); } catch { }
        if (!process.HasExited) process.Kill(true);
        try { Directory.Delete(Root, true); } catch { }
    }
}

// A browser: keeps cookies, follows no redirect by itself, and posts a page's form back as a click would.
public sealed class Browser
{
    readonly HttpClient http;
    public readonly CookieContainer Cookies = new CookieContainer();
    public string Html { get; private set; } = "";
    public string Url { get; private set; } = "";
    public HttpResponseMessage Response { get; private set; }

    public Browser(string baseUrl)
    {
        // The site writes cookie values as raw UTF-8 bytes, as a browser sends them back: keep the bytes as they are.
        var handler = new SocketsHttpHandler
        {
            CookieContainer = Cookies, AllowAutoRedirect = false,
            ResponseHeaderEncodingSelector = (_, _) => Encoding.Latin1, RequestHeaderEncodingSelector = (_, _) => Encoding.Latin1,
        };
        // Each request gets three minutes; a timeout surfaces as an exception from .Result.
        http = new HttpClient(handler) { BaseAddress = new Uri(baseUrl), Timeout = TimeSpan.FromMinutes(3) };
        http.DefaultRequestHeaders.UserAgent.ParseAdd("Mozilla/5.0 (X11; Linux x86_64) Chrome/120.0");
    }

    // The site writes a redirect's Chinese text as raw UTF-8 bytes, which a browser escapes as they are.
    public string Location => Response.Headers.Location == null ? null : Encoding.UTF8.GetString(Encoding.Latin1.GetBytes(Response.Headers.Location.OriginalString));

    public string Get(string url, bool follow = true)
    {
        // Url is kept absolute because redirects and form actions are resolved against it.
        Url = new Uri(http.BaseAddress, url).ToString();
        return Load(http.GetAsync(url).Result, follow);
    }

    string Load(HttpResponseMessage response, bool follow)
    {
        Response = response;
        // The body is read before the redirect check, so after a followed redirect Html and
        // Response hold the final page; with follow false they keep the 3xx response.
        Html = response.Content.ReadAsStringAsync().Result;
        // A 301 or 302 is re-requested as a GET of Location resolved against the current Url,
        // recursively, so a chain is followed to its end; after a Post this becomes a GET.
        if (follow && (int)response.StatusCode is 301 or 302) return Get(new Uri(new Uri(Url), Location).ToString());
        // Server errors throw with the page body, while 4xx responses come back like any page.
        if ((int)response.StatusCode >= 500) throw new Exception($"{Url}: {(int)response.StatusCode}\n{Html}");
        return Html;
    }

    // The cookie's value as the site wrote it (UTF-8).
    public string Cookie(string name)
    {
        var c = Cookies.GetAllCookies().FirstOrDefault(x => x.Name == name);
        // Latin1 maps each byte to one char, so GetBytes restores the raw bytes: a value held as
        // the three chars E5 BA 97 decodes to 店.
        return c == null ? null : Encoding.UTF8.GetString(Encoding.Latin1.GetBytes(c.Value));
    }

    // Posts the current page's form back: its fields as they stand, with the given ones changed, and the named button clicked.
    public string Post(Dictionary<string, string> fields, string button = null, string buttonValue = "x", bool follow = true)
    {
        // Starts from every field the current page would submit, then overlays the caller's
        // values. A null value is dropped at the body step, which is how a test unticks a checked
        // box.
        var form = FormFields(Html);
        foreach (var f in fields) form[f.Key] = f.Value;
        // An image button posts the point clicked.
        if (button != null && Regex.IsMatch(Regex.Match(Html, $"<input[^>]*name=\"{Regex.Escape(button)}\"[^>]*>").Value, "type=\"image\"", RegexOptions.IgnoreCase))
            form[button + ".x"] = form[button + ".y"] = "1";
        else if (button != null) form[button] = buttonValue;
        // Only the first form tag's action is used; it is HTML-decoded (&amp; back to &) and
        // resolved against Url, and without one the form posts to the current Url.
        var action = Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"", RegexOptions.IgnoreCase);
        string target = action.Success ? new Uri(new Uri(Url), WebUtility.HtmlDecode(action.Groups[1].Value)).ToString() : Url;
        var body = new FormUrlEncodedContent(form.Where(f => f.Value != null));
        // Url moves to the target before loading, so a redirect from the post resolves against it.
        Url = target;
        return Load(http.PostAsync(target, body).Result, follow);
    }

    public string Click(string button, Dictionary<string, string> fields = null) => Post(fields ?? new(), button);

    // __doPostBack(target, argument), as a link button or an AutoPostBack list does.
    public string PostBack(string target, string argument = "", Dictionary<string, string> fields = null)
    {
        // The two event keys are set after the caller's fields are copied, so they override
        // same-named keys; no button is added.
        var all = new Dictionary<string, string>(fields ?? new()) { ["__EVENTTARGET"] = target, ["__EVENTARGUMENT"] = argument };
        return Post(all);
    }

    static Dictionary<string, string> FormFields(string html)
    {
        var form = new Dictionary<string, string>();
        // A later tag with the same name overwrites an earlier one. Hidden inputs such as the view
        // state fall through to the plain value case and are posted back.
        foreach (Match m in Regex.Matches(html, "<input[^>]*>", RegexOptions.IgnoreCase))
        {
            string tag = m.Value, name = Attr(tag, "name"), type = (Attr(tag, "type") ?? "text").ToLowerInvariant();
            // Buttons are skipped because only the clicked one is posted, and Post adds that one;
            // inputs without a double-quoted name are skipped too.
            if (name == null || type is "submit" or "button" or "image" or "file" or "reset") continue;
            // Check boxes and radios count only when checked, with their value, or "on" when they
            // have none.
            if (type is "checkbox" or "radio") { if (Regex.IsMatch(tag, @"\schecked", RegexOptions.IgnoreCase)) form[name] = Attr(tag, "value") ?? "on"; continue; }
            form[name] = WebUtility.HtmlDecode(Attr(tag, "value") ?? "");
        }
        foreach (Match m in Regex.Matches(html, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
        foreach (Match m in Regex.Matches(html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
        {
            var options = Regex.Matches(m.Groups[2].Value, "<option([^>]*)>(.*?)</option>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // A select posts its first option whose attributes contain selected, else its first
            // option, using the value attribute or else the option text; a select with no options
            // is left out.
            var chosen = options.FirstOrDefault(o => o.Groups[1].Value.Contains("selected")) ?? options.FirstOrDefault();
            if (chosen != null) form[m.Groups[1].Value] = WebUtility.HtmlDecode(Attr(chosen.Value, "value") ?? chosen.Groups[2].Value);
        }
        return form;
    }

    static string Attr(string tag, string name)
    {
        // Needs whitespace before the name and a double-quoted value, so name does not match
        // inside data-name=; returns the raw value, or null when absent.
        var m = Regex.Match(tag, $"\\s{name}=\"([^\"]*)\"", RegexOptions.IgnoreCase);
        return m.Success ? m.Groups[1].Value : null;
    }
}
