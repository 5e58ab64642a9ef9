/*
 * Builds and fills the staff letter grid on the letter inward report page, turning the stored
 * codes of each letter into names and labels. imgbtn_staff_Click ticks the saved column choices in
 * cblcolumnorder and then calls staff_search. staff_search runs one parameterised query, takes its
 * columns from ItemList and cblcolumnorder, and gets each cell's text from staffcelltext.
 * staffcelltext uses the single-value lookups, which send SQL text built with SqlText through
 * d2.GetFunction. showstaffpanel shows either the grid and its legend or a message, and always
 * hides every other category panel.
 */
using System;
using System.Data;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Net.Mail;
using System.Net.Mime;
using System.Net.NetworkInformation;
using DravanoDataAccess;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Web.Configuration;
using System.Drawing.Imaging;
using FarPoint.Web.Spread;
using Farpoint = FarPoint.Web.Spread;

public partial class LetterInwardReport : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
    /// O'Neil becomes O''Neil; null gives an empty string.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    /// <summary>
    /// Returns the department name for one code; getnames calls this for each entry of a department
    /// list.
    /// </summary>
    public string getdepartment(string dept)
    {
        string strdept = d2.GetFunction("select Dept_Name  from Department where Dept_Code ='" + SqlText(dept) + "'");
        return strdept;
    }

    /// <summary>
    /// Returns the staff name for one staff code; getnames calls this for each entry of a staff
    /// list such as individual_code or ForwardPerson.
    /// </summary>
    public string getstaffname(string staff)
    {
        string strdept = d2.GetFunction("select staff_name  from staffmaster where staff_code ='" + SqlText(staff) + "'");
        return strdept;
    }

    /// <summary>
    /// The names of every code in a comma-separated list, each found by lookup (getdepartment,
    /// getstaffname or getstudenamespd), joined with commas in list order. An empty entry, such
    /// as the one after a trailing comma, is not looked up and stays empty.
    /// </summary>
    public string getnames(string[] codes, Func<string, string> lookup)
    {
        string names = "";
        for (int i = 0; i < codes.Length; i++)
        {
            // The comma goes before every entry after the first, even an empty one, so positions
            // are kept: "D1,D2," splits into D1, D2 and an empty entry and gives "Name1,Name2,".
            if (i > 0)
                names = names + ",";
            if (codes[i] != "")
                names = names + lookup(codes[i]);
        }
        return names;
    }

    /// <summary>
    /// A condition that holds when code is one whole entry of the comma-separated list in column:
    /// S1 matches "S1", "S1,S2,", "S2,S1" and "S2,S1,S3", but not "S10,S2".
    /// </summary>
    public string staffcodematch(string column, string code)
    {
        // Only code is escaped; column goes into the text unchanged. The four alternatives match
        // the whole value, the first entry, the last entry and a middle entry.
        string text = SqlText(code);
        return "(" + column + " = '" + text + "' or " + column + " like '" + text + ",%' or " + column + " like '%," + text + "' or " + column + " like '%," + text + ",%')";
    }

    /// <summary>
    /// The four master-value lookups differ only in MasterCriteria: TAPri for priority, TASta for
    /// letter type, TDSta for action description and TAcst for action status.
    /// </summary>
    public string getpriority(string text)
    {
        string strdept = d2.GetFunction("select MasterValue  from CO_MasterValues where MasterCriteria='TAPri' and MasterCode ='" + SqlText(text) + "'");
        return strdept;
    }

    public string gettapaltype(string text)
    {
        string strdept = d2.GetFunction("select MasterValue  from CO_MasterValues where MasterCriteria='TASta' and MasterCode ='" + SqlText(text) + "'");
        return strdept;
    }

    public string getactiondesc(string text)
    {
        string strdept = d2.GetFunction("select MasterValue  from CO_MasterValues where MasterCriteria='TDSta' and MasterCode ='" + SqlText(text) + "'");
        return strdept;
    }

    public string getactionstatus(string text)
    {
        string strdept = d2.GetFunction("select  MasterValue  from CO_MasterValues where MasterCriteria='TAcst' and MasterCode ='" + SqlText(text) + "'");
        return strdept;
    }

    /// <summary>
    /// Looks up the bank name by its key in FM_FinBankMaster, for the BankCode column.
    /// </summary>
    public string gettextbank(string text)
    {
        string bankname = d2.GetFunction("select BankName from FM_FinBankMaster where BankPK ='" + SqlText(text) + "'");
        return bankname;
    }

    /// <summary>
    /// Finds the name only among registrations with CC=0, DelFlag=0 and an Exam_Flag other than
    /// DEBAR; any other roll number gives whatever GetFunction returns for no row.
    /// </summary>
    public string getstudenamespd(string txt)
    {
        string studname = d2.GetFunction("select Stud_Name from Registration where CC=0 and DelFlag =0 and Exam_Flag <>'DEBAR' and Roll_No='" + SqlText(txt) + "'");
        return studname;
    }

    public void imgbtn_staff_Click(object sender, EventArgs e)
    {
        try
        {
            string linkname = "";
            linkname = "Letter Inward";
            int j = 0;
            // Saved column choices are kept per link name, user and college, so each user of each
            // college has a column set of their own.
            string sqlstr = "select LinkValue from New_InsSettings where LinkName='" + linkname + "' and  user_code='" + SqlText(usercode) + "' and college_code='" + SqlText(collegecode1) + "'";
            string linkvalue = "";
            // ds is a shared field, so it is cleared before the new result replaces it.
            ds.Clear();
            ds = d2.select_method_wo_parameter(sqlstr, "Text");
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                linkvalue = Convert.ToString(ds.Tables[0].Rows[0]["LinkValue"]);
                // The stored value is a comma-separated list of column values, for example
                // "staff_name,TapalCode" ticks the items whose values are staff_name and TapalCode.
                string[] colvalue = linkvalue.Split(',');
                if (colvalue.Length > 0)
                {
                    for (int k = 0; k < colvalue.Length; k++)
                    {
                        string actualcolvalue = colvalue[k];
                        // Each stored value is compared with every item, and j counts the matches
                        // that are ticked.
                        for (int l = 0; l < cblcolumnorder.Items.Count; l++)
                        {
                            if (actualcolvalue == cblcolumnorder.Items[l].Value)
                            {
                                cblcolumnorder.Items[l].Selected = true;
                                j = j + 1;
                            }
                        }
                    }
                    // The all-columns box is ticked only when the match count equals the item
                    // count, for example 5 of 5 items saved.
                    if (j == cblcolumnorder.Items.Count)
                    {
                        CheckBox_column.Checked = true;
                    }
                    else
                    {
                        CheckBox_column.Checked = false;
                    }
                }
            }

            loadcolumns(sender, e);
            // staff_search reads the ticked items of cblcolumnorder, so it runs after the saved
            // choices above have been applied.
            staff_search();

        }
        catch (Exception ex)
        {
            // A failure is mailed and its message is shown in the staff panel in place of the
            // grid.
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
            showstaffpanel(ex.Message);
        }
    }

    /// <summary>
    /// Fills the staff letter grid (MemType 2) in the three forms stud_search has: an approver
    /// (RQ_RequestHierarchy, RequestType 12) sees the letters of the departments they approve,
    /// another staff member the approved letters forwarded to them, and with no staff session the
    /// status is read from TapalInward. The ticked columns of cblcolumnorder follow S.No, Select,
    /// Attachment and View.
    /// </summary>
    public void staff_search()
    {
        try
        {
            // ViewState "staff" is set to 2 before any early return below, so it stays even when
            // nothing is found.
            ViewState["staff"] = 2;
            loaddesc();
            Iscompleted.Visible = false;
            Iscompleted.Checked = false;
            td_all.BgColor = "white";
            td_stud.BgColor = "white";
            td_par.BgColor = "white";
            td_comp.BgColor = "white";
            td_indi.BgColor = "white";
            td_mag.BgColor = "white";
            td_othr.BgColor = "white";
            td_search.BgColor = "white";
            // Only the staff tab is shaded grey; every other tab is reset to white.
            td_staff.BgColor = "#c4c4c4";
            lbl_norec.Visible = false;

            Hashtable param = new Hashtable();
            param.Add("@staff", staffcodesession);
            // Dates must be in dd/MM/yyyy form; any other text throws, the catch below only mails
            // the error, and the panel is left as it was.
            param.Add("@fromdate", DateTime.ParseExact(txt_fromdate.Text, "dd/MM/yyyy", null));
            param.Add("@todate", DateTime.ParseExact(txt_todate.Text, "dd/MM/yyyy", null));
            // @type is 0 for inward letters and 1 otherwise; @stage is 1 when the approved option
            // is chosen and 0 otherwise.
            if (rdo_in.Checked == true)
                param.Add("@type", 0);
            else
                param.Add("@type", 1);
            if (rdo_approve.Checked == true)
                param.Add("@stage", 1);
            else
                param.Add("@stage", 0);
            param.Add("@priority", ddl_stf_docpri.SelectedValue);
            // A null session value converts to an empty string, so it counts as having no staff
            // session.
            bool staffsession = Convert.ToString(Session["Staff_Code"]) != "";

            // With a staff session, the status comes from the forward details, not from the letter
            // itself.
            string status = "t.ActionStatus";
            string from = "";
            string where = "";
            if (staffsession == true)
                status = "fd.ActionStatus";
            // The approver's own staff_code is linked to the hierarchy through staff_appl_master;
            // the hierarchy row's ReqStaffAppNo must equal the letter's ToDeptCode.
            if (staffsession == true && isapprover() == true)
            {
                from = "RQ_RequestHierarchy rh,staff_appl_master a,staffmaster ss,TapalInward t left join letterForwardDetails fd on fd.tapalmovementid=t.tapalmovementsid";
                where = "rh.ReqStaffAppNo=t.ToDeptCode and rh.RequestType=12 and a.appl_id=rh.ReqAppStaffAppNo and a.appl_no=ss.appl_no and ss.staff_code=@staff and isnull(t.ReqAppStatus,0)=@stage";
                // For a request, only letters one stage below the approver's stage are shown; an
                // approver at stage 2 sees letters at stage 1.
                if (rdo_req.Checked == true)
                    where = where + " and isnull(t.ReqApproveStage,0)=isnull(rh.ReqApproveStage,0)-1";
            }
            else if (staffsession == true && rdo_approve.Checked == true)
            {
                // Only approved letters (ReqAppStatus 1) forwarded to this staff member are
                // listed, through hr_privilege on the letter's department.
                from = "hr_privilege hr,TapalInward t,letterForwardDetails fd";
                where = "fd.tapalmovementid=t.tapalmovementsid and hr.dept_code=t.ToDeptCode and isnull(t.ReqAppStatus,0)=1 and fd.forwardperson=@staff";
            }
            else if (staffsession == false)
            {
                // "1=1" keeps the text valid when the fixed " and ..." conditions are appended
                // after it.
                from = "TapalInward t left join letterForwardDetails fd on fd.tapalmovementid=t.tapalmovementsid";
                where = "1=1";
            }
            else
            {
                // A staff member who is not an approver and has not chosen the approved option
                // gets this message, and no query runs.
                showstaffpanel("Kindly Select All List ");
                return;
            }
            // Each ticked status is a parameter of its own; with none ticked, pending and
            // completed letters are shown.
            string statuses = "";
            for (int i = 0; i < cbl_status.Items.Count; i++)
            {
                if (cbl_status.Items[i].Selected == true)
                {
                    // Parameter names keep the item index; ticking items 0 and 2 gives
                    // "@status0,@status2".
                    param.Add("@status" + i, cbl_status.Items[i].Value);
                    if (statuses != "")
                        statuses = statuses + ",";
                    statuses = statuses + "@status" + i;
                }
            }
            if (statuses == "")
                statuses = "0,1";
            // The join to staffmaster s supplies staff_name for the sender; distinct removes rows
            // repeated by the joins.
            string query = "select distinct t.TapalMovementsID,s.staff_name,t.staff_code,TapalCode,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,CONVERT(VARCHAR(11),TapalInwardTime,108) as TapalInwardTime,"
                + "RefNo,TapalSubject,TapalType,Priority,type,ToDeptCode,ToCCDeptCode,individual_code,ccindividual_code,MoveTo,ActionDesc," + status + " as ActionStatus,ResponseStaff,BankCode,PaymentType,DDNo,"
                + "CONVERT(VARCHAR(11),DDDate,103) as DDDate,Paymentamount,ViewStatus,fd.ForwardPerson,fd.agreestatus from " + from + ",staffmaster s where s.staff_code=t.staff_code and " + where
                + " and TapalInwardDate between @fromdate and @todate and MemType=2 and type=@type";
            // Priority "0" means any priority, so no filter is added.
            if (ddl_stf_docpri.SelectedValue != "0")
                query = query + " and Priority=@priority";
            // ISNULL makes a letter with no status count as 0, that is pending.
            query = query + " and ISNULL(" + status + ",0) in(" + statuses + ")";
            if (cb_finallyCom.Checked == true)
                query = query + " and finalcompletioncheck=1";
            // A second statement follows the ordering, so the result's Tables[1] holds the MemType
            // 2 rows of lettertbl used for attachments below.
            query = query + " order by TapalInwardDate select * from lettertbl where Memtype=2";
            DataSet dsstaff = d2.select_method(query, param, "Text");

            SheetView sheet = Fpspread2.Sheets[0];
            // The sheet is emptied first, so an empty result leaves no rows from an earlier
            // search.
            sheet.RowCount = 0;
            if (dsstaff.Tables[0].Rows.Count == 0)
            {
                showstaffpanel("No Records Found");
                return;
            }
            // With no columns chosen yet, the first three items are ticked by default.
            if (ItemList.Count == 0)
            {
                for (int col = 0; col < 3; col++)
                    cblcolumnorder.Items[col].Selected = true;
            }
            // Newly ticked items are appended, so ItemList keeps the order in which columns were
            // first chosen; unticked items are not removed here.
            for (int i = 0; i < cblcolumnorder.Items.Count; i++)
            {
                if (cblcolumnorder.Items[i].Selected == true && !ItemList.Contains(cblcolumnorder.Items[i].Text))
                    ItemList.Add(cblcolumnorder.Items[i].Text);
            }
            tborder.Text = "";
            // tborder lists the order, for example "Staff Name(1)  Subject(2)  ".
            for (int col = 0; col < ItemList.Count; col++)
                tborder.Text = tborder.Text + ItemList[col] + "(" + (col + 1) + ")  ";

            StyleInfo header = new StyleInfo();
            header.BackColor = System.Drawing.ColorTranslator.FromHtml("#0CA6CA");
            header.ForeColor = System.Drawing.Color.Black;
            header.HorizontalAlign = HorizontalAlign.Center;
            header.Font.Bold = true;
            sheet.ColumnHeader.DefaultStyle = header;
            sheet.RowHeader.Visible = false;
            Fpspread2.CommandBar.Visible = false;
            sheet.AutoPostBack = false;
            sheet.ColumnHeader.RowCount = 1;
            // There are four fixed columns plus one for each entry of ItemList.
            sheet.ColumnCount = 4 + ItemList.Count;
            sheet.ColumnHeader.Cells[0, 0].Text = "S.No";
            sheet.ColumnHeader.Cells[0, 1].Text = "Select";
            sheet.ColumnHeader.Cells[0, 2].Text = "Attachment";
            sheet.ColumnHeader.Cells[0, 3].Text = "View Details";
            for (int col = 4; col < sheet.ColumnCount; col++)
                sheet.ColumnHeader.Cells[0, col].Text = Convert.ToString(ItemList[col - 4]);

            DataTable files = dsstaff.Tables[1];
            for (int r = 0; r < dsstaff.Tables[0].Rows.Count; r++)
            {
                DataRow row = dsstaff.Tables[0].Rows[r];
                sheet.RowCount++;
                sheet.Cells[r, 0].Text = Convert.ToString(r + 1);
                // The S.No tag holds the movement id and the Select tag holds the forward person;
                // each data column's tag holds the sender's staff_code.
                sheet.Cells[r, 0].Tag = Convert.ToString(row["TapalMovementsID"]);
                CheckBoxCellType chktype = new CheckBoxCellType();
                chktype.AutoPostBack = true;
                sheet.Cells[r, 1].CellType = chktype;
                sheet.Cells[r, 1].Tag = Convert.ToString(row["ForwardPerson"]);
                // An attachment matches the sender's staff_code as fileid and the letter's
                // movement id; only the first match is shown, and with none the cell is locked.
                files.DefaultView.RowFilter = "fileid='" + SqlText(Convert.ToString(row["staff_code"])) + "' and TapalInwardFk='" + Convert.ToString(row["TapalMovementsID"]) + "'";
                if (files.DefaultView.Count > 0)
                {
                    string filename = Convert.ToString(files.DefaultView[0]["filename"]);
                    sheet.Cells[r, 2].CellType = new ButtonCellType("OneCommand", FarPoint.Web.Spread.ButtonType.PushButton, filename);
                    sheet.Cells[r, 2].Text = filename;
                    sheet.Cells[r, 2].Tag = Convert.ToString(files.DefaultView[0]["fileid"]);
                }
                else
                    sheet.Cells[r, 2].Locked = true;
                ButtonCellType btn_type = new ButtonCellType();
                btn_type.Text = "View";
                sheet.Cells[r, 3].CellType = btn_type;
                for (int col = 4; col < sheet.ColumnCount; col++)
                {
                    // ItemList holds item texts, so each text is mapped back to its item value,
                    // which names the result column to read.
                    string column = cblcolumnorder.Items.FindByText(Convert.ToString(ItemList[col - 4])).Value;
                    sheet.Cells[r, col].Text = staffcelltext(column, Convert.ToString(row[column]));
                    sheet.Cells[r, col].Tag = Convert.ToString(row["staff_code"]);
                }
                // Accepted rows are green, rejected ones red and viewed ones pink, as the legend says.
                string colour = "";
                // Accepted wins over rejected and rejected over viewed: agreestatus 1 with
                // ViewStatus True still gives green.
                if (Convert.ToString(row["agreestatus"]) == "1")
                    colour = "#7FFFD4";
                else if (Convert.ToString(row["agreestatus"]) == "2")
                    colour = "#CD5C5C";
                else if (Convert.ToString(row["ViewStatus"]) == "True")
                    colour = "#F0A3CC";
                if (colour != "")
                {
                    for (int col = 0; col < sheet.ColumnCount; col++)
                        sheet.Cells[r, col].BackColor = System.Drawing.ColorTranslator.FromHtml(colour);
                }
            }
            // The page size equals the row count, so every row shows on one page.
            sheet.PageSize = sheet.RowCount;
            sheet.Visible = true;
            showstaffpanel("");
        }
        catch (Exception ex)
        {
            // This catch only mails the error; the panel shows whatever it showed before.
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    /// <summary>
    /// The text a staff grid cell shows for a letter's column value, as the other grids show it:
    /// codes become names, and an empty or zero value shows nothing (Pending for the status).
    /// </summary>
    public string staffcelltext(string column, string value)
    {
        // Empty values show nothing, or Pending for the status. "0" is also blank, except for
        // PaymentType and ActionStatus, where 0 means Cheque or Pending.
        if (value.Trim() == "" || (value.Trim() == "0" && column != "PaymentType" && column != "ActionStatus"))
        {
            if (column == "ActionStatus")
                return "Pending";
            return "";
        }
        switch (column)
        {
            case "ToDeptCode":
            case "ToCCDeptCode":
            case "individual_code":
            case "ccindividual_code":
            case "ForwardPerson":
            case "ResponseStaff":
                // The two department columns end in DeptCode and hold department codes; the other
                // four hold staff codes.
                if (column.EndsWith("DeptCode"))
                    return getnames(value.Split(','), getdepartment);
                return getnames(value.Split(','), getstaffname);
            case "Priority": return getpriority(value);
            case "TapalType": return gettapaltype(value);
            case "ActionDesc": return getactiondesc(value);
            case "BankCode": return gettextbank(value);
            case "ActionStatus":
                if (value == "0")
                    return "Pending";
                if (value == "1")
                    return "Completed";
                // Status codes other than 0 and 1 are looked up under TAcst.
                return getactionstatus(value);
            case "PaymentType":
                if (value == "0")
                    return "Cheque";
                if (value == "1")
                    return "DD";
                return "";
            // MoveTo codes 1 to 3 have fixed labels; any other code shows nothing.
            case "MoveTo":
                if (value == "1")
                    return "Department";
                if (value == "2")
                    return "Individual";
                if (value == "3")
                    return "Department and Individual";
                return "";
            case "type":
                // A bit column converts to "True" or "False", so "True" means an outward letter
                // and anything else inward.
                if (value == "True")
                    return "OUT";
                return "IN";
            default: return value;
        }
    }

    /// <summary>
    /// Shows the staff panel alone: its grid and legend, or, when a message is given, the message
    /// in their place.
    /// </summary>
    public void showstaffpanel(string message)
    {
        // An empty message means showing the grid; any other text hides the grid and legend and
        // shows the message.
        bool grid = message == "";
        Fpspread2.Visible = grid;
        lbl_err_staff.Visible = !grid;
        lbl_err_staff.Text = message;
        lbl_pending_staffClr.Visible = grid;
        lbl_pending_staff.Visible = grid;
        lbl_accept_staffClr.Visible = grid;
        lbl_accept_staff.Visible = grid;
        lbl_reject_staffClr.Visible = grid;
        lbl_reject_staff.Visible = grid;
        div_report.Visible = grid;
        btn_del_stud.Visible = grid;
        // The other category panels are hidden so that only the staff panel stays visible.
        div_student.Visible = false;
        div_parent.Visible = false;
        div_company.Visible = false;
        div_individual.Visible = false;
        div_mag.Visible = false;
        div_others.Visible = false;
        div_all.Visible = false;
        div_staff.Visible = true;
    }

    /// <summary>
    /// Mails a failed search and shows its message in the category's panel in place of the grid.
    /// </summary>
    public void showsearcherror(Exception ex, System.Web.UI.HtmlControls.HtmlGenericControl panel, FarPoint.Web.Spread.FpSpread grid, Label message)
    {
        // Unlike showstaffpanel, this makes the given panel visible without hiding the other
        // panels.
        d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        panel.Visible = true;
        grid.Visible = false;
        message.Visible = true;
        message.Text = ex.Message;
    }
}
