/*
 * Builds a grid report of inward letters that are joined to Registration and applyn, read for a
 * chosen date range, direction and view status, and, when the session holds a staff code, limited
 * to letters that name that staff member. One SQL string holding two selects is run through
 * d2.select_method. The first result table gives one grid row per letter, and the second is
 * filtered row by row to find an attached file. Fpspread3 always has four fixed columns followed
 * by one column per entry in ItemList_par, which the ticked items of cblcolumnorder1 fill before
 * any row is drawn; hat2 pairs each entry's text with the result column it reads. Coded values are
 * turned into names by the page's lookup helpers, and div_parent is left visible on every path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web;
using System.Web.UI;
using System.Data.SqlClient;
using DravanoDataAccess;

public partial class LetterInwardReport : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Rebuilds the grid on each call from page controls and the Session entry Staff_Code, and adds
    /// to page-level state such as hat2, ItemList_par and count, which this method does not clear
    /// first.
    /// </summary>
    public void parent_search()
    {
        // Only the td_par tab cell gets the grey background; every other tab cell is set back to
        // white so that a single tab looks selected.
        td_stud.BgColor = "white";
        td_staff.BgColor = "white";
        td_par.BgColor = "#c4c4c4";

        td_comp.BgColor = "white";
        td_indi.BgColor = "white";
        td_mag.BgColor = "white";
        td_othr.BgColor = "white";
        td_search.BgColor = "white";
        lbl_norec.Visible = false;

        // The column headers take a centred, black-on-blue default style before any header text is
        // written.
        Fpspread3.Sheets[0].Visible = true;
        FarPoint.Web.Spread.StyleInfo stylehead = new FarPoint.Web.Spread.StyleInfo();
        stylehead.BackColor = System.Drawing.ColorTranslator.FromHtml("#0CA6CA");
        stylehead.ForeColor = System.Drawing.Color.Black;
        stylehead.HorizontalAlign = HorizontalAlign.Center;
        Fpspread3.ActiveSheetView.ColumnHeader.DefaultStyle = stylehead;

        // PageSize is set here from the old row count and set again after the rows are added,
        // where the final count keeps every row on one page.
        Fpspread3.Sheets[0].PageSize = Fpspread3.Sheets[0].RowCount;
        Fpspread3.Sheets[0].RowHeader.Visible = false;

        Fpspread3.CommandBar.Visible = false;
        Fpspread3.Sheets[0].AutoPostBack = false;

        // Rows are cleared before the query runs, so the no-records path below leaves an empty
        // grid instead of rows from an earlier search.
        Fpspread3.Sheets[0].RowCount = 0;

        string fromhour = ddl_hour.SelectedItem.Text;
        string fromminit = ddl_minits.SelectedItem.Text;
        string fromtimeformate = ddl_timeformate.SelectedItem.Text;

        string endturnhour = ddl_endhour.SelectedItem.Text;
        string endturnminit = ddl_endminit.SelectedItem.Text;
        string endtimeformate = ddl_endformate.SelectedItem.Text;

        string starttime = fromhour + ":" + fromminit + ":" + fromtimeformate;
        string endtime = endturnhour + ":" + endturnminit + ":" + endtimeformate;

        // The date boxes are read as day/month/year text. Splitting on '/' gives [day, month,
        // year], and the pieces are joined again month first before Convert.ToDateTime, so
        // dd/MM/yyyy becomes MM/dd/yyyy. Text with fewer than two slashes throws
        // IndexOutOfRangeException at the indexing below.
        string frdate = txt_fromdate.Text;
        string[] frdate1 = frdate.Split('/');

        string todate = txt_todate.Text;
        string[] todate2 = todate.Split('/');


        // The main query filters MemType by this value, and the lettertbl select hard-codes the
        // same 3 in its own text.
        int fyear1 = 3;

        DateTime fromdate = new DateTime();
        DateTime todate3 = new DateTime();


        // Both bounds carry midnight as their time and go into the SQL between clause as
        // MM/dd/yyyy strings.
        fromdate = Convert.ToDateTime(frdate1[1] + '/' + frdate1[0] + '/' + frdate1[2]);
        todate3 = Convert.ToDateTime(todate2[1] + '/' + todate2[0] + '/' + todate2[2]);

        // The type filter of the query receives 0 when rdo_in is checked and 1 otherwise, through
        // tt.
        if (rdo_in.Checked)
        {
            tt = 0;
        }
        else
        {
            tt = 1;
        }

        string qry = "";
        string Status = "";
        // SelectedValueList builds the status text from cbl_status. When the list has no items, or
        // its result trims to empty, Status falls back to "0". The text is placed inside in('...')
        // unchanged, so its own format decides which ViewStatus values match, with null ViewStatus
        // compared as 0.
        if (cbl_status.Items.Count > 0)
            Status = Convert.ToString(SelectedValueList(cbl_status));
        if (Status.Trim() == "")
            Status = "0";
        // With a staff code in the session, the query keeps only letters where staffcodematch
        // accepts that code in individual_code or in ccindividual_code. Without one, every letter
        // in range is returned. Apart from that filter, the two queries differ only in the order
        // of their columns.
        if (Session["Staff_Code"] != null && Session["Staff_Code"] != "")
        {
            string staffCode = Session["Staff_Code"].ToString();
            // The two selects are sent as one string. The code reads the first result table as the
            // letter rows, joined through App_No, with dates converted by style 103 to dd/mm/yyyy
            // text and times by style 108 to hh:mi:ss. It reads the second table as the lettertbl
            // rows that supply attachments.
            qry = "select distinct ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,DDNo,BankCode,BranchName,ViewStatus,t.App_No, r.Stud_Name,r.Roll_No,a.parent_name,ActionDesc,ActionStatus,PaymentType,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,Paymentamount,TapalMovementsID,CONVERT(VARCHAR(11),TapalInwardTime,108) as TapalInwardTime,MoveTo,ToDeptCode,ToCCDeptCode,individual_code,tostudentno,ccindividual_code,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,RefNo,type,TapalSubject,Priority,TapalType from TapalInward t,Registration r,applyn a where T.App_No =r.App_No and a.app_no =r.App_No and TapalInwardDate between '" + fromdate.ToString("MM/dd/yyyy") + "' and '" + todate3.ToString("MM/dd/yyyy") + "'   and MemType ='" + fyear1 + "' and type='" + tt + "' and (" + staffcodematch("individual_code", staffCode) + " or " + staffcodematch("ccindividual_code", staffCode) + ") and ISNULL(t.ViewStatus,0) in('" + Status + "')  order by TapalInwardDate";
            qry += " select * from lettertbl where Memtype='3'";
        }
        else
        {
            qry = "select distinct ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,DDNo,ViewStatus,t.App_No, BankCode,BranchName,r.Stud_Name,r.Roll_No,a.parent_name,ActionDesc,ActionStatus,PaymentType,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,Paymentamount,TapalMovementsID,CONVERT(VARCHAR(11),TapalInwardTime,108) as TapalInwardTime,MoveTo,ToDeptCode,ToCCDeptCode,individual_code,tostudentno,ccindividual_code,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,RefNo,type,TapalSubject,Priority,TapalType from TapalInward t,Registration r,applyn a where T.App_No =r.App_No and a.app_no =r.App_No and TapalInwardDate between '" + fromdate.ToString("MM/dd/yyyy") + "' and '" + todate3.ToString("MM/dd/yyyy") + "'   and MemType ='" + fyear1 + "' and type='" + tt + "' and ISNULL(t.ViewStatus,0) in('" + Status + "')  order by TapalInwardDate";
            qry += " select * from lettertbl where Memtype='3'";
        }
        if (qry == "")
        {
            Fpspread3.Sheets[0].Visible = false;
            lbl_err_parent.Visible = true;
            lbl_err_parent.Text = "Kindly Select All List ";
            div_report.Visible = false;
            btn_del_stud.Visible = false;
        }
        else if (qry != "")
        {
            // An empty first table hides the grid, both column panels, div_report and the delete
            // button, and shows No Records Found.
            ds = d2.select_method(qry, hat, "Text");
            if (ds.Tables[0].Rows.Count == 0)
            {
                Fpspread3.Sheets[0].Visible = false;
                Fpspread3.Visible = false;
                lbl_err_parent.Visible = true;
                lbl_err_parent.Text = "No Records Found";
                div_report.Visible = false;
                pheaderfilter1.Visible = false;
                pcolumnorder1.Visible = false;
                btn_del_stud.Visible = false;
            }
            else if (ds.Tables[0].Rows.Count > 0)
            {
                // Column choice runs before the grid is drawn, because the header loop and the
                // cell loop below both walk ItemList_par.
                lbl_err_parent.Visible = false;
                // Each ticked item is stored in hat2 under its text, with its value as the
                // result-column name. Its text is added to ItemList_par only once, so the order of
                // ItemList_par decides the order of the data columns.
                for (int p = 0; p < cblcolumnorder1.Items.Count; p++)
                {
                    if (cblcolumnorder1.Items[p].Selected)
                    {
                        hat2.Add(cblcolumnorder1.Items[p].Text, cblcolumnorder1.Items[p].Value);
                        string staff = cblcolumnorder1.Items[p].Text;
                        if (!ItemList_par.Contains(staff))
                        {
                            ItemList_par.Add(cblcolumnorder1.Items[p].Text);
                        }
                        // tborder1 is rebuilt after every addition as each name followed by its
                        // position. For example, entries A and B give "A(1)  B(2)  ".
                        tborder1.Text = "";
                        for (int row = 0; row < ItemList_par.Count; row++)
                        {
                            tborder1.Text = tborder1.Text + ItemList_par[row].ToString();
                            tborder1.Text = tborder1.Text + '(' + (row + 1).ToString() + ")  ";
                        }
                    }
                    // The first item is disabled on every pass, whatever is selected, so the user
                    // cannot change its tick on the page.
                    cblcolumnorder1.Items[0].Enabled = false;
                }
                // When nothing is ticked, the first three items are ticked and used as the default
                // columns. This needs the list to hold at least three items, or Items[p] throws.
                if (ItemList_par.Count == 0)
                {
                    for (int p = 0; p < 3; p++)
                    {
                        cblcolumnorder1.Items[p].Selected = true;
                        hat2.Add(cblcolumnorder1.Items[p].Text, cblcolumnorder1.Items[p].Value);
                        string staff1 = cblcolumnorder1.Items[p].Text;
                        if (!ItemList_par.Contains(staff1))
                        {
                            ItemList_par.Add(cblcolumnorder1.Items[p].Text);
                        }
                        tborder1.Text = "";
                        for (int row = 0; row < ItemList_par.Count; row++)
                        {
                            tborder1.Text = tborder1.Text + ItemList_par[row].ToString();
                            tborder1.Text = tborder1.Text + '(' + (row + 1).ToString() + ")  ";
                        }
                    }
                }
                // The grid always starts with four fixed columns: 0 for the serial number, 1 for
                // the selection checkbox, 2 for the attachment and 3 for the View button. Chosen
                // data columns are appended after them.
                Fpspread3.Sheets[0].ColumnHeader.RowCount = 1;
                Fpspread3.Sheets[0].ColumnCount = 4;
                Fpspread3.Sheets[0].ColumnHeader.Cells[0, 0].Text = "S.No";
                Fpspread3.Sheets[0].ColumnHeader.Cells[0, 0].Font.Bold = true;
                Fpspread3.Sheets[0].ColumnHeader.Cells[0, 0].Font.Name = "Book Antiqua";
                Fpspread3.Sheets[0].ColumnHeader.Cells[0, 0].Font.Size = FontUnit.Medium;
                Fpspread3.Sheets[0].ColumnHeader.Cells[0, 0].HorizontalAlign = HorizontalAlign.Center;
                Fpspread3.Sheets[0].ColumnHeader.Cells[0, 1].Text = "Select";
                Fpspread3.Sheets[0].ColumnHeader.Cells[0, 1].Font.Bold = true;
                Fpspread3.Sheets[0].ColumnHeader.Cells[0, 1].Font.Name = "Book Antiqua";
                Fpspread3.Sheets[0].ColumnHeader.Cells[0, 1].Font.Size = FontUnit.Medium;
                Fpspread3.Sheets[0].ColumnHeader.Cells[0, 1].HorizontalAlign = HorizontalAlign.Center;
                Fpspread3.Sheets[0].ColumnHeader.Cells[0, 2].Text = "Attachment";
                Fpspread3.Sheets[0].ColumnHeader.Cells[0, 2].Font.Bold = true;
                Fpspread3.Sheets[0].ColumnHeader.Cells[0, 2].Font.Name = "Book Antiqua";
                Fpspread3.Sheets[0].ColumnHeader.Cells[0, 2].Font.Size = FontUnit.Medium;
                Fpspread3.Sheets[0].ColumnHeader.Cells[0, 2].HorizontalAlign = HorizontalAlign.Center;
                Fpspread3.Sheets[0].ColumnHeader.Cells[0, 3].Text = "View Details";
                Fpspread3.Sheets[0].ColumnHeader.Cells[0, 3].Font.Bold = true;
                Fpspread3.Sheets[0].ColumnHeader.Cells[0, 3].Font.Name = "Book Antiqua";
                Fpspread3.Sheets[0].ColumnHeader.Cells[0, 3].Font.Size = FontUnit.Medium;
                Fpspread3.Sheets[0].ColumnHeader.Cells[0, 3].HorizontalAlign = HorizontalAlign.Center;
                FarPoint.Web.Spread.StyleInfo stylenew = new FarPoint.Web.Spread.StyleInfo();
                stylenew.Font.Size = 14;
                stylenew.Font.Name = "Book Antiqua";
                stylenew.Font.Bold = true;
                stylenew.HorizontalAlign = HorizontalAlign.Center;
                stylenew.ForeColor = System.Drawing.Color.Black;
                stylenew.BackColor = System.Drawing.Color.AliceBlue;
                Fpspread3.Sheets[0].PageSize = Fpspread3.Sheets[0].RowCount;
                // One header is added for each ItemList_par entry, in list order, so three entries
                // give the headers of columns 4, 5 and 6.
                for (int p = 0; p < ItemList_par.Count; p++)
                {
                    Fpspread3.Sheets[0].ColumnCount++;
                    // The row index is the single header row set above, and the column index is
                    // the column just added by the increment.
                    Fpspread3.Sheets[0].ColumnHeader.Cells[Fpspread3.Sheets[0].ColumnHeader.RowCount - 1, Fpspread3.Sheets[0].ColumnCount - 1].Text = ItemList_par[p].ToString();
                    Fpspread3.Sheets[0].ColumnHeader.Cells[Fpspread3.Sheets[0].ColumnHeader.RowCount - 1, Fpspread3.Sheets[0].ColumnCount - 1].Font.Name = "Book Antiqua";
                    Fpspread3.Sheets[0].ColumnHeader.Cells[Fpspread3.Sheets[0].ColumnHeader.RowCount - 1, Fpspread3.Sheets[0].ColumnCount - 1].Font.Bold = true;
                    Fpspread3.Sheets[0].ColumnHeader.Cells[Fpspread3.Sheets[0].ColumnHeader.RowCount - 1, Fpspread3.Sheets[0].ColumnCount - 1].Font.Size = FontUnit.Medium;
                }
                Fpspread3.Sheets[0].RowCount = 0;
                DataView dv = new DataView();
                // Each row of the first table adds one grid row. The serial number comes from
                // count, which is incremented here and not reset in this method. The row's
                // TapalMovementsID goes into the Tag of column 0.
                for (int row = 0; row < ds.Tables[0].Rows.Count; row++)
                {
                    Fpspread3.Sheets[0].RowCount++;
                    count++;
                    Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, 0].Text = count.ToString();
                    Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, 0].Tag = Convert.ToString(ds.Tables[0].Rows[row]["TapalMovementsID"]);
                    Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
                    Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, 0].Font.Name = "Book Antiqua";
                    Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, 0].Font.Size = FontUnit.Medium;
                    // ViewStatus is compared as text, so a boolean value reads as "True" or
                    // "False". Only "True" tints the four fixed cells pink, and each data cell
                    // gets the same test further down.
                    string viewstatus = Convert.ToString(ds.Tables[0].Rows[row]["ViewStatus"]);
                    if (viewstatus == "True")
                    {
                        Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, 0].BackColor = System.Drawing.ColorTranslator.FromHtml("#F0A3CC");
                        Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, 1].BackColor = System.Drawing.ColorTranslator.FromHtml("#F0A3CC");
                        Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, 2].BackColor = System.Drawing.ColorTranslator.FromHtml("#F0A3CC");
                        Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, 3].BackColor = System.Drawing.ColorTranslator.FromHtml("#F0A3CC");
                    }
                    // Every row gets its own checkbox cell type with AutoPostBack set, so ticking
                    // a row posts the page back. Column 3 gets a ButtonCellType labelled View.
                    FarPoint.Web.Spread.CheckBoxCellType chkall1 = new FarPoint.Web.Spread.CheckBoxCellType();
                    chkall1.AutoPostBack = true;
                    Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, 1].CellType = chkall1;
                    Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, 1].HorizontalAlign = HorizontalAlign.Center;
                    Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, 1].Font.Name = "Book Antiqua";
                    Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, 1].Font.Size = FontUnit.Medium;

                    FarPoint.Web.Spread.ButtonCellType btnLink = new FarPoint.Web.Spread.ButtonCellType();
                    btnLink.Text = "View";
                    Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, 3].CellType = btnLink;
                    Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, 3].HorizontalAlign = HorizontalAlign.Center;
                    Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, 3].Font.Name = "Book Antiqua";
                    Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, 3].Font.Size = FontUnit.Medium;
                    // The applicant number is looked up again from Registration by Roll_No, with
                    // single quotes doubled so that a quote in the roll number stays inside the
                    // SQL literal. The result becomes the MemCode used to match the attachment.
                    string memidno = d2.GetFunction("select app_no  from Registration  where roll_No='" + Convert.ToString(ds.Tables[0].Rows[row]["Roll_No"]).Replace("'", "''") + "'");
                    // TapalInwardDate arrives as dd/mm/yyyy text from style 103. It is split,
                    // joined again month first like the date boxes, and formatted back to
                    // MM/dd/yyyy for the filter.
                    string fromdatechk = Convert.ToString(ds.Tables[0].Rows[row]["TapalInwardDate"]);
                    string memtype1 = Convert.ToString(ds.Tables[0].Rows[row]["TapalMovementsID"]);
                    string[] waday = fromdatechk.Split('/');
                    DateTime date1 = Convert.ToDateTime(waday[1] + '/' + waday[0] + '/' + waday[2]);
                    // The default view of the lettertbl table is filtered to rows whose MemCode,
                    // TapalInwardFk and date match this letter. dv refers to that same view, so
                    // dv.Count is the number of matches. The filter is replaced on every row, so
                    // earlier rows do not narrow later ones.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        DataView dfdate1 = ds.Tables[1].DefaultView;
                        dfdate1.RowFilter = "MemCode='" + memidno + "' and TapalInwardFk='" + memtype1 + "' and date='" + date1.ToString("MM/dd/yyyy") + "'";
                        dv = ds.Tables[1].DefaultView;
                        // With a match, the first matching row's filename becomes a push button in
                        // column 2 with its fileid in the Tag, and the whole of column 2 is
                        // unlocked. Without a match, only this cell is locked. When the lettertbl
                        // table is empty, neither branch runs and the cell is left unchanged.
                        if (dv.Count > 0)
                        {
                            string filevalue1 = Convert.ToString(dv[0]["filename"]);
                            Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, 2].Column.Locked = false;
                            // The button carries the command name OneCommand and shows the file
                            // name as its text.
                            Fpspread3.ActiveSheetView.Cells[Fpspread3.Sheets[0].RowCount - 1, 2].CellType = new FarPoint.Web.Spread.ButtonCellType("OneCommand", FarPoint.Web.Spread.ButtonType.PushButton, filevalue1);
                            Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, 2].Text = filevalue1;
                            Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, 2].Tag = Convert.ToString(dv[0]["fileid"]);
                        }
                        else
                        {
                            Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, 2].Locked = true;
                        }
                    }
                    // col starts at 3, the last fixed column, and is incremented before each
                    // write. The first chosen column therefore lands at 4 and lines up with the
                    // headers added above. The display variables start empty for each row.
                    int col = 3;
                    string inout = "";
                    string moveto = "";
                    string deptname = "";
                    string ccdeptname = "";
                    string staffname = "";
                    string ccstaffname = "";
                    string studentname = "";
                    string priority = "";
                    string tapaltype = "";
                    string actionstatus = "";
                    string actiondesc = "";
                    string respstaff = "";
                    string paymenttype = "";
                    string bank = "";
                    // For each chosen column, hat2 gives the result-column name stored under its
                    // text, and the raw value is read from the row by that name. A name that is
                    // missing from the first table makes the DataRow indexer throw.
                    if (ItemList_par.Count > 0 && hat2.Count > 0)
                    {
                        for (int q = 0; q < ItemList_par.Count; q++)
                        {
                            string attributecode1 = ItemList_par[q].ToString();
                            string staffcode1 = hat2[attributecode1].ToString();
                            string link_name1 = ds.Tables[0].Rows[row][staffcode1].ToString();
                            // For action description, response staff and action status, both "0"
                            // and "" mean none and give an empty cell without calling the lookup.
                            if (staffcode1 == "ActionDesc")
                            {
                                if ((link_name1 == "") || (link_name1 == "0"))
                                    actiondesc = "";
                                else
                                    actiondesc = getactiondesc(link_name1);
                            }
                            if (staffcode1 == "ResponseStaff")
                            {
                                if ((link_name1 == "0") || (link_name1 == ""))
                                    respstaff = "";
                                else
                                    respstaff = getstaffname(link_name1);
                            }
                            if (staffcode1 == "ActionStatus")
                            {
                                if ((link_name1 == "0") || (link_name1 == ""))
                                    actionstatus = "";
                                else
                                    actionstatus = getactionstatus(link_name1);
                            }
                            // BankCode skips the lookup only for an empty value, so "0" is still
                            // passed to gettextbank.
                            if (staffcode1 == "BankCode")
                            {
                                if (link_name1 != "")
                                    bank = gettextbank(link_name1);
                                else
                                    bank = "";
                            }
                            // MoveTo maps 1 to Department, 2 to Individual and 3 to Department and
                            // Individual. Any other value leaves moveto unchanged, which is empty
                            // for a new row.
                            if (staffcode1 == "MoveTo")
                            {
                                if (link_name1 == "1")
                                {
                                    moveto = "Department";
                                }
                                if (link_name1 == "2")
                                {
                                    moveto = "Individual";
                                }
                                if (link_name1 == "3")
                                {
                                    moveto = "Department and Individual";
                                }
                            }
                            // Department and staff columns may hold several codes separated by
                            // commas. A single code goes straight to the lookup, and several go to
                            // getnames with the same lookup. For example, "4" calls
                            // getdepartment("4"), while "4,7" passes ["4","7"] and getdepartment
                            // to getnames.
                            if (staffcode1 == "ToDeptCode")
                            {
                                if ((link_name1.Trim() == "0") || (link_name1.Trim() == ""))
                                {
                                    deptname = "";
                                }
                                else
                                {
                                    string[] codes = link_name1.Split(',');
                                    if (codes.Length == 1)
                                    {
                                        deptname = getdepartment(link_name1);
                                    }
                                    else
                                    {
                                        deptname = getnames(codes, getdepartment);
                                    }
                                }
                            }
                            // PaymentType 0 shows as Cheque, 1 shows as DD, and any other value
                            // leaves the cell empty.
                            if (staffcode1 == "PaymentType")
                            {
                                if (link_name1.Trim() == "0")
                                {
                                    paymenttype = "Cheque";
                                }
                                else if (link_name1.Trim() == "1")
                                {
                                    paymenttype = "DD";
                                }
                                else
                                {
                                    paymenttype = "";
                                }
                            }
                            if (staffcode1 == "ToCCDeptCode")
                            {
                                if ((link_name1.Trim() == "0") || (link_name1.Trim() == ""))
                                {
                                    ccdeptname = "";
                                }
                                else
                                {
                                    string[] codes = link_name1.Split(',');
                                    if (codes.Length == 1)
                                    {
                                        ccdeptname = getdepartment(link_name1);
                                    }
                                    else
                                    {
                                        ccdeptname = getnames(codes, getdepartment);
                                    }
                                }
                            }
                            // The individual_code and ccindividual_code columns follow the same
                            // single-code-or-list rule, with getstaffname as the lookup.
                            if (staffcode1 == "individual_code")
                            {
                                if ((link_name1.Trim() == "0") || (link_name1.Trim() == ""))
                                {
                                    staffname = "";
                                }
                                else
                                {
                                    string[] codes = link_name1.Split(',');
                                    if (codes.Length == 1)
                                    {
                                        staffname = getstaffname(link_name1);
                                    }
                                    else
                                    {
                                        staffname = getnames(codes, getstaffname);
                                    }
                                }
                            }
                            if (staffcode1 == "ccindividual_code")
                            {
                                if ((link_name1.Trim() == "0") || (link_name1.Trim() == ""))
                                {
                                    ccstaffname = "";
                                }
                                else
                                {
                                    string[] codes = link_name1.Split(',');
                                    if (codes.Length == 1)
                                    {
                                        ccstaffname = getstaffname(link_name1);
                                    }
                                    else
                                    {
                                        ccstaffname = getnames(codes, getstaffname);
                                    }
                                }
                            }
                            // Student numbers follow the same rule, with getstudenamespd as the
                            // lookup.
                            if (staffcode1 == "tostudentno")
                            {
                                if ((link_name1.Trim() == "0") || (link_name1.Trim() == ""))
                                {
                                    studentname = "";
                                }
                                else
                                {
                                    string[] codes = link_name1.Split(',');
                                    if (codes.Length == 1)
                                    {
                                        studentname = getstudenamespd(link_name1);
                                    }
                                    else
                                    {
                                        studentname = getnames(codes, getstudenamespd);
                                    }
                                }
                            }
                            // Priority and TapalType blank only a "0", so an empty value is still
                            // passed to getpriority or gettapaltype.
                            if (staffcode1 == "Priority")
                            {
                                if (link_name1.Trim() == "0")
                                {
                                    priority = "";
                                }
                                else
                                {
                                    priority = getpriority(link_name1);
                                }
                            }
                            if (staffcode1 == "TapalType")
                            {
                                if (link_name1.Trim() == "0")
                                {
                                    tapaltype = "";
                                }
                                else
                                {
                                    tapaltype = gettapaltype(link_name1);
                                }
                            }
                            // The type column reads "False" as IN. The OUT test that follows
                            // checks the value of whichever column is being read, so a "True" in
                            // any chosen column sets inout. The text is written only when the type
                            // column itself is reached, and inout is not reset between the columns
                            // of a row.
                            if (staffcode1 == "type" && link_name1 == "False")
                            {
                                inout = "IN";
                            }
                            if (link_name1 == "True")
                            {
                                inout = "OUT";
                            }
                            col++;
                            FarPoint.Web.Spread.TextCellType txtcel = new FarPoint.Web.Spread.TextCellType();
                            Fpspread3.Sheets[0].Columns[2].CellType = txtcel;
                            // Coded columns write the looked-up text and set a width for the whole
                            // column, and these widths are applied again on every row.
                            if (staffcode1 == "MoveTo")
                            {
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Text = moveto;
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Column.Width = 200;
                            }
                            else if (staffcode1 == "ResponseStaff")
                            {
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Text = respstaff;
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Column.Width = 200;
                            }
                            else if (staffcode1 == "BankCode")
                            {
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Text = bank;
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Column.Width = 200;
                            }
                            else if (staffcode1 == "ActionDesc")
                            {
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Text = actiondesc;
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Column.Width = 100;
                            }
                            else if (staffcode1 == "PaymentType")
                            {
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Text = paymenttype;
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Column.Width = 100;
                            }
                            else if (staffcode1 == "ActionStatus")
                            {
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Text = actionstatus;
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Column.Width = 100;
                            }
                            else if (staffcode1 == "ToDeptCode")
                            {
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Text = deptname;
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Column.Width = 350;
                            }
                            else if (staffcode1 == "ToCCDeptCode")
                            {
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Text = ccdeptname;
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Column.Width = 350;
                            }
                            else if (staffcode1 == "individual_code")
                            {
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Text = staffname;
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Column.Width = 350;
                            }
                            else if (staffcode1 == "ccindividual_code")
                            {
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Text = ccstaffname;
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Column.Width = 350;
                            }
                            else if (staffcode1 == "tostudentno")
                            {
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Text = studentname;
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Column.Width = 350;
                            }
                            else if (staffcode1 == "Priority")
                            {
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Text = priority;
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Column.Width = 150;
                            }
                            else if (staffcode1 == "TapalType")
                            {
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Text = tapaltype;
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Column.Width = 150;
                            }
                            else if (staffcode1 == "type")
                            {
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Text = inout;
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Column.Width = 50;
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].HorizontalAlign = HorizontalAlign.Center;
                            }
                            else
                            {
                                if (staffcode1 == "RefNo")
                                {
                                    Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].HorizontalAlign = HorizontalAlign.Center;
                                }
                                else
                                {
                                    Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].HorizontalAlign = HorizontalAlign.Left;
                                }
                                if (staffcode1 == "TapalInwardDate")
                                {
                                    Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Column.Width = 100;
                                }
                                else if (staffcode1 == "TapalInwardTime")
                                {
                                    Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Column.Width = 80;
                                }
                                else
                                {
                                    Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Column.Width = 200;
                                }
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Text = ds.Tables[0].Rows[row][staffcode1].ToString();
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Tag = Convert.ToString(ds.Tables[0].Rows[row]["App_No"]);
                            }
                            Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Font.Name = "Book Antiqua";
                            Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Font.Size = FontUnit.Medium;
                            // Locked is set on the whole column each time one of its cells is
                            // written.
                            Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].Column.Locked = true;
                            string viewstatus1 = Convert.ToString(ds.Tables[0].Rows[row]["ViewStatus"]);
                            if (viewstatus1 == "True")
                            {
                                Fpspread3.Sheets[0].Cells[Fpspread3.Sheets[0].RowCount - 1, col].BackColor = ColorTranslator.FromHtml("#F0A3CC");
                            }
                        }
                    }
                }
                // With all rows added, PageSize equals the row count so the grid shows every row
                // on one page. The grid is 900 wide when CheckBox_column11 is checked and 850
                // otherwise, and 420 high in both cases.
                Fpspread3.Sheets[0].PageSize = Fpspread3.Sheets[0].RowCount;
                if (CheckBox_column11.Checked == true)
                {
                    Fpspread3.Width = 900;
                    Fpspread3.Height = 420;
                }
                else
                {
                    Fpspread3.Width = 850;
                    Fpspread3.Height = 420;
                }
                pheaderfilter1.Visible = true;
                pcolumnorder1.Visible = true;
                Fpspread3.Visible = true;
                div_report.Visible = true;
                btn_del_stud.Visible = true;
            }
        }
        // This panel switch runs on every path, including No Records Found. div_parent stays shown
        // with its message, and the other category panels are hidden.
        div_parent.Visible = true;
        div_student.Visible = false;
        div_staff.Visible = false;
        div_company.Visible = false;
        div_individual.Visible = false;
        div_mag.Visible = false;
        div_others.Visible = false;
        div_all.Visible = false;
    }
}
