/*
 * Drives the letter inward report site end to end through the Browser and Db helpers. The tests
 * check that the report page redirects until sign-in, that a college's own master values fill its
 * lists, that logout ends the session, that the category list toggles its controls, and that the
 * date boxes are checked on postback.
 */
using Xunit;

/// <summary>
/// xUnit runs the tests of one collection one after another, so these never run in parallel with
/// other "site" tests.
/// </summary>
[Collection("site")]
public class StartTests
{
    [Fact]
    public void SignInShowsTheReportWithTodayAndTheCollegesLists()
    {
        string college = Db.NewCode();
        // Both rows carry the fresh code in @p0, so Urgent and Filed below can only come from this
        // college's rows.
        Db.Exec("insert into CO_MasterValues (MasterValue,MasterCriteria,CollegeCode) values ('Urgent','TAPri',@p0),('Filed','TAcst',@p0)", college);
        var browser = new Browser().Get("LetterInwardReport.aspx");
        Assert.EndsWith("/Default.aspx", browser.Url);

        browser.SignIn("u" + college, college);
        Assert.EndsWith("/LetterInwardReport.aspx", browser.Url);
        string today = DateTime.Now.ToString("dd/MM/yyyy");
        Assert.Equal(today, browser.Value("txt_fromdate"));
        Assert.Equal(today, browser.Value("txt_todate"));
        Assert.Contains(">Urgent</option>", browser.Page);
        Assert.Contains("for=\"cbl_status_2\">Filed</label>", browser.Page);
        Assert.Equal("--Select--", browser.Value("txt_status"));
        Assert.Contains("<option value=\"59\">", browser.Page);
        Assert.DoesNotContain("<option value=\"60\">", browser.Page);

        // A sign-in with an empty college code is refused and stays on the login page with a
        // prompt.
        var refused = new Browser().SignIn("u" + college, "");
        Assert.EndsWith("/Default.aspx", refused.Url);
        Assert.Contains("Enter the college code", refused.Text);
    }

    [Fact]
    public void LogoutEndsTheSession()
    {
        var browser = new Browser().SignIn("u1", Db.NewCode());
        browser.Click("lb2");
        Assert.EndsWith("/Default.aspx", browser.Url);
        browser.Get("LetterInwardReport.aspx");
        Assert.EndsWith("/Default.aspx", browser.Url);
    }

    [Fact]
    public void CategoryListHidesAndShowsTheCategories()
    {
        var browser = new Browser().SignIn("u1", Db.NewCode());
        Assert.False(browser.Shows("cbl_select"));
        browser.ClickImage("imgbtn_tab");
        Assert.True(browser.Shows("cbl_select"));

        // A null value leaves the checkbox out of the form so it posts as unchecked, and the name
        // sets the postback's event target.
        browser.Post(new() { ["cbl_select$1"] = null }, "cbl_select$1");
        Assert.False(browser.Shows("imgbtn_stud"));
        Assert.False(browser.Shows("txt_stud"));
        Assert.True(browser.Shows("imgbtn_staff"));

        browser.Post(new() { ["cb_selectall"] = null }, "cb_selectall");
        Assert.False(browser.Shows("imgbtn_staff"));
        browser.Post(new() { ["cb_selectall"] = "on" }, "cb_selectall");
        Assert.True(browser.Shows("imgbtn_stud"));
        Assert.True(browser.Shows("txt_stud"));
    }

    [Fact]
    public void DateChecksSetTheDatesBackToToday()
    {
        string today = DateTime.Now.ToString("dd/MM/yyyy");
        var browser = new Browser().SignIn("u1", Db.NewCode());
        // A from date five days ahead and a to date thirty days ahead are both set back to today.
        browser.Post(new() { ["txt_fromdate"] = DateTime.Now.AddDays(5).ToString("dd/MM/yyyy") }, "txt_fromdate");
        Assert.Equal(today, browser.Value("txt_fromdate"));

        browser.Post(new() { ["txt_todate"] = DateTime.Now.AddDays(30).ToString("dd/MM/yyyy") }, "txt_todate");
        Assert.Equal(today, browser.Value("txt_todate"));

        // A date ten days back is kept as posted.
        string earlier = DateTime.Now.AddDays(-10).ToString("dd/MM/yyyy");
        browser.Post(new() { ["txt_fromdate"] = earlier }, "txt_fromdate");
        Assert.Equal(earlier, browser.Value("txt_fromdate"));
    }
}
