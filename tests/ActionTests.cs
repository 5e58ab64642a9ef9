/*
 * Drives the page's action controls over HTTP as a user would. Each test seeds its own rows under
 * a fresh Seed code and signs in through Browser, then chains Click and Post calls; each call
 * posts the whole current form back, so state carries across postbacks. Results are checked both
 * in the rendered HTML and in the database through Db, while the page-method test calls the JSON
 * endpoints with a bare HttpClient.
 */
using System.Text;
using System.Text.Json;
using Xunit;

[Collection("site")]
public class ActionTests
{
    /// <summary>A forwarded staff member's popup on a letter of the seed, where the status lists can be edited.</summary>
    static Browser ForwardedPopup(Seed seed)
    {
        // Seed.Staff adds a staff member with no RQ_RequestHierarchy row, so this user is not the
        // approver.
        string staff = seed.Staff("Forward " + seed.Code);
        int letter = seed.Letter(1, "Statuses " + seed.Code);
        // Letters are seeded with ReqAppStatus 0; setting it to 1, together with the forward row
        // below, lets the forwarded staff member see the letter in the student grid.
        Db.Exec("update TapalInward set ReqAppStatus=1 where TapalMovementsID=@p0", letter);
        Db.Exec("insert into letterForwardDetails (TapalMovementID,ForwardPerson,ActionStatus) values (@p0,@p1,0)", letter, staff);
        // Event argument "0,3" means the first data row, column 3, and in Fpspread1's header
        // (S.No, Select, Attachment, View Details) that is the View Details cell.
        return seed.SignIn(staff).ClickImage("imgbtn_stud").Post(target: "Fpspread1", argument: "0,3");
    }

    [Fact]
    public void StatusValuesAreAddedAndRemoved()
    {
        var seed = new Seed();
        var browser = ForwardedPopup(seed);
        browser.Click("btn_ad").Post(new() { ["txt_description11"] = "Filed " + seed.Code, ["btn_adddesc1"] = "Add" });
        // The option's value must be the MasterCode the add generated under criteria TAcst for
        // this college, so it is read back from the table.
        string code = Convert.ToString(Db.Scalar("select MasterCode from CO_MasterValues where MasterValue=@p0 and MasterCriteria='TAcst' and CollegeCode=@p1", "Filed " + seed.Code, seed.College));
        Assert.Contains("<option value=\"" + code + "\">Filed " + seed.Code + "</option>", browser.Page);

        browser.Click("btn_erroralert2").Click("btn_add1").Post(new() { ["txt_description12"] = "Copy " + seed.Code, ["btn_adddesc2"] = "Add" });
        Assert.Contains(">Copy " + seed.Code + "</option>", browser.Page);

        browser.Click("btn_erroralert2");
        // The empty add runs twice, so the second try must show the same alert, and dismissing it
        // each time must leave the add box (imgdiv4) unrendered; Shows only tests whether the id
        // appears in the HTML.
        for (int attempt = 0; attempt < 2; attempt++)
        {
            browser.Click("btn_ad").Post(new() { ["txt_description11"] = "", ["btn_adddesc1"] = "Add" });
            Assert.True(browser.Shows("panel_erroralert1"));
            Assert.Equal("Enter the description", browser.TextOf("lbl_erroralert1"));
            browser.Click("btn_erroralert1");
            Assert.False(browser.Shows("imgdiv4"));
        }

        // Posting the new code with the list as event target handles the selection first, so
        // btn_min then works on that value.
        browser.Post(new() { ["ddl_viewdetails1"] = code }, "ddl_viewdetails1").Click("btn_min");
        Assert.True(browser.Shows("imgdivcnfm"));
        browser.Click("btn_errorclose_cncl");
        Assert.False(browser.Shows("imgdivcnfm"));
        Assert.Contains(">Filed " + seed.Code + "</option>", browser.Page);
        browser.Click("btn_min").Click("btn_errorclose_cnfm");
        Assert.DoesNotContain(">Filed " + seed.Code + "</option>", browser.Page);
        // ExecuteScalar gives null when the select finds no row, so this proves the
        // CO_MasterValues row itself is gone, not just the option.
        Assert.Null(Db.Scalar("select MasterCode from CO_MasterValues where MasterCode=@p0", code));
    }

    [Fact]
    public void DeleteRemovesTheTickedLettersOnly()
    {
        var seed = new Seed();
        seed.Letter(7, "Keep " + seed.Code, fromName: "Keep " + seed.Code);
        seed.Letter(7, "Drop " + seed.Code, fromName: "Drop " + seed.Code);
        var browser = seed.SignIn().ClickImage("imgbtn_others");
        // Skip(1) drops the header, so FindIndex gives the zero-based data row; with Drop listed
        // second, row is 1 and the tick posts field Fpspread7$c1_1, column 1 being Select.
        int row = browser.Grid("Fpspread7").Skip(1).ToList().FindIndex(cells => cells.Contains("Drop " + seed.Code));
        browser.Post(new() { ["Fpspread7$c" + row + "_1"] = "on" }, "Fpspread7", "check").Click("btn_del_stud");
        Assert.True(browser.Shows("Div7"));
        Assert.Equal("You Want To Delete This Record", browser.TextOf("Label3"));
        // By the time Div7 shows, only the ticked letter's row is gone and the other is still
        // there.
        Assert.Null(Db.Scalar("select TapalMovementsID from TapalInward where FromName=@p0", "Drop " + seed.Code));
        Assert.NotNull(Db.Scalar("select TapalMovementsID from TapalInward where FromName=@p0", "Keep " + seed.Code));
        browser.Click("btn_cls_cnmf");
        Assert.False(browser.Shows("Div7"));
    }

    [Fact]
    public void ExcelSendsTheGridInViewUnderTheReportName()
    {
        var seed = new Seed();
        seed.Letter(7, "Excel " + seed.Code, fromName: "Council " + seed.Code);
        var browser = seed.SignIn().ClickImage("imgbtn_others");
        browser.Post(new() { ["txt_excelname"] = "", ["btn_Excel"] = "x" });
        Assert.Equal("Please Enter Your Report Name", browser.TextOf("lbl_norec"));
        browser.Post(new() { ["txt_excelname"] = "Letters", ["btn_Excel"] = "x" });
        Assert.Equal("application/vnd.ms-excel", browser.Response.Content.Headers.ContentType.MediaType);
        // ContentDisposition is null when the header does not parse into the typed value, so the
        // raw header values are joined instead.
        Assert.Contains("Letters.xls", browser.Response.Content.Headers.ContentDisposition?.ToString() ?? string.Join(";", browser.Response.Content.Headers.GetValues("Content-Disposition")));
        // Page holds the response body, so the export must carry the grid as HTML table cells.
        Assert.Contains("<td>Council " + seed.Code + "</td>", browser.Page);
    }

    [Fact]
    public void PrintShowsTheGridUnderItsHeaderAndStartsPrinting()
    {
        var seed = new Seed();
        seed.Letter(7, "Print " + seed.Code, fromName: "Council " + seed.Code);
        var browser = seed.SignIn().ClickImage("imgbtn_others").Click("btn_printmaster");
        // Only the text from the print view on is checked, so the ordinary grid above it cannot
        // satisfy the asserts; if the view is missing, IndexOf gives -1 and Substring throws.
        string view = browser.Page.Substring(browser.Page.IndexOf("class=\"printview\""));
        Assert.Contains("<h3>Letter Document Inward Report</h3>", view);
        Assert.Contains("Council " + seed.Code, view);
        Assert.Contains("window.print();", view);
    }

    [Fact]
    public void PageMethodsReturnTheMatchingNames()
    {
        var seed = new Seed();
        Db.Exec("insert into hrdept_master values (@p0,'Office',@p0); insert into desig_master values (@p0,'Clerk'); update staff_appl_master set dept_code=@p0, desig_code=@p0 where appl_no=@p1", seed.Code, "A" + seed.Code);
        Db.Exec("insert into Degree values (@p0,@p0,@p0); insert into course values (@p0,'B.Sc'); insert into Department (Dept_Code,Dept_Name) values (@p0,'Office'); update Registration set degree_code=@p0 where App_No=@p1", seed.Code, seed.StudentApp);
        seed.Letter(4, "Names " + seed.Code, fromName: "Zeta" + seed.Code + " Ltd");
        seed.Letter(6, "Names " + seed.Code, magazine: "Zeta" + seed.Code + " Monthly");
        // There is no cookie container and no sign-in, so the page methods must answer without a
        // session.
        var http = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8080/") };
        string[] Call(string method, string prefix)
        {
            var body = new StringContent(JsonSerializer.Serialize(new { prefixText = prefix }), Encoding.UTF8, "application/json");
            string json = http.PostAsync("LetterInwardReport.aspx/" + method, body).Result.Content.ReadAsStringAsync().Result;
            // ASP.NET AJAX wraps a page method's result in a "d" property, here an array of names.
            return JsonDocument.Parse(json).RootElement.GetProperty("d").EnumerateArray().Select(name => name.GetString()).ToArray();
        }
        Assert.Equal(new[] { "Student " + seed.Code }, Call("Getstudname", "Student " + seed.Code));
        Assert.Equal(new[] { "R" + seed.Code }, Call("Getrno", "R" + seed.Code));
        Assert.Equal(new[] { "Parent " + seed.Code }, Call("Getparentname", "Parent " + seed.Code));
        Assert.Equal(new[] { "Approver " + seed.Code }, Call("Getstaff", "Approver " + seed.Code));
        // "prover ..." matches "Approver ..." only as a substring. Getstaffname therefore matches
        // inside names, while Getstaff, which returns nothing for the same text below, matches
        // from the start.
        Assert.Equal(new[] { "Approver " + seed.Code }, Call("Getstaffname", "prover " + seed.Code));
        Assert.Empty(Call("Getstaff", "prover " + seed.Code));
        Assert.Equal(new[] { "Zeta" + seed.Code + " Ltd" }, Call("getcompname", "Zeta" + seed.Code));
        Assert.Equal(new[] { "Zeta" + seed.Code + " Monthly" }, Call("getmagname", "Zeta" + seed.Code));
        Assert.Empty(Call("getothers", "Zeta" + seed.Code));
    }
}
