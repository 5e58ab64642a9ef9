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

    public static void Exec(string sql, params object[] values) => Scalar(sql, values);

    public static object Scalar(string sql, params object[] values)
    {
        using var connection = new MySqlConnection(Connection);
        connection.Open();
        using var command = new MySqlCommand(sql, connection);
        for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("@p" + i, values[i]);
        return command.ExecuteScalar();
    }
}

/// <summary>Seeds the rows a search needs, each under codes of its own.</summary>
public sealed class Seed
{
    public readonly string Code = Db.NewCode();
    public string College => Code;
    public string User => "u" + Code;
    /// <summary>The staff member who approves the letters sent to department Code (RequestType 12).</summary>
    public string Approver => "S" + Code;
    public string StudentApp => "AP" + Code;

    public Seed()
    {
        Db.Exec("insert into staffmaster (staff_code,staff_name,appl_no) values (@p0,@p1,@p2)", Approver, "Approver " + Code, "A" + Code);
        Db.Exec("insert into staff_appl_master (appl_no,appl_id,appl_name) values (@p0,@p1,@p2)", "A" + Code, Code, "Approver " + Code);
        Db.Exec("insert into RQ_RequestHierarchy (RequestType,ReqStaffAppNo,ReqAppStaffAppNo,ReqApproveStage) values (12,@p0,@p0,1)", Code);
        Db.Exec("insert into Registration (App_No,Roll_No,Stud_Name) values (@p0,@p1,@p2)", StudentApp, "R" + Code, "Student " + Code);
        Db.Exec("insert into applyn (app_no,stud_name,parent_name) values (@p0,@p1,@p2)", StudentApp, "Student " + Code, "Parent " + Code);
    }

    /// <summary>A letter of this MemType to department Code and to the approver, dated today unless daysAgo; returns its id.</summary>
    public int Letter(int memType, string subject, int daysAgo = 0, string fromName = null, string magazine = null, string staffCode = null)
    {
        Db.Exec("insert into TapalInward (TapalCode,TapalInwardDate,TapalInwardTime,MemType,type,App_No,staff_code,FromName,MagazineName,ToDeptCode,individual_code,TapalSubject,ReqAppStatus,ReqApproveStage,ViewStatus) " +
            "values (@p0,@p1,'10:30:00',@p2,0,@p3,@p4,@p5,@p6,@p7,@p8,@p9,0,0,0)", "T" + Code, DateTime.Today.AddDays(-daysAgo), memType,
            memType is 1 or 3 ? StudentApp : null, staffCode, fromName, magazine, Code, Approver + ",", subject);
        return Convert.ToInt32(Db.Scalar("select max(TapalMovementsID) from TapalInward where TapalSubject=@p0", subject));
    }

    /// <summary>A file stored for a letter, as the student grid looks it up (file id = the student's App_No).</summary>
    public void Attach(int letter, string filename, byte[] data, string type)
    {
        Db.Exec("insert into lettertbl values (@p0,@p1,@p2,@p3,1,@p0,@p4,@p5)", StudentApp, filename, data, type, letter.ToString(), DateTime.Today);
    }

    /// <summary>A staff member of department Code who is no approver; returns the staff code.</summary>
    public string Staff(string name)
    {
        string code = "F" + Code;
        Db.Exec("insert into staffmaster (staff_code,staff_name,appl_no) values (@p0,@p1,'B')", code, name);
        Db.Exec("insert into hr_privilege values (@p0,@p0)", Code);
        return code;
    }

    public Browser SignIn(string staff = null) => new Browser().SignIn(User, College, staff ?? Approver);
}

/// <summary>A browser: keeps cookies and posts the form back with its hidden and current fields.</summary>
public sealed class Browser
{
    readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() })
    { BaseAddress = new Uri("http://127.0.0.1:8080/") };
    public string Url { get; private set; }
    public string Page { get; private set; }
    public HttpResponseMessage Response { get; private set; }

    public Browser Get(string url) => Read(client.GetAsync(url).Result);

    Browser Read(HttpResponseMessage response)
    {
        Response = response;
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
            if (type is "checkbox" or "radio" && !tag.Contains("checked") || tag.Contains("disabled=")) continue;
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
        return Read(client.PostAsync(Url, new FormUrlEncodedContent(fields)).Result);
    }

    public Browser Click(string button) => Post(new() { [button] = "x" });

    public Browser ClickImage(string button) => Post(new() { [button + ".x"] = "1", [button + ".y"] = "1" });

    public string Value(string name)
    {
        var input = Regex.Matches(Page, "<input[^>]*>").FirstOrDefault(m => Attr(m.Value, "name") == name);
        return input == null ? null : Attr(input.Value, "value");
    }

    /// <summary>The rows of a grid as cell texts (a button cell gives its label), header rows first; null when not shown.</summary>
    public List<string[]> Grid(string id)
    {
        var table = Regex.Match(Page, "<div id=\"" + id + "\"[^>]*>.*?</table>", RegexOptions.Singleline);
        if (!table.Success) return null;
        return Regex.Matches(table.Value, "<tr>(.*?)</tr>", RegexOptions.Singleline).Select(row =>
            Regex.Matches(row.Groups[1].Value, "<t[hd][^>]*>(.*?)</t[hd]>", RegexOptions.Singleline).Select(cell =>
            {
                string text = WebUtility.HtmlDecode(Regex.Replace(cell.Groups[1].Value, "<[^>]+>", "")).Trim();
                return text != "" ? text : Attr(cell.Groups[1].Value, "value") ?? "";
            }).ToArray()).ToList();
    }

    public string TextOf(string id)
    {
        var m = Regex.Match(Page, "id=\"" + id + "\"[^>]*>([^<]*)");
        return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
    }

    public bool Shows(string id) => Page.Contains("id=\"" + id + "\"");

    /// <summary>The page's visible text, tags stripped.</summary>
    public string Text => WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(Page, "<script.*?</script>|<style.*?</style>", "", RegexOptions.Singleline), "<[^>]+>", " "));
}
