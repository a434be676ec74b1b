/*
 * Starts the web site from the repository's start script as a child process, on a temporary copy
 * of the Web/web folder with its copied database removed, and waits until the admin page answers.
 * Tests then drive the site over HTTP and read or change its SQLite database directly. Browser
 * keeps cookies, scrapes form fields from returned HTML and posts them back. Login reads the check
 * code image by matching it against every four-digit code that CheckCode draws locally. xUnit
 * shares one Site across the "site" collection and disposes it at the end, which stops the
 * script's processes and deletes both temporary folders.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Path = System.IO.Path;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;
using Xunit;

/// <summary>
/// The site as the README starts it, on a copy of Web/web with a fresh database, on a free
/// loopback port. One instance serves every test class of the collection "site".
/// </summary>
public class Site : IDisposable
{
    /// <summary>
    /// Found once per process by FindRepo, which walks up from the test binaries to the first
    /// folder holding start.sh.
    /// </summary>
    public static readonly string Repo = FindRepo();
    public readonly string Root;
    public readonly int Port;
    private readonly Process process;

    public Site()
    {
        // A GUID in "N" form gives each run its own folder, so concurrent runs do not share files.
        Root = Path.Combine(Path.GetTempPath(), "sitetest-" + Guid.NewGuid().ToString("N"));
        Copy(Path.Combine(Repo, "Web", "web"), Root);
        // Removes the copied database so the site starts without the repository's data;
        // File.Delete does not throw when the file is absent.
        System.IO.File.Delete(Path.Combine(Root, "App_Data", "site.db"));
        Port = FreePort();
        ProcessStartInfo psi = new ProcessStartInfo("bash", "\"" + Path.Combine(Repo, "start.sh") + "\"")
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        psi.EnvironmentVariables["PORT"] = Port.ToString();
        // A second free port, separate from the HTTP port, is handed to the script for FastCGI.
        psi.EnvironmentVariables["FCGI_PORT"] = FreePort().ToString();
        psi.EnvironmentVariables["SITE_ROOT"] = Root;
        // The run folder is a sibling of Root, so Dispose must delete it separately.
        psi.EnvironmentVariables["RUN_DIR"] = Root + "-run";
        process = Process.Start(psi);
        // Both pipes are drained into empty handlers so the child never blocks on a full output
        // buffer.
        process.OutputDataReceived += delegate { };
        process.ErrorDataReceived += delegate { };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        DateTime until = DateTime.Now.AddMinutes(3);
        while (true)
        {
            try
            {
                // A non-OK status falls through to the deadline check and is retried after half a
                // second.
                using (HttpClient http = new HttpClient())
                    if (http.GetAsync(Url("Admin/M_Default.aspx")).Result.StatusCode == HttpStatusCode.OK)
                        break;
            }
            catch (Exception) when (DateTime.Now < until && !process.HasExited)
            {
            }
            if (DateTime.Now > until || process.HasExited)
                throw new Exception("the site did not start");
            Thread.Sleep(500);
        }
    }

    public string Url(string path) { return "http://127.0.0.1:" + Port + "/" + path; }

    public Browser Client() { return new Browser(this); }

    /// <summary>A browser logged in to the admin with the README's account.</summary>
    public Browser Admin(string user = "admin", string password = "admin")
    {
        Browser b = Client();
        string html = b.Login(user, password);
        // The login is taken to have failed when the reply page contains this text.
        Assert.DoesNotContain("错误", html);
        return b;
    }

    public string InRoot(string relative) { return System.IO.Path.Combine(Root, relative); }

    /// <summary>Runs a query on the site's database and returns the first column of each row.</summary>
    public List<object> Query(string sql)
    {
        // Each call opens its own connection, so a test sees rows the site has already committed;
        // the result is empty when there are no rows.
        List<object> values = new List<object>();
        using (SqliteConnection conn = new SqliteConnection("Data Source=" + InRoot("App_Data/site.db") + ";Version=3;"))
        {
            conn.Open();
            using (SqliteCommand c = conn.CreateCommand())
            {
                c.CommandText = sql;
                using (SqliteDataReader r = c.ExecuteReader())
                    while (r.Read())
                        values.Add(r.GetValue(0));
            }
        }
        return values;
    }

    /// <summary>The number that a query on the site's database gives (an id, a count).</summary>
    public int Int(string sql) { return Convert.ToInt32(Query(sql)[0]); }

    /// <summary>Runs a statement on the site's database (to set up what a test needs).</summary>
    public void Execute(string sql)
    {
        using (SqliteConnection conn = new SqliteConnection("Data Source=" + InRoot("App_Data/site.db") + ";Version=3;"))
        {
            conn.Open();
            using (SqliteCommand c = conn.CreateCommand())
            {
                c.CommandText = sql;
                c.ExecuteNonQuery();
            }
        }
    }

    public void Dispose()
    {
        try
        {
            // TERM goes to the direct children of bash before bash itself is killed; errors are
            // ignored so the folders are still removed.
            Process.Start("pkill", "-TERM -P " + process.Id).WaitForExit();
            process.Kill();
        }
        catch (Exception) { }
        process.WaitForExit(10000);
        Directory.Delete(Root, true);
        Directory.Delete(Root + "-run", true);
    }

    private static int FreePort()
    {
        // Binding to port 0 lets the operating system choose a free port, which is released again
        // on Stop.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>
    /// Recursive copy; File.Copy does not overwrite, so the target is expected to be new.
    /// </summary>
    private static void Copy(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (string f in Directory.GetFiles(from))
            File.Copy(f, System.IO.Path.Combine(to, System.IO.Path.GetFileName(f)));
        foreach (string d in Directory.GetDirectories(from))
            Copy(d, System.IO.Path.Combine(to, System.IO.Path.GetFileName(d)));
    }

    private static string FindRepo()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(System.IO.Path.Combine(dir, "start.sh")))
            dir = System.IO.Path.GetDirectoryName(dir.TrimEnd('/'));
        return dir;
    }
}

/// <summary>
/// Binds the Site fixture to the collection name that test classes use to share one instance.
/// </summary>
[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site> { }

/// <summary>A browser: keeps cookies, posts Web Forms back with their hidden fields.</summary>
public class Browser
{
    private readonly Site site;
    private readonly HttpClient http;
    /// <summary>
    /// The handler uses this container, so session and login cookies carry over between requests.
    /// </summary>
    public readonly CookieContainer Cookies = new CookieContainer();
    /// <summary>
    /// The final address after redirects; Click resolves relative links against it.
    /// </summary>
    public string LastUrl;

    public Browser(Site site)
    {
        this.site = site;
        http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = true });
        http.Timeout = TimeSpan.FromMinutes(3);
    }

    public string Get(string path)
    {
        LastUrl = site.Url(path);
        return Read(http.GetAsync(LastUrl).Result);
    }

    /// <summary>Follows the page's first link whose address holds the given text, as a click on it does.</summary>
    public string Click(string html, string part)
    {
        // Takes the first href, single or double quoted, whose value contains part as literal
        // text; for example, part "Edit.aspx?id=3" matches that exact substring.
        Match link = Regex.Match(html, "href=[\"']([^\"']*" + Regex.Escape(part) + "[^\"']*)[\"']");
        Assert.True(link.Success, part + " not linked");
        // Entities such as &amp; are decoded, and the link is resolved relative to the page it was
        // found on.
        return Read(http.GetAsync(new Uri(new Uri(LastUrl), WebUtility.HtmlDecode(link.Groups[1].Value))).Result);
    }

    public byte[] GetBytes(string path)
    {
        // Unlike Get, this does not update LastUrl.
        return http.GetByteArrayAsync(site.Url(path)).Result;
    }

    /// <summary>Posts the page's form back: its hidden and filled fields, with the given ones set.</summary>
    public string Submit(string html, string path, params string[] fields)
    {
        Dictionary<string, string> form = Fields(html);
        // Arguments come in name/value pairs. A null value removes the field, and an odd trailing
        // name is ignored: ("a","1","b",null) sets a=1 and drops b.
        for (int i = 0; i + 1 < fields.Length; i += 2)
        {
            if (fields[i + 1] == null)
                form.Remove(fields[i]);
            else
                form[fields[i]] = fields[i + 1];
        }
        return Post(path, form);
    }

    /// <summary>Presses the upload control's button with a file chosen: the form posted as multipart.</summary>
    public string Upload(string html, string path, string fileName, string contentType, byte[] data)
    {
        MultipartFormDataContent content = new MultipartFormDataContent();
        foreach (KeyValuePair<string, string> field in Fields(html))
            content.Add(new StringContent(field.Value), field.Key);
        // Posting the button's name marks it as the button the server treats as pressed.
        content.Add(new StringContent("上传"), "ImgUpload1$Button3");
        ByteArrayContent file = new ByteArrayContent(data);
        file.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(contentType);
        content.Add(file, "ImgUpload1$FileUpload1", fileName);
        return Read(http.PostAsync(site.Url(path), content).Result);
    }

    /// <summary>The fields that a browser would post with the form, as it stands.</summary>
    private static Dictionary<string, string> Fields(string html)
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(html, "<input[^>]*>", RegexOptions.IgnoreCase))
        {
            string name = Attr(m.Value, "name"), type = (Attr(m.Value, "type") ?? "text").ToLower();
            // Inputs with no name, buttons and file inputs are not posted, as in a browser.
            if (name == null || type == "submit" || type == "image" || type == "button" || type == "reset" || type == "file")
                continue;
            if ((type == "checkbox" || type == "radio") && m.Value.IndexOf("checked", StringComparison.OrdinalIgnoreCase) < 0)
                continue;
            // A checked checkbox with no value posts "on", as browsers do.
            form[name] = WebUtility.HtmlDecode(Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : ""));
        }
        foreach (Match m in Regex.Matches(html, "<select[^>]*name=\"([^\"]+)\"[^>]*>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
        {
            // The two alternatives cover selected appearing before or after value; the value lands
            // in group 1 or group 2.
            Match opt = Regex.Match(m.Groups[2].Value, "<option[^>]*selected[^>]*value=\"([^\"]*)\"|<option[^>]*value=\"([^\"]*)\"[^>]*selected", RegexOptions.IgnoreCase);
            if (!opt.Success)
                opt = Regex.Match(m.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"", RegexOptions.IgnoreCase);
            if (opt.Success)
                form[m.Groups[1].Value] = WebUtility.HtmlDecode(opt.Groups[1].Success && opt.Groups[1].Value != "" || !opt.Groups[2].Success ? opt.Groups[1].Value : opt.Groups[2].Value);
        }
        foreach (Match m in Regex.Matches(html, "<textarea[^>]*name=\"([^\"]+)\"[^>]*>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
        return form;
    }

    public string Post(string path, Dictionary<string, string> form)
    {
        LastUrl = site.Url(path);
        return Read(http.PostAsync(LastUrl, new FormUrlEncodedContent(form)).Result);
    }

    private string Read(HttpResponseMessage r)
    {
        // After redirects, RequestMessage holds the last request, so LastUrl follows the page
        // actually shown.
        LastUrl = r.RequestMessage.RequestUri.ToString();
        return r.Content.ReadAsStringAsync().Result;
    }

    private static string Attr(string tag, string name)
    {
        // The leading whitespace keeps "name" from matching inside "username=". Only double-quoted
        // values are found.
        Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"", RegexOptions.IgnoreCase);
        return m.Success ? m.Groups[1].Value : null;
    }

    /// <summary>Logs in as a person does: reads the check code's image, then fills the form.</summary>
    public string Login(string user, string password, string code = null)
    {
        string html = Get("Admin/Login.aspx");
        // The image is fetched after the page, on the same cookies, and its decoded digits are
        // posted unless code is given.
        string read = CheckCode.Read(GetBytes("A/CheckCode.aspx"));
        // The .x and .y coordinates post the form as a click on the image button.
        return Submit(html, "Admin/Login.aspx", "username", user, "password", password, "checkcode", code ?? read, "ImageButton1.x", "5", "ImageButton1.y", "5");
    }
}

/// <summary>
/// Reads the four digits of the check code image: draws every candidate as the page draws it,
/// once per run, and finds the one whose GIF is byte for byte the same.
/// </summary>
public static class CheckCode
{
    private static Dictionary<string, string> images;

    public static string Read(byte[] gif)
    {
        // The table is built once per process on first use: 10000 renders, each keyed by its hash.
        if (images == null)
        {
            Dictionary<string, string> all = new Dictionary<string, string>();
            for (int i = 0; i < 10000; i++)
            {
                string code = i.ToString("0000");
                all[Hash(Draw(code))] = code;
            }
            images = all;
        }
        string found;
        // Fails the test when no locally drawn image matches byte for byte.
        Assert.True(images.TryGetValue(Hash(gif), out found), "check code image not recognised");
        return found;
    }

    private static string Hash(byte[] data)
    {
        using (SHA1 sha = SHA1.Create())
            return Convert.ToBase64String(sha.ComputeHash(data));
    }

    private static byte[] Draw(string checkCode)
    {
        // For four digits the image is ceil(4 × 12.5) = 50 by 22 pixels.
        using (System.Drawing.Bitmap image = new System.Drawing.Bitmap((int)Math.Ceiling(checkCode.Length * 12.5), 22))
        using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image))
        {
            g.Clear(System.Drawing.Color.White);
            System.Drawing.Font font = new System.Drawing.Font("Verdana", 12, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            // Blue to dark red gradient at an angle of 1.2 degrees across the whole image.
            System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(new System.Drawing.Rectangle(0, 0, image.Width, image.Height), System.Drawing.Color.Blue, System.Drawing.Color.DarkRed, 1.2f, true);
            g.DrawString(checkCode, font, brush, 2, 2);
            g.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Blue), 0, 0, image.Width - 1, image.Height - 1);
            MemoryStream stream = new MemoryStream();
            // Matching compares the encoded GIF bytes, so any change in font, drawing or encoder
            // leaves every code unrecognised.
            image.Save(stream, System.Drawing.Imaging.ImageFormat.Gif);
            return stream.ToArray();
        }
    }
}
