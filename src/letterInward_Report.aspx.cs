using System;
using System.Data;
using System.Collections.Generic;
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
    private static string SqlText(string value)
    {
        // Doubling each single quote keeps a value with an apostrophe, such as O'Brien, inside the
        // quoted SQL literal. A null value becomes an empty literal, so the lookup matches no row
        // rather than failing.
        return value == null ? "" : value.Replace("'", "''");
    }

    public string getdepartment(string dept)
    {
        string strdept = d2.GetFunction("select Dept_Name  from Department where Dept_Code ='" + SqlText(dept) + "'");
        return strdept;
    }

    public string getstaffname(string staff)
    {
        string strdept = d2.GetFunction("select staff_name  from staffmaster where staff_code ='" + SqlText(staff) + "'");
        return strdept;
    }

    /// <summary>
    /// Priority labels come from the TAPri master values. The sibling lookups differ only in
    /// criteria: TASta, TDSta and TAcst.
    /// </summary>
    public string gettext(string text)
    {
        string strdept = d2.GetFunction("select MasterValue  from CO_MasterValues where MasterCriteria='TAPri' and MasterCode ='" + SqlText(text) + "'");
        return strdept;
    }

    public string gettext1(string text)
    {
        string strdept = d2.GetFunction("select MasterValue  from CO_MasterValues where MasterCriteria='TASta' and MasterCode ='" + SqlText(text) + "'");
        return strdept;
    }

    public string gettextpop(string text)
    {
        string strdept = d2.GetFunction("select MasterValue  from CO_MasterValues where MasterCriteria='TDSta' and MasterCode ='" + SqlText(text) + "'");
        return strdept;
    }

    public string gettextpopact(string text)
    {
        string strdept = d2.GetFunction("select  MasterValue  from CO_MasterValues where MasterCriteria='TAcst' and MasterCode ='" + SqlText(text) + "'");
        return strdept;
    }

    public string gettextbank(string text)
    {
        string bankname = d2.GetFunction("select BankName from FM_FinBankMaster where BankPK ='" + SqlText(text) + "'");
        return bankname;
    }

    public string getstudenamespd(string txt)
    {
        // Only rows with CC and DelFlag at zero and an exam flag other than DEBAR match, so a roll
        // number outside that set yields no name.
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
            // The saved column choice is stored per user and per college under the fixed link
            // name, and only the first matching row is read.
            string sqlstr = "select LinkValue from New_InsSettings where LinkName='" + linkname + "' and  user_code='" + SqlText(usercode) + "' and college_code='" + SqlText(collegecode1) + "'";
            string linkvalue = "";
            ds.Clear();
            ds = d2.select_method_wo_parameter(sqlstr, "Text");
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                linkvalue = Convert.ToString(ds.Tables[0].Rows[0]["LinkValue"]);
                // The stored value is a comma-separated list of column values, for example "1,3,4"
                // ticks the items whose values are 1, 3 and 4.
                string[] colvalue = linkvalue.Split(',');
                if (colvalue.Length > 0)
                {
                    for (int k = 0; k < colvalue.Length; k++)
                    {
                        string actualcolvalue = colvalue[k].ToString();
                        for (int l = 0; l < cblcolumnorder.Items.Count; l++)
                        {
                            if (actualcolvalue == cblcolumnorder.Items[l].Value)
                            {
                                cblcolumnorder.Items[l].Selected = true;
                                // j counts matches, so a repeated entry in the saved list counts
                                // twice. "Select all" is ticked only when the count equals the
                                // item count.
                                j = j + 1;
                            }
                        }
                    }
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

            // The columns are loaded after the saved ticks are restored, and this also happens
            // when no saved row exists.
            loadcolumns(sender, e);
            staff_search();

        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Fills the staff letter grid (MemType 2, the sender in staffmaster) for the chosen date
    /// range, direction, stage, priority and status, in the three forms stud_search has: an
    /// approver under RQ_RequestHierarchy (RequestType 12) sees the letters of the departments
    /// they approve; another signed-in staff member sees, in the approved stage only, the letters
    /// forwarded to them; with no staff session the status is read from TapalInward. Columns 0 to 3
    /// are S.No, Select, Attachment and View; the ticked columns of cblcolumnorder follow.
    /// </summary>
    public void staff_search()
    {
        try
        {
            ViewState["staff"] = 2;
            loaddesc();
            Iscompleted.Visible = false;
            Iscompleted.Checked = false;
            foreach (HtmlTableCell cell in new[] { td_all, td_stud, td_par, td_comp, td_indi, td_mag, td_othr, td_search })
                cell.BgColor = "white";
            td_staff.BgColor = "#c4c4c4";
            lbl_norec.Visible = false;

            Hashtable param = new Hashtable();
            param.Add("@staff", staffcodesession);
            param.Add("@fromdate", DateTime.ParseExact(txt_fromdate.Text, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture));
            param.Add("@todate", DateTime.ParseExact(txt_todate.Text, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture));
            param.Add("@type", rdo_in.Checked ? 0 : 1);
            param.Add("@stage", rdo_approve.Checked ? 1 : 0);
            param.Add("@priority", ddl_stf_docpri.SelectedValue);
            bool approver = IsApprover();
            bool staffsession = Session["Staff_Code"] != null && Convert.ToString(Session["Staff_Code"]) != "";

            string status = staffsession ? "fd.ActionStatus" : "t.ActionStatus";
            string from, where;
            if (staffsession && approver)
            {
                from = "RQ_RequestHierarchy rh,staff_appl_master a,staffmaster ss,TapalInward t left join letterForwardDetails fd on fd.tapalmovementid=t.tapalmovementsid";
                where = "rh.ReqStaffAppNo=t.ToDeptCode and rh.RequestType=12 and a.appl_id=rh.ReqAppStaffAppNo and a.appl_no=ss.appl_no and ss.staff_code=@staff and isnull(t.ReqAppStatus,0)=@stage"
                    + (rdo_req.Checked ? " and isnull(t.ReqApproveStage,0)=isnull(rh.ReqApproveStage,0)-1" : "");
            }
            else if (staffsession && rdo_approve.Checked)
            {
                from = "hr_privilege hr,TapalInward t,letterForwardDetails fd";
                where = "fd.tapalmovementid=t.tapalmovementsid and hr.dept_code=t.ToDeptCode and isnull(t.ReqAppStatus,0)=1 and fd.forwardperson=@staff";
            }
            else if (!staffsession)
            {
                from = "TapalInward t left join letterForwardDetails fd on fd.tapalmovementid=t.tapalmovementsid";
                where = "1=1";
            }
            else
            {
                StaffMessage("Kindly Select All List ");
                return;
            }
            List<string> statuses = new List<string>();
            foreach (ListItem item in cbl_status.Items)
                if (item.Selected)
                {
                    param.Add("@status" + statuses.Count, item.Value);
                    statuses.Add("@status" + statuses.Count);
                }
            string query = "select distinct t.TapalMovementsID,s.staff_name,t.staff_code,TapalCode,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,CONVERT(VARCHAR(11),TapalInwardTime,108) as TapalInwardTime,"
                + "RefNo,TapalSubject,TapalType,Priority,type,ToDeptCode,ToCCDeptCode,individual_code,ccindividual_code,MoveTo,ActionDesc," + status + " as ActionStatus,ResponseStaff,BankCode,PaymentType,DDNo,"
                + "CONVERT(VARCHAR(11),DDDate,103) as DDDate,Paymentamount,ViewStatus,fd.ForwardPerson,fd.agreestatus from " + from + ",staffmaster s where s.staff_code=t.staff_code and " + where
                + " and TapalInwardDate between @fromdate and @todate and MemType=2 and type=@type"
                + (ddl_stf_docpri.SelectedValue != "0" ? " and Priority=@priority" : "")
                + " and ISNULL(" + status + ",0) in(" + (statuses.Count > 0 ? string.Join(",", statuses) : "0,1") + ")"
                + (cb_finallyCom.Checked ? " and finalcompletioncheck=1" : "")
                + " order by TapalInwardDate select * from lettertbl where Memtype=2";
            DataSet dsstaff = d2.select_method(query, param, "Text");

            FarPoint.Web.Spread.SheetView sheet = Fpspread2.Sheets[0];
            sheet.RowCount = 0;
            if (dsstaff.Tables[0].Rows.Count == 0)
            {
                StaffMessage("No Records Found");
                return;
            }
            lbl_err_staff.Visible = false;
            StaffLegend(true);
            if (ItemList.Count == 0)
                for (int col = 0; col < 3; col++)
                    cblcolumnorder.Items[col].Selected = true;
            foreach (ListItem item in cblcolumnorder.Items)
                if (item.Selected && !ItemList.Contains(item.Text))
                    ItemList.Add(item.Text);
            tborder.Text = "";
            for (int col = 0; col < ItemList.Count; col++)
                tborder.Text += ItemList[col] + "(" + (col + 1) + ")  ";

            FarPoint.Web.Spread.StyleInfo header = new FarPoint.Web.Spread.StyleInfo();
            header.BackColor = System.Drawing.ColorTranslator.FromHtml("#0CA6CA");
            header.ForeColor = System.Drawing.Color.Black;
            header.HorizontalAlign = HorizontalAlign.Center;
            header.Font.Bold = true;
            sheet.ColumnHeader.DefaultStyle = header;
            sheet.RowHeader.Visible = false;
            Fpspread2.CommandBar.Visible = false;
            sheet.AutoPostBack = false;
            sheet.ColumnHeader.RowCount = 1;
            sheet.ColumnCount = 4 + ItemList.Count;
            string[] fixedcolumns = { "S.No", "Select", "Attachment", "View Details" };
            for (int col = 0; col < sheet.ColumnCount; col++)
                sheet.ColumnHeader.Cells[0, col].Text = col < 4 ? fixedcolumns[col] : Convert.ToString(ItemList[col - 4]);

            DataTable files = dsstaff.Tables[1];
            foreach (DataRow row in dsstaff.Tables[0].Rows)
            {
                int r = sheet.RowCount++;
                sheet.Cells[r, 0].Text = Convert.ToString(r + 1);
                sheet.Cells[r, 0].Tag = Convert.ToString(row["TapalMovementsID"]);
                sheet.Cells[r, 1].CellType = new FarPoint.Web.Spread.CheckBoxCellType { AutoPostBack = true };
                sheet.Cells[r, 1].Tag = Convert.ToString(row["ForwardPerson"]);
                files.DefaultView.RowFilter = "fileid='" + Convert.ToString(row["staff_code"]).Replace("'", "''") + "' and TapalInwardFk='" + Convert.ToString(row["TapalMovementsID"]) + "'";
                if (files.DefaultView.Count > 0)
                {
                    string filename = Convert.ToString(files.DefaultView[0]["filename"]);
                    sheet.Cells[r, 2].CellType = new FarPoint.Web.Spread.ButtonCellType("OneCommand", FarPoint.Web.Spread.ButtonType.PushButton, filename);
                    sheet.Cells[r, 2].Text = filename;
                    sheet.Cells[r, 2].Tag = Convert.ToString(files.DefaultView[0]["fileid"]);
                }
                else
                    sheet.Cells[r, 2].Locked = true;
                sheet.Cells[r, 3].CellType = new FarPoint.Web.Spread.ButtonCellType { Text = "View" };
                for (int col = 4; col < sheet.ColumnCount; col++)
                {
                    string column = cblcolumnorder.Items.FindByText(Convert.ToString(ItemList[col - 4])).Value;
                    sheet.Cells[r, col].Text = StaffCellText(column, Convert.ToString(row[column]));
                    sheet.Cells[r, col].Tag = Convert.ToString(row["staff_code"]);
                }
                string agree = Convert.ToString(row["agreestatus"]);
                System.Drawing.Color colour = agree == "1" ? System.Drawing.ColorTranslator.FromHtml("#7FFFD4") : agree == "2" ? System.Drawing.ColorTranslator.FromHtml("#CD5C5C")
                    : Convert.ToString(row["ViewStatus"]) == "True" ? System.Drawing.ColorTranslator.FromHtml("#F0A3CC") : System.Drawing.Color.Empty;
                for (int col = 0; col < sheet.ColumnCount; col++)
                    sheet.Cells[r, col].BackColor = colour;
            }
            sheet.PageSize = sheet.RowCount;
            sheet.Visible = true;
            Fpspread2.Visible = true;
            btn_del_stud.Visible = true;
            div_report.Visible = true;
            ShowStaffPanel();
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    /// <summary>The text a staff grid cell shows for a letter's column value, as the other grids show it.</summary>
    string StaffCellText(string column, string value)
    {
        if (value.Trim() == "" || value.Trim() == "0" && column != "PaymentType" && column != "ActionStatus")
            return column == "ActionStatus" ? "Pending" : "";
        switch (column)
        {
            case "ToDeptCode":
            case "ToCCDeptCode":
                return string.Join(",", value.Split(',').Select(code => code == "" ? "" : getdepartment(code)));
            case "individual_code":
            case "ccindividual_code":
            case "ForwardPerson":
            case "ResponseStaff":
                return string.Join(",", value.Split(',').Select(code => code == "" ? "" : getstaffname(code)));
            case "Priority": return gettext(value);
            case "TapalType": return gettext1(value);
            case "ActionDesc": return gettextpop(value);
            case "BankCode": return gettextbank(value);
            case "ActionStatus": return value == "0" ? "Pending" : value == "1" ? "Completed" : gettextpopact(value);
            case "PaymentType": return value == "0" ? "Cheque" : value == "1" ? "DD" : "";
            case "MoveTo": return value == "1" ? "Department" : value == "2" ? "Individual" : value == "3" ? "Department and Individual" : "";
            case "type": return value == "True" ? "OUT" : "IN";
            default: return value;
        }
    }

    /// <summary>Shows the staff panel with a message in place of the grid.</summary>
    void StaffMessage(string text)
    {
        Fpspread2.Visible = false;
        lbl_err_staff.Visible = true;
        lbl_err_staff.Text = text;
        StaffLegend(false);
        ShowStaffPanel();
    }

    void StaffLegend(bool visible)
    {
        foreach (Label label in new[] { lbl_pending_staffClr, lbl_pending_staff, lbl_accept_staffClr, lbl_accept_staff, lbl_reject_staffClr, lbl_reject_staff })
            label.Visible = visible;
        div_report.Visible = visible;
        btn_del_stud.Visible = visible;
    }

    void ShowStaffPanel()
    {
        foreach (HtmlGenericControl panel in new[] { div_student, div_parent, div_company, div_individual, div_mag, div_others, div_all })
            panel.Visible = false;
        div_staff.Visible = true;
    }
}
