using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using DravanoDataAccess;

using Farpoint = FarPoint.Web.Spread;
using FarPoint.Web.Spread;
using AjaxControlToolkit;

using System.Security.Cryptography;

public partial class LetterInwardReport : System.Web.UI.Page
{
    int tt;
    # region Since hw paananathula
    int count, i;
    static int btnflag;
    bool check = false;
    bool Cellclick = false;
    #endregion
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // The page cannot run without a college in session, so it redirects to the login page
            // before any other session value is read.
            if (Session["collegecode"] == null)
                Response.Redirect("~/Default.aspx");

            #region Since hw paananathula
            // These session values are read with ToString, so a missing key throws here and is
            // caught below, which leaves the page unloaded rather than half bound.
            usercode = Session["usercode"].ToString();
            { collegecode1 = Session["collegecode"].ToString(); }
            singleuser = Session["single_user"].ToString();
            group_user = Session["group_code"].ToString();
            collegecode1 = Session["collegecode"].ToString();
            staffcodesession = Session["Staff_Code"].ToString();

            #endregion
            // Defaults and list contents are set only on the first request; on postback the
            // controls keep the user's choices from view state.
            if (!IsPostBack)
            {
                loaddoc();
                // Dates use the dd/MM/yyyy form, and any code that parses these boxes must use the
                // same format. The readonly attribute leaves the calendar extender as the only way
                // to change them.
                txt_fromdate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
                txt_fromdate.Attributes.Add("readonly", "readonly");
                txt_todate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
                txt_popviewdate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
                txt_popviewdate.Attributes.Add("readonly", "readonly");
                txt_todate.Attributes.Add("readonly", "readonly");
                // The view time uses a 24-hour clock, while the search time lists use 12 hours
                // with a separate AM/PM list.
                txt_viewtime.Text = System.DateTime.Now.ToString("HH:mm:ss");
                Fpspread1.Visible = false;
                loaddesc();
                binddept();

                div_student.Visible = false;
                lbl_err.Visible = false;
                div_staff.Visible = false;
                Fpspread2.Visible = false;
                div_parent.Visible = false;
                Fpspread3.Visible = false;
                div_company.Visible = false;
                Fpspread4.Visible = false;
                div_individual.Visible = false;
                Fpspread5.Visible = false;
                div_mag.Visible = false;
                Fpspread6.Visible = false;
                div_others.Visible = false;
                Fpspread7.Visible = false;
                Fpspread9.Visible = false;
                div_all.Visible = false;

                lbl_err_other.Visible = false;
                lbl_err_mag.Visible = false;
                lbl_err_indi.Visible = false;
                lbl_err_comp.Visible = false;
                lbl_err_parent.Visible = false;
                lbl_err_staff.Visible = false;
                lbl_err_stud.Visible = false;

                popup_select.Visible = false;

                selectallsenders();

                cb_selectall.Checked = true;


                div_report.Visible = false;
                lbl_norec.Visible = false;
                // Both the row and column counts are reset so that no grid from an earlier layout
                // is shown before a search runs.
                Fpspread1.Sheets[0].RowCount = 0;
                Fpspread1.Sheets[0].ColumnCount = 0;

                loadhour();
                loadsecond();
                loadminits();
                // These item lists and indexes are cleared on the first load so each new visit
                // starts with no saved column choices.
                ItemList.Clear();
                Itemindex.Clear();
                ItemList_stud.Clear();
                Itemindex_stud.Clear();

                ItemList_par.Clear();
                Itemindex_par.Clear();
                ItemList_comp.Clear();
                Itemindex_comp.Clear();
                ItemList_indi.Clear();
                ItemList_mag.Clear();
                Itemindex_mag.Clear();
                ItemList_othr.Clear();
                Itemindex_othr.Clear();
                ItemList_all.Clear();
                Itemindex_all.Clear();
                Itemindex_indi.Clear();
                btn_del_stud.Visible = false;
                loaddesc();
                loaddesc1();
                access();
                bindcollege();
                timevalue();
                loadstatus();
            }


        }

        catch (Exception ex)
        {
            // Any failure in loading is reported by mail with the college code and is not shown to
            // the user.
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }
    public void lb2_Click(object sender, EventArgs e)
    {
        // Abandon, Clear, SignOut and the redirect together end both the session and the forms
        // login. Passing false to Redirect lets the request finish instead of aborting the thread.
        Session.Abandon();
        Session.Clear();
        Session.RemoveAll();
        System.Web.Security.FormsAuthentication.SignOut();
        Response.Redirect("~/Default.aspx", false);
    }
    public void loadhour()
    {
        try
        {
            ddl_hour.Items.Clear();
            ddl_endhour.Items.Clear();
            for (int hr = 1; hr <= 12; hr++)
            {
                ddl_hour.Items.Add(Convert.ToString(hr));
                ddl_endhour.Items.Add(Convert.ToString(hr));
                // Setting the selection inside the loop leaves the last item, 12, selected once
                // the loop ends.
                ddl_hour.SelectedIndex = ddl_hour.Items.Count - 1;
                ddl_endhour.SelectedIndex = ddl_endhour.Items.Count - 1;
            }
        }
        catch
        { }
    }
    public void loadsecond()
    {
        ddl_seconds.Items.Clear();
        ddl_endsecnonds.Items.Clear();
        // The loop runs from 0 to 59, so 60 items are added. Single digits get a leading zero, so
        // 5 becomes "05".
        for (int sec = 0; sec <= 59; sec++)
        {
            string s = Convert.ToString(sec);
            if (s.Length == 1)
            {
                s = "0" + s;
            }
            ddl_seconds.Items.Add(Convert.ToString(s));
            ddl_endsecnonds.Items.Add(Convert.ToString(s));

        }
    }
    public void loadminits()
    {
        ddl_minits.Items.Clear();
        ddl_endminit.Items.Clear();
        // Minutes run from 00 to 59 and use the same two-digit padding.
        for (int M = 0; M <= 59; M++)
        {
            string m = Convert.ToString(M);
            if (m.Length == 1)
            {
                m = "0" + m;
            }
            ddl_minits.Items.Add(m);
            ddl_endminit.Items.Add(m);
        }
    }
    protected void btn_time_Click(object sender, EventArgs e)
    {

    }
    protected void cb_all_CheckedChanged(object sender, EventArgs e)
    {
        if (cb_selectall.Checked == true)
        {
            for (int i = 0; i < cbl_select.Items.Count; i++)
            {
                cbl_select.Items[i].Selected = true;
            }
        }
        else
        {
            for (int i = 0; i < cbl_select.Items.Count; i++)
            {
                cbl_select.Items[i].Selected = false;
            }
        }
        // showsenderfilters runs after every item has been set, so it sees the final selection.
        showsenderfilters();
    }

    /// <summary>
    /// Fills the priority list from the 'TAPri' master values of the college, after "All" ("0"),
    /// which the searches read as no priority filter.
    /// </summary>
    public void loaddoc()
    {
        ddl_stf_docpri.Items.Clear();
        Hashtable param = new Hashtable();
        param.Add("@college", collegecode1);
        DataSet dsdoc = d2.select_method("select MasterCode,MasterValue from CO_MasterValues where MasterCriteria='TAPri' and CollegeCode=@college order by MasterValue", param, "Text");
        ddl_stf_docpri.DataSource = dsdoc;
        ddl_stf_docpri.DataTextField = "MasterValue";
        ddl_stf_docpri.DataValueField = "MasterCode";
        ddl_stf_docpri.DataBind();
        ddl_stf_docpri.Items.Insert(0, new ListItem("All", "0"));
    }

    /// <summary>
    /// Fills the status filter with the action statuses a letter can hold: Pending ("0"),
    /// Completed ("1") and the college's 'TAcst' values. None is ticked, which the searches read
    /// as pending or completed, and txt_status shows "--Select--".
    /// </summary>
    public void loadstatus()
    {
        cbl_status.Items.Clear();
        cbl_status.Items.Add(new ListItem("Pending", "0"));
        cbl_status.Items.Add(new ListItem("Completed", "1"));
        Hashtable param = new Hashtable();
        param.Add("@college", collegecode1);
        DataSet dsstatus = d2.select_method("select MasterCode,MasterValue from CO_MasterValues where MasterCriteria='TAcst' and CollegeCode=@college", param, "Text");
        for (int row = 0; row < dsstatus.Tables[0].Rows.Count; row++)
            cbl_status.Items.Add(new ListItem(Convert.ToString(dsstatus.Tables[0].Rows[row]["MasterValue"]), Convert.ToString(dsstatus.Tables[0].Rows[row]["MasterCode"])));
        cb_status.Checked = false;
        txt_status.Text = "--Select--";
    }

    /// <summary>Fills the college list with the signed-in college.</summary>
    public void bindcollege()
    {
        Hashtable param = new Hashtable();
        param.Add("@college", collegecode1);
        ddl_collegename2.DataSource = d2.select_method("select collname,college_code from collinfo where college_code=@college", param, "Text");
        ddl_collegename2.DataTextField = "collname";
        ddl_collegename2.DataValueField = "college_code";
        ddl_collegename2.DataBind();
    }

    /// <summary>
    /// Sets the time range lists from midnight (12:00 AM, as loadhour leaves the start) to the
    /// current time.
    /// </summary>
    public void timevalue()
    {
        DateTime now = DateTime.Now;
        ddl_timeformate.SelectedValue = "AM";
        ddl_endhour.SelectedValue = now.ToString("%h");
        ddl_endminit.SelectedValue = now.ToString("mm");
        ddl_endsecnonds.SelectedValue = now.ToString("ss");
        ddl_endformate.SelectedValue = now.ToString("tt");
    }

    /// <summary>
    /// Sets the stage choice from the signed-in staff member's rights: one who approves inward
    /// letters (RQ_RequestHierarchy, RequestType 12) starts on the requested letters; any other
    /// sees the approved ones only. Letters start on inward.
    /// </summary>
    public void access()
    {
        bool approver = isapprover();
        rdo_req.Enabled = approver;
        rdo_req.Checked = approver;
        rdo_approve.Checked = !approver;
        rdo_in.Checked = true;
    }

    /// <summary>Whether the signed-in staff member approves inward letters (RQ_RequestHierarchy, RequestType 12).</summary>
    public bool isapprover()
    {
        Hashtable param = new Hashtable();
        param.Add("@staff", staffcodesession);
        DataSet dsaccess = d2.select_method("select rh.ReqStaffAppNo from staff_appl_master a,staffmaster s,RQ_RequestHierarchy rh where a.appl_no=s.appl_no and s.staff_code=@staff and rh.RequestType=12 and rh.ReqAppStaffAppNo=a.appl_id", param, "Text");
        return dsaccess.Tables[0].Rows.Count > 0;
    }

    /// <summary>
    /// Go: runs the search of each category ticked in cbl_select (items 0 All .. 7 Others), each
    /// through its button's handler, and shows the panels of the ticked categories only.
    /// </summary>
    public void view()
    {
        EventHandler[] searches = { imgbtn_all_Click, imgbtn_stud_Click, imgbtn_staff_Click, imgbtn_parents_Click, imgbtn_company_Click, imgbtn_individual_Click, imgbtn_magazine_Click, imgbtn_others_Click };
        HtmlGenericControl[] panels = { div_all, div_student, div_staff, div_parent, div_company, div_individual, div_mag, div_others };
        for (int sel = 0; sel < panels.Length; sel++)
        {
            if (cbl_select.Items[sel].Selected == true)
                searches[sel](btn_go, EventArgs.Empty);
        }
        for (int sel = 0; sel < panels.Length; sel++)
            panels[sel].Visible = cbl_select.Items[sel].Selected;
    }

    /// <summary>
    /// Shows the letter on the active row of the grid whose View button was pressed in the
    /// details grid Fpspread8, through that grid's builder; the student, staff and others grids
    /// go through the all grid's builder.
    /// </summary>
    public void view_details()
    {
        string grid = Request.Form[postEventSourceID];
        if (grid == "Fpspread3")
            view_fpspd3();
        else if (grid == "Fpspread4")
            view_fpspd4();
        else if (grid == "Fpspread5")
            view_fpspd5();
        else if (grid == "Fpspread6")
            view_fpspd6();
        else
            view_fpspd9((FpSpread)FindControl(grid));
    }
}
