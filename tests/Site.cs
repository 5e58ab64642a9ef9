using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;
using MySqlConnector;
using Xunit;

/// <summary>Starts the site with start.sh once for all tests and stops it at the end.</summary>
public sealed class SiteFixture : IDisposable
{
    public static readonly string Root = FindRoot();

    public SiteFixture() { Run("start.sh"); }

    public void Dispose() { Run("start.sh stop"); }

    static string FindRoot()
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "start.sh"))) dir = Path.GetDirectoryName(dir);
        return dir;
    }

    static void Run(string args)
    {
        var start = new ProcessStartInfo("bash", args) { WorkingDirectory = Root, RedirectStandardOutput = true, RedirectStandardError = true };
        using var process = Process.Start(start);
        string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
        process.WaitForExit();
        if (process.ExitCode != 0) throw new Exception("start.sh failed: " + output);
    }
}

[CollectionDefinition("site")]
public sealed class SiteCollection : ICollectionFixture<SiteFixture> { }

/// <summary>Seeds and reads rows with parameterized SQL.</summary>
public static class Db
{
    const string Connection = "Server=127.0.0.1;Port=3307;Database=erp;User ID=erp;Password=erp";
    static int next = new Random().Next(10000, 90000);

    /// <summary>A code no other test uses, for the college, user, staff and letter keys a test seeds.</summary>
    public static string NewCode() => Interlocked.Increment(ref next).ToString();

    public static void Exec(string sql, params object[] values)
    {
        using var connection = new MySqlConnection(Connection);
        connection.Open();
        using var command = new MySqlCommand(sql, connection);
        for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("@p" + i, values[i]);
        command.ExecuteNonQuery();
    }

    public static object Scalar(string sql, params object[] values)
    {
        using var connection = new MySqlConnection(Connection);
        connection.Open();
        using var command = new MySqlCommand(sql, connection);
        for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("@p" + i, values[i]);
        return command.ExecuteScalar();
    }
}

/// <summary>A browser: keeps cookies and posts the form back with its hidden and current fields.</summary>
public sealed class Browser
{
    readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() })
    { BaseAddress = new Uri("http://127.0.0.1:8080/") };
    public string Url { get; private set; }
    public string Page { get; private set; }
    public HttpResponseMessage Response { get; private set; }

    public Browser Get(string url)
    {
        Response = client.GetAsync(url).Result;
        Url = Response.RequestMessage.RequestUri.ToString();
        Page = Response.Content.ReadAsStringAsync().Result;
        return this;
    }

    public Browser SignIn(string user, string college, string staff = "")
    {
        Get("Default.aspx");
        return Post(new() { ["txt_user"] = user, ["txt_college"] = college, ["txt_staff"] = staff, ["btn_login"] = "Sign in" });
    }

    /// <summary>The form's fields as a browser would post them: inputs, ticked boxes, selected options.</summary>
    public Dictionary<string, string> Fields()
    {
        var fields = new Dictionary<string, string>();
        foreach (Match input in Regex.Matches(Page, "<input[^>]*>"))
        {
            string tag = input.Value, name = Attr(tag, "name"), type = Attr(tag, "type") ?? "text";
            if (name == null || type is "submit" or "button" or "image") continue;
            if (type is "checkbox" or "radio" && !tag.Contains("checked")) continue;
            fields[name] = Attr(tag, "value") ?? (type is "checkbox" or "radio" ? "on" : "");
        }
        foreach (Match select in Regex.Matches(Page, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
        {
            var options = Regex.Matches(select.Groups[2].Value, "<option([^>]*)value=\"([^\"]*)\"");
            var chosen = options.FirstOrDefault(o => o.Groups[1].Value.Contains("selected")) ?? options.FirstOrDefault();
            if (chosen != null) fields[WebUtility.HtmlDecode(select.Groups[1].Value)] = WebUtility.HtmlDecode(chosen.Groups[2].Value);
        }
        return fields;
    }

    static string Attr(string tag, string name)
    {
        var m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
        return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
    }

    /// <summary>Posts the form back with the changes given; a null value leaves a field out (an unticked box).</summary>
    public Browser Post(Dictionary<string, string> changes = null, string target = "", string argument = "")
    {
        var fields = Fields();
        fields["__EVENTTARGET"] = target;
        fields["__EVENTARGUMENT"] = argument;
        foreach (var change in changes ?? new())
            if (change.Value == null) fields.Remove(change.Key); else fields[change.Key] = change.Value;
        Response = client.PostAsync(Url, new FormUrlEncodedContent(fields)).Result;
        Url = Response.RequestMessage.RequestUri.ToString();
        Page = Response.Content.ReadAsStringAsync().Result;
        return this;
    }

    public Browser Click(string button) => Post(new() { [button] = "x" });

    public Browser ClickImage(string button) => Post(new() { [button + ".x"] = "1", [button + ".y"] = "1" });

    /// <summary>The value of the input with this name.</summary>
    public string Value(string name)
    {
        var input = Regex.Matches(Page, "<input[^>]*>").FirstOrDefault(m => Attr(m.Value, "name") == name);
        return input == null ? null : Attr(input.Value, "value");
    }

    public bool Shows(string id) => Page.Contains("id=\"" + id + "\"");

    /// <summary>The page's visible text, tags stripped.</summary>
    public string Text => WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(Page, "<script.*?</script>|<style.*?</style>", "", RegexOptions.Singleline), "<[^>]+>", " "));
}
