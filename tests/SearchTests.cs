/*
 * Tests each category tab of the letter search. Each test seeds letters of one MemType for its own
 * department code, plus decoys of another kind or dated 40 days back. It opens the tab by its
 * image button and checks which rows the grid lists: 1 student (Fpspread1), 2 staff, 3 parent, 4
 * company, 5 individual, 6 magazine and 7 others (Fpspread7), with all kinds together in
 * Fpspread9. Later tests cover searching again, the Go category checklist and the saved column
 * chooser.
 */
using Xunit;

[Collection("site")]
public class SearchTests
{
    /// <summary>The data rows' cells of a grid (the header row left out).</summary>
    static List<string[]> Rows(Browser browser, string grid) => browser.Grid(grid).Skip(1).ToList();

    /// <summary>
    /// row.Contains compares whole cells, not substrings: "Firm 123" matches only a cell whose
    /// trimmed text is exactly that.
    /// </summary>
    static bool Lists(Browser browser, string grid, string text) => Rows(browser, grid).Any(row => row.Contains(text));

    [Fact]
    public void AllShowsEveryKindWithItsMemberType()
    {
        var seed = new Seed();
        // The apostrophe checks that a quote in the sender's name reaches the grid intact.
        seed.Letter(4, "All company " + seed.Code, fromName: "Firm's " + seed.Code);
        seed.Attach(seed.Letter(1, "All student " + seed.Code), "all" + seed.Code + ".txt", new byte[] { 1 }, "text/plain");
        // A letter dated forty days back must not be listed, so the tab's default date filter is
        // in force.
        seed.Letter(4, "All old " + seed.Code, daysAgo: 40);
        var browser = seed.SignIn().ClickImage("imgbtn_all");
        var rows = Rows(browser, "Fpspread9");
        // The All grid has a member type column that names each letter's kind, here Company.
        Assert.Contains(rows, row => row.Contains("All company " + seed.Code) && row.Contains("Firm's " + seed.Code) && row.Contains("Company"));
        Assert.Contains(rows, row => row.Contains("All student " + seed.Code) && row.Contains("Student"));
        Assert.DoesNotContain(rows, row => row.Contains("All old " + seed.Code));
    }

    [Fact]
    public void StudentShowsTheApproversStudentLetters()
    {
        var seed = new Seed();
        seed.Letter(1, "Stud " + seed.Code);
        seed.Letter(4, "Stud other kind " + seed.Code, fromName: "Firm " + seed.Code);
        seed.Letter(1, "Stud old " + seed.Code, daysAgo: 40);
        var browser = seed.SignIn().ClickImage("imgbtn_stud");
        // Four fixed columns come before the chosen data columns, and Student Name is the first of
        // those.
        Assert.Equal(new[] { "S.No", "Select", "Attachment", "View Details", "Student Name" }, browser.Grid("Fpspread1")[0].Take(5));
        var rows = Rows(browser, "Fpspread1");
        // Exactly one row is expected: other tests' letters go to other department codes, and the
        // memType 4 and 40-day decoys are left out.
        Assert.Single(rows);
        Assert.Contains("Student " + seed.Code, rows[0]);
        Assert.Contains("Stud " + seed.Code, rows[0]);
        Assert.Equal("Pending", browser.TextOf("lbl_pending_stud"));
    }

    [Fact]
    public void StudentShowsANonApproverTheApprovedLettersForwardedToThem()
    {
        var seed = new Seed();
        string staff = seed.Staff("Clerk");
        int forwarded = seed.Letter(1, "Forwarded " + seed.Code);
        seed.Letter(1, "Not forwarded " + seed.Code);
        // Both letters become approved, so the forward row is the only difference between them.
        Db.Exec("update TapalInward set ReqAppStatus=1 where ToDeptCode=@p0", seed.Code);
        Db.Exec("insert into letterForwardDetails (TapalMovementID,ForwardPerson,ActionStatus,agreestatus) values (@p0,@p1,0,1)", forwarded, staff);
        var browser = seed.SignIn(staff);
        browser.ClickImage("imgbtn_stud");
        var rows = Rows(browser, "Fpspread1");
        Assert.Single(rows);
        Assert.Contains("Forwarded " + seed.Code, rows[0]);
        // agreestatus 1 on the forward row gives that row the #7FFFD4 background.
        Assert.Contains("background-color:#7FFFD4", browser.Page);
    }

    [Fact]
    public void StaffShowsTheStaffLettersWithTheSendersName()
    {
        var seed = new Seed();
        string sender = "W" + seed.Code;
        Db.Exec("insert into staffmaster (staff_code,staff_name,appl_no) values (@p0,@p1,'B')", sender, "Sender " + seed.Code);
        // The grid resolves the letter's staff_code to that staff member's staffmaster name, and
        // that name is what row 0 must contain.
        seed.Letter(2, "Staff letter " + seed.Code, staffCode: sender);
        seed.Letter(4, "Company letter " + seed.Code, fromName: "Firm " + seed.Code);
        var browser = seed.SignIn().ClickImage("imgbtn_staff");
        var rows = Rows(browser, "Fpspread2");
        Assert.Single(rows);
        Assert.Contains("Sender " + seed.Code, rows[0]);
        Assert.Contains("Staff letter " + seed.Code, rows[0]);
    }

    [Fact]
    public void ParentShowsTheLettersAddressedToTheStaffMember()
    {
        var seed = new Seed();
        // Seed.Letter sets App_No only for MemType 1 and 3, so this parent letter links to the
        // seeded student, whose name the row shows.
        seed.Letter(3, "Parent letter " + seed.Code);
        seed.Letter(5, "Not a parent " + seed.Code, fromName: "Someone " + seed.Code);
        var browser = seed.SignIn().ClickImage("imgbtn_parents");
        var rows = Rows(browser, "Fpspread3");
        Assert.Single(rows);
        Assert.Contains("Student " + seed.Code, rows[0]);
    }

    [Fact]
    public void CompanyShowsTheCompanyLetters()
    {
        var seed = new Seed();
        seed.Letter(4, "Company letter " + seed.Code, fromName: "Firm " + seed.Code);
        seed.Letter(7, "Others letter " + seed.Code, fromName: "Council " + seed.Code);
        var browser = seed.SignIn().ClickImage("imgbtn_company");
        Assert.True(Lists(browser, "Fpspread4", "Firm " + seed.Code));
        Assert.False(Lists(browser, "Fpspread4", "Council " + seed.Code));
    }

    [Fact]
    public void IndividualShowsTheIndividualsLetters()
    {
        var seed = new Seed();
        seed.Letter(5, "Individual letter " + seed.Code, fromName: "Person " + seed.Code);
        seed.Letter(5, "Old individual " + seed.Code, daysAgo: 40, fromName: "Old person " + seed.Code);
        int last = seed.Letter(5, "Last " + seed.Code, fromName: "Last " + seed.Code);
        int longer = seed.Letter(5, "Longer " + seed.Code, fromName: "Longer " + seed.Code);
        // With code 12345 the approver is S12345, and plain letters hold "S12345," in
        // individual_code. "X1,S12345" puts the code last without a comma and is listed, while
        // "S123459," begins with the code but is a different code and is not listed, so codes are
        // matched whole.
        Db.Exec("update TapalInward set individual_code=@p1 where TapalMovementsID=@p0", last, "X1," + seed.Approver);
        Db.Exec("update TapalInward set individual_code=@p1 where TapalMovementsID=@p0", longer, seed.Approver + "9,");
        var browser = seed.SignIn().ClickImage("imgbtn_individual");
        Assert.True(Lists(browser, "Fpspread5", "Person " + seed.Code));
        Assert.False(Lists(browser, "Fpspread5", "Old person " + seed.Code));
        Assert.True(Lists(browser, "Fpspread5", "Last " + seed.Code));
        Assert.False(Lists(browser, "Fpspread5", "Longer " + seed.Code));
    }

    [Fact]
    public void MagazineShowsTheMagazines()
    {
        var seed = new Seed();
        seed.Letter(6, "Magazine letter " + seed.Code, magazine: "Journal " + seed.Code);
        var browser = seed.SignIn().ClickImage("imgbtn_magazine");
        Assert.True(Lists(browser, "Fpspread6", "Journal " + seed.Code));
    }

    [Fact]
    public void OthersShowsTheOtherLetters()
    {
        var seed = new Seed();
        seed.Letter(7, "Others letter " + seed.Code, fromName: "Council " + seed.Code);
        seed.Letter(4, "Company letter " + seed.Code, fromName: "Firm " + seed.Code);
        var browser = seed.SignIn().ClickImage("imgbtn_others");
        Assert.True(Lists(browser, "Fpspread7", "Council " + seed.Code));
        Assert.False(Lists(browser, "Fpspread7", "Firm " + seed.Code));
    }

    [Fact]
    public void NoRecordsFoundWhenNothingMatches()
    {
        var seed = new Seed();
        var browser = seed.SignIn().ClickImage("imgbtn_others");
        // When nothing is found, the grid's div is not rendered, so Grid gives null.
        Assert.Null(browser.Grid("Fpspread7"));
        Assert.Equal("No Records Found", browser.TextOf("lbl_err_other"));
    }

    [Fact]
    public void SearchRunsThePanelInViewAgain()
    {
        var seed = new Seed();
        var browser = seed.SignIn().ClickImage("imgbtn_company");
        Assert.Null(browser.Grid("Fpspread4"));
        // This letter is seeded after the tab was opened, so only a fresh query from Image_search
        // can list it.
        seed.Letter(4, "Late letter " + seed.Code, fromName: "Late firm " + seed.Code);
        browser.ClickImage("Image_search");
        Assert.True(Lists(browser, "Fpspread4", "Late firm " + seed.Code));
    }

    [Fact]
    public void GoShowsTheTickedCategoriesOnly()
    {
        var seed = new Seed();
        seed.Letter(1, "Go student " + seed.Code);
        seed.Letter(4, "Go company " + seed.Code, fromName: "Go firm " + seed.Code);
        var browser = seed.SignIn().ClickImage("imgbtn_tab");
        // Null values remove the fields, which unticks items 0, 2, 3, 5, 6 and 7 and leaves 1 and
        // 4 ticked. The post names item 7 as event target, so the list's change is handled before
        // Go.
        var unticked = new[] { 0, 2, 3, 5, 6, 7 }.ToDictionary(i => "cbl_select$" + i, i => (string)null);
        browser.Post(unticked, "cbl_select$7").Click("btn_go");
        Assert.True(Lists(browser, "Fpspread1", "Go student " + seed.Code));
        Assert.True(Lists(browser, "Fpspread4", "Go firm " + seed.Code));
        Assert.False(browser.Shows("div_all"));
        Assert.False(browser.Shows("div_others"));
    }

    [Fact]
    public void ColumnChooserSetsTheColumnsTheirOrderAndIsSaved()
    {
        var seed = new Seed();
        seed.Letter(1, "Columns " + seed.Code);
        var browser = seed.SignIn().ClickImage("imgbtn_stud");
        // 17 columns = the four fixed columns + the 13 column names of the default list checked
        // below.
        Assert.Equal(17, browser.Grid("Fpspread1")[0].Length);
        // Opening the tab stores this default column list for the user under 'Letter Inward
        // student'.
        Assert.Equal("Stud_Name,TapalInwardDate,TapalInwardTime,TapalCode,RefNo,TapalSubject,TapalType,Priority,type,ToDeptCode,MoveTo,ActionDesc,ActionStatus",
            Db.Scalar("select LinkValue from New_InsSettings where LinkName='Letter Inward student' and user_code=@p0", seed.User));

        browser.Click("LinkButton8");
        // Ticks item 5, then item 2, each in its own postback. The order box numbers the columns
        // in the order they were ticked after Student Name, and the grid header after the four
        // fixed columns follows that order.
        browser.Post(new() { ["cblcolumnorder0$5"] = "TapalSubject" }, "cblcolumnorder0$5");
        browser.Post(new() { ["cblcolumnorder0$2"] = "TapalInwardTime" }, "cblcolumnorder0$2");
        Assert.Equal("Student Name(1)  Subject(2)  Time(3)", browser.Value("tborder0").Trim());
        browser.ClickImage("Image_search");
        Assert.Equal(new[] { "Student Name", "Subject", "Time" }, browser.Grid("Fpspread1")[0].Skip(4));

        // Ticking CheckBox_column0 brings all 17 columns back.
        browser.Post(new() { ["CheckBox_column0"] = "on" }, "CheckBox_column0").ClickImage("Image_search");
        Assert.Equal(17, browser.Grid("Fpspread1")[0].Length);

        var again = seed.SignIn().ClickImage("imgbtn_stud");
        // A new sign-in still shows CheckBox_column0 ticked, so the choice is stored and not
        // merely kept in the posted form.
        Assert.Contains("name=\"CheckBox_column0\" checked", again.Page.Replace(" onclick", "").Replace("type=\"checkbox\" ", ""));

        // Unticks item 1 and reticks all three times, then unticks and reticks item 5; after all
        // this toggling the order box must still number Subject.
        for (int round = 0; round < 3; round++)
            again.Post(new() { ["cblcolumnorder0$1"] = null }, "cblcolumnorder0$1").Post(new() { ["CheckBox_column0"] = "on" }, "CheckBox_column0");
        again.Post(new() { ["cblcolumnorder0$5"] = null }, "cblcolumnorder0$5");
        again.Post(new() { ["cblcolumnorder0$5"] = "TapalSubject" }, "cblcolumnorder0$5");
        Assert.Contains("Subject(", again.Value("tborder0"));
    }
}
