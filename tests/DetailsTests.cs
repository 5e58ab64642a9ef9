/*
 * Checks the details popup that a grid row opens. A postback on the row's details cell renders
 * grid Fpspread8, whose rows are flattened into one list of cell texts so the asserts don't depend
 * on cell positions. The tests also cover downloading an attachment from its cell and the
 * forward-then-accept workflow between approver and staff, checked both on the page and in the
 * letter tables.
 */
using Xunit;

[Collection("site")]
public class DetailsTests
{
    [Fact]
    public void ViewShowsTheLetterInThePopupAndCloseHidesIt()
    {
        var seed = new Seed();
        int letter = seed.Letter(1, "Details " + seed.Code);
        seed.Attach(letter, "memo" + seed.Code + ".txt", new byte[] { 1 }, "text/plain");
        string second = seed.Staff("Second " + seed.Code);
        Db.Exec("insert into staffmaster (staff_code,staff_name,appl_no) values (@p0,@p1,'B')", "G" + seed.Code, "Third " + seed.Code);
        // MoveTo '2' with three comma-separated staff codes; the popup must show their names
        // joined by commas in the same order.
        Db.Exec("update TapalInward set MoveTo='2', individual_code=@p1 where TapalMovementsID=@p0", letter, seed.Approver + "," + second + ",G" + seed.Code);
        var browser = seed.SignIn().ClickImage("imgbtn_stud");
        browser.Post(target: "Fpspread1", argument: "0,3");
        Assert.True(browser.Shows("popview"));
        var details = browser.Grid("Fpspread8").SelectMany(row => row).ToList();
        Assert.Contains("Approver " + seed.Code + ",Second " + seed.Code + ",Third " + seed.Code, details);
        Assert.Contains("Student " + seed.Code, details);
        Assert.Contains("Details " + seed.Code, details);
        Assert.Contains("memo" + seed.Code + ".txt", details);
        browser.ClickImage("imagebtnpop1");
        Assert.False(browser.Shows("popview"));
    }

    [Fact]
    public void CompanyViewShowsTheSenderThroughItsOwnBuilder()
    {
        var seed = new Seed();
        seed.Letter(4, "Company details " + seed.Code, fromName: "Firm " + seed.Code);
        var browser = seed.SignIn().ClickImage("imgbtn_company");
        // Column 2 of the company grid opens the same Fpspread8 details that column 3 of the
        // student grid does.
        browser.Post(target: "Fpspread4", argument: "0,2");
        var details = browser.Grid("Fpspread8").SelectMany(row => row).ToList();
        Assert.Contains("Firm " + seed.Code, details);
        Assert.Contains("Company details " + seed.Code, details);
    }

    [Fact]
    public void AttachmentDownloadsTheStoredFile()
    {
        var seed = new Seed();
        int letter = seed.Letter(1, "Download " + seed.Code);
        byte[] data = { 37, 80, 68, 70, 0, 255, 7 };
        seed.Attach(letter, "scan" + seed.Code + ".pdf", data, "application/pdf");
        var browser = seed.SignIn().ClickImage("imgbtn_stud");
        // Column 2 of the student grid is its Attachment cell, and the response is the stored file
        // under its saved content type.
        browser.Post(target: "Fpspread1", argument: "0,2");
        Assert.Equal("application/pdf", browser.Response.Content.Headers.ContentType.MediaType);
        // The bytes are compared one by one, so any text re-encoding of the file would fail the
        // test.
        Assert.Equal(data, browser.Response.Content.ReadAsByteArrayAsync().Result);

        // A fresh sign-in is needed because Page now holds the file instead of the form, so Post
        // would find no fields to send.
        browser = seed.SignIn().ClickImage("imgbtn_stud").Post(target: "Fpspread1", argument: "0,3");
        var row = browser.Grid("Fpspread8").FindIndex(cells => cells.Contains("scan" + seed.Code + ".pdf"));
        // The popup event takes the row found in the parsed grid less three: a file in parsed row
        // 9 posts "6,0".
        browser.Post(target: "Fpspread8", argument: (row - 3) + ",0");
        Assert.Equal(data, browser.Response.Content.ReadAsByteArrayAsync().Result);
    }

    [Fact]
    public void ApproverForwardsAndTheForwardedStaffAccepts()
    {
        var seed = new Seed();
        Db.Exec("insert into CO_MasterValues (MasterValue,MasterCriteria,CollegeCode) values ('Original','TDSta',@p0)", seed.College);
        string forwarded = seed.Staff("Forward " + seed.Code);
        int letter = seed.Letter(1, "Workflow " + seed.Code);
        // Adds a second type-12 hierarchy row for the same staff, with ReqAppStaffAppNo set to the
        // code times ten (12345 gives 123450); the count check below still expects one forward
        // row.
        Db.Exec("insert into RQ_RequestHierarchy (RequestType,ReqStaffAppNo,ReqAppStaffAppNo,ReqApproveStage) values (12,@p0,@p1,1)", seed.Code, Convert.ToInt32(seed.Code) * 10);

        var approver = seed.SignIn().ClickImage("imgbtn_stud").Post(target: "Fpspread1", argument: "0,3");
        approver.Post(new() { ["txt_viewdetails4"] = "Forward " + seed.Code, ["btn_pop1go"] = "Forward" });
        Assert.Equal("Saved Successfully", approver.TextOf("Label1"));
        Assert.Equal(1, Convert.ToInt32(Db.Scalar("select ReqAppStatus from TapalInward where TapalMovementsID=@p0", letter)));
        Assert.Equal(forwarded, Db.Scalar("select ForwardPerson from letterForwardDetails where TapalMovementID=@p0", letter));
        Assert.Equal(1, Convert.ToInt32(Db.Scalar("select count(*) from letterForwardDetails where TapalMovementID=@p0", letter)));

        // The forwarded staff member sees the letter now that forwarding set ReqAppStatus to 1.
        var staff = seed.SignIn(forwarded).ClickImage("imgbtn_stud").Post(target: "Fpspread1", argument: "0,3");
        staff.Post(new() { ["ddl_viewdetails1"] = "1" }, "ddl_viewdetails1");
        staff.Post(new() { ["agree"] = "Radio_accept" }, "Radio_accept");
        // ToString throws here if the TDSta row seeded above is missing.
        string original = Db.Scalar("select MasterCode from CO_MasterValues where MasterCriteria='TDSta' and CollegeCode=@p0", seed.College).ToString();
        staff.Post(new() { ["ddl_viewdetails2"] = original, ["btn_pop1go"] = "Save" });
        Assert.Equal("Saved Successfully", staff.TextOf("Label1"));
        staff.Click("btn_erroralert");
        // Accepting marks the row with the #7FFFD4 background that the student grid gives letters
        // whose forward row has agreestatus 1.
        Assert.Contains("background-color:#7FFFD4", staff.Page);
        Assert.Equal(1, Convert.ToInt32(Db.Scalar("select agreestatus from letterForwardDetails where TapalMovementID=@p0", letter)));
    }
}
