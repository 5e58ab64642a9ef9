/*
 * Runs the search actions of an inward letter report page and fills the grid for one category of
 * records. The search button resets the tab highlights and hands off to the category search that
 * matches the first visible panel. spread_others reads the date range and the In/Out choice from
 * the page, queries TapalInward with MemType fixed at 7, and writes one grid row per record,
 * turning recipient codes into names through lookup helpers. The All button first restores this
 * user's saved column ticks for the all view, then calls loadcolumns_all and all_search. The
 * methods share the page's ds dataset, the tt field and the d2 helper, and each catches its own
 * exceptions so none escapes the handler.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
public partial class LetterInwardReport : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Handles the search button. The tab cells are repainted first, then at most one category
    /// search runs: the first visible panel in the order below wins, and if no panel is visible
    /// nothing is searched but the highlight still changes.
    /// </summary>
    public void imgbtn_serch_Click(object sender, EventArgs e)
    {
        try
        {
            // All nine cells are set, td_all included, so td_search is the only cell left with a
            // highlight after this handler.
            this.td_stud.BgColor = "white";
            this.td_staff.BgColor = "white";
            this.td_par.BgColor = "white";
            this.td_comp.BgColor = "white";
            this.td_indi.BgColor = "white";
            this.td_mag.BgColor = "white";
            this.td_othr.BgColor = "white";
            this.td_search.BgColor = "#c4c4c4";
            this.td_all.BgColor = "white";

            // Panels are tested in a fixed order, so if several were visible only the first listed
            // would be searched; with both div_staff and div_others visible, only staff_search
            // runs.
            if (div_student.Visible == true)
            {
                stud_search();
            }
            else if (div_staff.Visible == true)
            {
                staff_search();
            }
            else if (div_company.Visible == true)
            {
                company_search();
            }
            else if (div_individual.Visible == true)
            {
                idiv_search();
            }
            else if (div_mag.Visible == true)
            {
                mag_search();
            }
            else if (div_parent.Visible == true)
            {
                parent_search();
            }
            else if (div_others.Visible == true)
            {
                othr_search();
            }
            else if (div_all.Visible == true)
            {
                all_search();
            }
        }
        catch (Exception ex)
        {
            // Exceptions from any of the searches land here and go to sendErrorMail with the
            // college code and page name; this handler shows no message of its own.
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }
    #region Others
    /// <summary>
    /// Fills Fpspread7 with the records for MemType 7 and the chosen direction within the date
    /// range. Codes stored on each record are passed through getdepartment, getstaffname,
    /// getpriority and gettapaltype, so the grid shows their results rather than the raw codes.
    /// </summary>
    public void spread_others()
    {
        try
        {
            // These holders are reused for every row: the recipient ones are reset at the top of
            // each row, priority and delivery mode are overwritten from each row, and txtttype is
            // set only when the type reads "True" or "False".
            string txtttype = "";
            string dptcode = "";
            string dptcodecc = "";
            string deptc11 = "";
            string dptc1 = "";
            string dptc2 = "";
            string indvc1 = "";
            string indvc2 = "";
            string getinvc = "";
            string getinvcc = "";
            string movto = "";
            string priority = "";
            string dlvmode = "";
            // Both date boxes are read as day/month/year text split on '/'; each must give at
            // least three parts or the indexing below throws and the catch reports it.
            string[] split1 = txt_fromdate.Text.Split('/');
            string[] split = txt_todate.Text.Split('/');
            // mtype is a fixed value used only in the MemType filter of the query.
            int mtype = 7;
            DateTime fdate = new DateTime();
            DateTime tdate = new DateTime();
            // The parts are reordered to month/day/year before Convert.ToDateTime, so "dd/MM/yyyy"
            // input is passed on as "MM/dd/yyyy" text; parsing still follows the server's current
            // culture.
            fdate = Convert.ToDateTime(split1[1] + '/' + split1[0] + '/' + split1[2]);
            tdate = Convert.ToDateTime(split[1] + '/' + split[0] + '/' + split[2]);
            // tt is a page field, not a local, so the choice made here stays set for later code in
            // the same request. The In radio maps to 0, and anything else maps to 1, including the
            // case where neither radio is checked.
            if (rdo_in.Checked == true)
            {
                tt = 0;
            }
            else
            {
                tt = 1;
            }

            // The dates go into the SQL as MM/dd/yyyy text, and BETWEEN includes both end values.
            // tt and mtype are numbers, so they add no quote characters. DISTINCT keeps one copy
            // of each identical row across the selected columns.
            string strquery = "select distinct FromName,MoveTo,ToDeptCode,ToCCDeptCode,individual_code,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,ccindividual_code,RefNo,type,Priority,TapalType,TapalSubject from TapalInward t,Registration r,staffmaster s where TapalInwardDate between '" + fdate.ToString("MM/dd/yyyy") + "' and '" + tdate.ToString("MM/dd/yyyy") + "' and  MemType ='" + mtype + "' and type='" + tt + "' order by TapalInwardDate";
            // The result replaces the shared ds dataset, so anything read from ds earlier in this
            // request is no longer reachable through it.
            ds = d2.select_method_wo_parameter(strquery, "Text");

            // With zero rows, the else branch shows "No Record Found" and hides the grid and
            // div_report; the grid's old contents are only hidden there, not cleared.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Rows and columns are reset before the header is built so a previous search's
                // rows and layout do not carry over; the column count is then set to 13 to match
                // header cells 0 through 12.
                Fpspread7.Sheets[0].RowCount = 0;
                Fpspread7.Sheets[0].ColumnCount = 0;
                Fpspread7.Sheets[0].ColumnHeader.RowCount = 1;
                Fpspread7.CommandBar.Visible = false;

                Fpspread7.Sheets[0].ColumnCount = 13;
                // With AutoPostBack on the sheet, interacting with the grid posts the page back.
                Fpspread7.Sheets[0].AutoPostBack = true;

                Fpspread7.Sheets[0].RowHeader.Visible = false;
                FarPoint.Web.Spread.StyleInfo darkstyle = new FarPoint.Web.Spread.StyleInfo();
                darkstyle.BackColor = System.Drawing.ColorTranslator.FromHtml("#0CA6CA");
                darkstyle.ForeColor = System.Drawing.Color.White;
                Fpspread7.ActiveSheetView.ColumnHeader.DefaultStyle = darkstyle;
                // Header layout: 0 is a running serial number, 1 the date, 2 FromName, 3 the
                // subject, 4 the Move To label, 5 and 6 the To and CC departments, 7 and 8 the To
                // and CC individuals, 9 the reference, 10 priority, 11 delivery mode and 12
                // In/Out. The row loop writes cells in this same order.
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 0].Text = "S.No";
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 0].Font.Bold = true;
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 0].Font.Name = "Book Antiqua";
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 0].Font.Size = FontUnit.Medium;
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 0].HorizontalAlign = HorizontalAlign.Center;
                // Only columns 0 and 1 get explicit widths (50 and 200); the rest keep the grid's
                // default width.
                Fpspread7.Columns[0].Width = 50;

                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 1].Text = "Date";
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 1].Font.Bold = true;
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 1].Font.Name = "Book Antiqua";
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 1].Font.Size = FontUnit.Medium;
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 1].HorizontalAlign = HorizontalAlign.Center;

                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 2].Text = "Name";
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 2].Font.Bold = true;
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 2].Font.Name = "Book Antiqua";
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 2].Font.Size = FontUnit.Medium;
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 2].HorizontalAlign = HorizontalAlign.Center;
                Fpspread7.Columns[1].Width = 200;

                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 3].Text = "Subject";
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 3].Font.Bold = true;
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 3].Font.Name = "Book Antiqua";
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 3].Font.Size = FontUnit.Medium;
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 3].HorizontalAlign = HorizontalAlign.Center;

                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 4].Text = "Move To";
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 4].Font.Bold = true;
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 4].Font.Name = "Book Antiqua";
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 4].Font.Size = FontUnit.Medium;
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 4].HorizontalAlign = HorizontalAlign.Center;

                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 5].Text = "To Department";
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 5].Font.Bold = true;
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 5].Font.Name = "Book Antiqua";
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 5].Font.Size = FontUnit.Medium;
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 5].HorizontalAlign = HorizontalAlign.Center;

                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 6].Text = "CC Department";
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 6].Font.Bold = true;
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 6].Font.Name = "Book Antiqua";
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 6].Font.Size = FontUnit.Medium;
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 6].HorizontalAlign = HorizontalAlign.Center;

                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 7].Text = "To Individual";
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 7].Font.Bold = true;
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 7].Font.Name = "Book Antiqua";
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 7].Font.Size = FontUnit.Medium;
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 7].HorizontalAlign = HorizontalAlign.Center;

                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 8].Text = "CC Individual";
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 8].Font.Bold = true;
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 8].Font.Name = "Book Antiqua";
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 8].Font.Size = FontUnit.Medium;
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 8].HorizontalAlign = HorizontalAlign.Center;

                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 9].Text = "Reference No";
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 9].Font.Bold = true;
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 9].Font.Name = "Book Antiqua";
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 9].Font.Size = FontUnit.Medium;
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 9].HorizontalAlign = HorizontalAlign.Center;

                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 10].Text = "Document Priority";
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 10].Font.Bold = true;
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 10].Font.Name = "Book Antiqua";
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 10].Font.Size = FontUnit.Medium;
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 10].HorizontalAlign = HorizontalAlign.Center;

                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 11].Text = "Delivery Mode";
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 11].Font.Bold = true;
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 11].Font.Name = "Book Antiqua";
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 11].Font.Size = FontUnit.Medium;
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 11].HorizontalAlign = HorizontalAlign.Center;

                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 12].Text = "Type";
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 12].Font.Bold = true;
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 12].Font.Name = "Book Antiqua";
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 12].Font.Size = FontUnit.Medium;
                Fpspread7.Sheets[0].ColumnHeader.Cells[0, 12].HorizontalAlign = HorizontalAlign.Center;

                // Each data row i becomes grid row i, because RowCount starts at 0 and grows by
                // one per pass, so i and RowCount - 1 name the same row below.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // A bit value read through Convert.ToString gives "False" or "True"; "False"
                    // is shown as IN and "True" as OUT.
                    string type = Convert.ToString(ds.Tables[0].Rows[i]["type"]);

                    if (type == "False")
                    {
                        txtttype = "IN";
                    }

                    if (type == "True")
                    {
                        txtttype = "OUT";
                    }

                    // The codes and MoveTo are read as text; a database null gives an empty string
                    // here and is then treated the same as a blank field.
                    dptcode = ds.Tables[0].Rows[i]["ToDeptCode"].ToString();
                    dptcodecc = ds.Tables[0].Rows[i]["ToCCDeptCode"].ToString();
                    getinvc = ds.Tables[0].Rows[i]["individual_code"].ToString();
                    getinvcc = ds.Tables[0].Rows[i]["ccindividual_code"].ToString();
                    movto = ds.Tables[0].Rows[i]["MoveTo"].ToString();
                    // Clearing these on every row stops names from an earlier row appearing in a
                    // row whose MoveTo branch leaves them unset; for example, a MoveTo 2 row keeps
                    // its department columns empty.
                    deptc11 = "";
                    dptc1 = "";
                    dptc2 = "";
                    indvc1 = "";
                    indvc2 = "";

                    // MoveTo picks which recipients are shown. A value of 1 means departments, 2
                    // means individuals and 3 means both. Any other value leaves the "Move To"
                    // text and the recipient columns blank for this row.
                    if (movto == "1")
                    {
                        deptc11 = "Department";
                        // Trim is used only for this blank-or-"0" test, and the lookups below get
                        // the text as it stands, so a space after a comma stays on the next code.
                        if ((dptcode.Trim() == "") || (dptcode.Trim() == "0"))
                        {
                            dptc1 = "";
                        }
                        else
                        {
                            // Codes are comma-separated. When there is more than one, each is
                            // looked up and the names are joined with commas. For example, "4,7"
                            // becomes the name for 4, a comma, then the name for 7.
                            string[] split2 = dptcode.Split(',');

                            // Length 1 means the field had no comma, so passing the whole field
                            // below is the same as passing split2[0].
                            if (split2.Length == 1)
                            {
                                dptc1 = getdepartment(dptcode);
                            }
                            else
                            {
                                dptc1 = getnames(split2, getdepartment);
                            }
                        }

                        // The CC department codes follow the same rules as the To department
                        // codes: blank or "0" shows nothing, and every code in a list is
                        // looked up.
                        if ((dptcodecc.Trim() == "") || (dptcodecc.Trim() == "0"))
                        {
                            dptc2 = "";
                        }
                        else
                        {
                            string[] split21 = dptcodecc.Split(',');

                            if (split21.Length == 1)
                            {
                                dptc2 = getdepartment(dptcodecc);
                            }
                            else
                            {
                                dptc2 = getnames(split21, getdepartment);
                            }
                        }

                    }
                    // These are separate ifs rather than else-if, but MoveTo holds one value, so
                    // at most one branch runs. MoveTo 2 fills only the individual columns, and the
                    // department columns stay as cleared above.
                    if (movto == "2")
                    {
                        deptc11 = "Individual";
                        // A staff code field that is blank or "0" shows nothing; any other value
                        // is looked up.
                        if ((getinvc.Trim() == "") || (getinvc.Trim() == "0"))
                        {
                            indvc1 = "";
                        }
                        else
                        {
                            // Individual codes are comma-separated staff codes. Each is turned
                            // into a name with getstaffname and the names are joined with commas.
                            string[] split211 = getinvc.Split(',');

                            if (split211.Length == 1)
                            {
                                indvc1 = getstaffname(getinvc);
                            }
                            else
                            {
                                indvc1 = getnames(split211, getstaffname);
                            }
                        }

                        if ((getinvcc.Trim() == "") || (getinvcc.Trim() == "0"))
                        {
                            indvc2 = "";
                        }
                        else
                        {
                            // CC individuals are resolved the same way as the To individuals.
                            string[] split2111 = getinvcc.Split(',');

                            if (split2111.Length == 1)
                            {
                                indvc2 = getstaffname(getinvcc);
                            }
                            else
                            {
                                indvc2 = getnames(split2111, getstaffname);
                            }
                        }

                    }
                    // MoveTo 3 repeats both the department lookups and the individual lookups, so
                    // all four recipient columns can be filled for one row.
                    if (movto == "3")
                    {
                        deptc11 = "Department and Individual";
                        if ((dptcode.Trim() == "") || (dptcode.Trim() == "0"))
                        {
                            dptc1 = "";
                        }
                        else
                        {
                            string[] split3 = dptcode.Split(',');

                            if (split3.Length == 1)
                            {
                                dptc1 = getdepartment(dptcode);
                            }
                            else
                            {
                                dptc1 = getnames(split3, getdepartment);
                            }
                        }

                        if ((dptcodecc.Trim() == "") || (dptcodecc.Trim() == "0"))
                        {
                            dptc2 = "";
                        }
                        else
                        {
                            string[] split31 = dptcodecc.Split(',');

                            if (split31.Length == 1)
                            {
                                dptc2 = getdepartment(dptcodecc);
                            }
                            else
                            {
                                dptc2 = getnames(split31, getdepartment);
                            }
                        }


                        if ((getinvc.Trim() == "") || (getinvc.Trim() == "0"))
                        {
                            indvc1 = "";
                        }
                        else
                        {
                            string[] split311 = getinvc.Split(',');

                            if (split311.Length == 1)
                            {
                                indvc1 = getstaffname(getinvc);
                            }
                            else
                            {
                                indvc1 = getnames(split311, getstaffname);
                            }
                        }

                        if ((getinvcc.Trim() == "") || (getinvcc.Trim() == "0"))
                        {
                            indvc2 = "";
                        }
                        else
                        {
                            string[] split3111 = getinvcc.Split(',');

                            if (split3111.Length == 1)
                            {
                                indvc2 = getstaffname(getinvcc);
                            }
                            else
                            {
                                indvc2 = getnames(split3111, getstaffname);
                            }
                        }

                    }

                    // A priority that is blank or "0" is shown empty. Any other value is turned
                    // into display text by getpriority.
                    priority = ds.Tables[0].Rows[i]["Priority"].ToString();
                    if ((priority.Trim() == "") || (priority.Trim() == "0"))
                    {
                        priority = "";
                    }
                    else
                    {
                        priority = getpriority(priority);
                    }

                    // A delivery mode (TapalType) that is blank or "0" is shown empty. Any other
                    // value is turned into display text by gettapaltype.
                    dlvmode = ds.Tables[0].Rows[i]["TapalType"].ToString();
                    if ((dlvmode.Trim() == "") || (dlvmode.Trim() == "0"))
                    {
                        dlvmode = "";
                    }
                    else
                    {
                        dlvmode = gettapaltype(dlvmode);
                    }

                    // RowCount is raised before any cell of the row is written, which is what
                    // makes index i valid for the new row.
                    Fpspread7.Sheets[0].RowCount++;
                    Fpspread7.Sheets[0].Cells[i, 0].HorizontalAlign = HorizontalAlign.Center;
                    // The serial number is i + 1, so the first record shows 1; it counts grid
                    // rows, not database keys.
                    Fpspread7.Sheets[0].Cells[i, 0].Text = Convert.ToString(i + 1);
                    Fpspread7.Sheets[0].Cells[i, 0].Font.Size = FontUnit.Medium;

                    // Columns 1 and 2 address the row as RowCount - 1 while the rest use i; as set
                    // out above, both name the same row.
                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 1].HorizontalAlign = HorizontalAlign.Left;
                    // The date cell shows the text produced by CONVERT style 103 in the query,
                    // which is day/month/year, with no further formatting here.
                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 1].Text = Convert.ToString(ds.Tables[0].Rows[i]["TapalInwardDate"]);
                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 1].Font.Name = "Book Antiqua";
                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 1].Font.Size = FontUnit.Medium;

                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 2].HorizontalAlign = HorizontalAlign.Left;
                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 2].Text = Convert.ToString(ds.Tables[0].Rows[i]["FromName"]);
                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 2].Font.Name = "Book Antiqua";
                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 2].Font.Size = FontUnit.Medium;

                    Fpspread7.Sheets[0].Cells[i, 3].HorizontalAlign = HorizontalAlign.Left;
                    Fpspread7.Sheets[0].Cells[i, 3].Text = Convert.ToString(ds.Tables[0].Rows[i]["TapalSubject"]);
                    Fpspread7.Sheets[0].Cells[i, 3].Font.Name = "Book Antiqua";
                    Fpspread7.Sheets[0].Cells[i, 3].Font.Size = FontUnit.Medium;

                    Fpspread7.Sheets[0].Cells[i, 4].HorizontalAlign = HorizontalAlign.Left;
                    Fpspread7.Sheets[0].Cells[i, 4].Text = Convert.ToString(deptc11);
                    Fpspread7.Sheets[0].Cells[i, 4].Font.Name = "Book Antiqua";
                    Fpspread7.Sheets[0].Cells[i, 4].Font.Size = FontUnit.Medium;

                    Fpspread7.Sheets[0].Cells[i, 5].HorizontalAlign = HorizontalAlign.Left;
                    Fpspread7.Sheets[0].Cells[i, 5].Text = Convert.ToString(dptc1);
                    Fpspread7.Sheets[0].Cells[i, 5].Font.Name = "Book Antiqua";
                    Fpspread7.Sheets[0].Cells[i, 5].Font.Size = FontUnit.Medium;

                    Fpspread7.Sheets[0].Cells[i, 6].HorizontalAlign = HorizontalAlign.Left;
                    Fpspread7.Sheets[0].Cells[i, 6].Text = Convert.ToString(dptc2);
                    Fpspread7.Sheets[0].Cells[i, 6].Font.Name = "Book Antiqua";
                    Fpspread7.Sheets[0].Cells[i, 6].Font.Size = FontUnit.Medium;

                    Fpspread7.Sheets[0].Cells[i, 7].HorizontalAlign = HorizontalAlign.Left;
                    Fpspread7.Sheets[0].Cells[i, 7].Text = Convert.ToString(indvc1);
                    Fpspread7.Sheets[0].Cells[i, 7].Font.Name = "Book Antiqua";
                    Fpspread7.Sheets[0].Cells[i, 7].Font.Size = FontUnit.Medium;

                    Fpspread7.Sheets[0].Cells[i, 8].HorizontalAlign = HorizontalAlign.Left;
                    Fpspread7.Sheets[0].Cells[i, 8].Text = Convert.ToString(indvc2);
                    Fpspread7.Sheets[0].Cells[i, 8].Font.Name = "Book Antiqua";
                    Fpspread7.Sheets[0].Cells[i, 8].Font.Size = FontUnit.Medium;

                    Fpspread7.Sheets[0].Cells[i, 9].HorizontalAlign = HorizontalAlign.Center;
                    Fpspread7.Sheets[0].Cells[i, 9].Text = Convert.ToString(ds.Tables[0].Rows[i]["RefNo"]);
                    Fpspread7.Sheets[0].Cells[i, 9].Font.Name = "Book Antiqua";
                    Fpspread7.Sheets[0].Cells[i, 9].Font.Size = FontUnit.Medium;

                    Fpspread7.Sheets[0].Cells[i, 10].HorizontalAlign = HorizontalAlign.Center;
                    Fpspread7.Sheets[0].Cells[i, 10].Text = priority;
                    Fpspread7.Sheets[0].Cells[i, 10].Font.Name = "Book Antiqua";
                    Fpspread7.Sheets[0].Cells[i, 10].Font.Size = FontUnit.Medium;

                    Fpspread7.Sheets[0].Cells[i, 11].HorizontalAlign = HorizontalAlign.Center;
                    Fpspread7.Sheets[0].Cells[i, 11].Text = Convert.ToString(dlvmode);
                    Fpspread7.Sheets[0].Cells[i, 11].Font.Name = "Book Antiqua";
                    Fpspread7.Sheets[0].Cells[i, 11].Font.Size = FontUnit.Medium;

                    Fpspread7.Sheets[0].Cells[i, 12].HorizontalAlign = HorizontalAlign.Center;
                    // The query filters on type equal to tt, so every row of one search carries
                    // the same IN or OUT label.
                    Fpspread7.Sheets[0].Cells[i, 12].Text = txtttype;
                    Fpspread7.Sheets[0].Cells[i, 12].Font.Name = "Book Antiqua";
                    Fpspread7.Sheets[0].Cells[i, 12].Font.Size = FontUnit.Medium;
                }
                // The page size is set to the row count so the whole result shows on one page.
                Fpspread7.Sheets[0].PageSize = Fpspread7.Sheets[0].RowCount;

                // div_others is made visible along with the grid and div_report, and the error
                // label is hidden, so a "No Record Found" message left from a previous render is
                // removed.
                div_others.Visible = true;
                Fpspread7.Visible = true;
                lbl_err_other.Visible = false;
                div_report.Visible = true;
            }
            else
            {
                lbl_err_other.Visible = true;
                lbl_err_other.Text = "No Record Found";
                Fpspread7.Visible = false;
                div_report.Visible = false;
            }
        }

        catch (Exception ex)
        {
            // Exceptions here, including a date box without three parts or text Convert.ToDateTime
            // cannot parse, go to sendErrorMail; this method shows no message in that case.
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }
    #endregion

    #region "ALL SEARCH"

    /// <summary>
    /// Handles the All button. It restores the saved column ticks for the all view from
    /// New_InsSettings, then calls loadcolumns_all and all_search in that order, so both run after
    /// the checkbox list has been updated.
    /// </summary>
    public void imgbtn_all_Click(object sender, EventArgs e)
    {
        try
        {
            // The settings row is looked up under this fixed name for the current user and
            // college.
            string settingname = "";
            settingname = "Letter Inward All";

            int selectedcount = 0;
            string selqry, columns;
            string[] col;
            int counter;
            string sem;
            int checkcount;
            // usercode and collegecode1 have their single quotes doubled before they go into the
            // SQL literals; settingname is a constant and is inserted as it stands.
            selqry = "select LinkValue from New_InsSettings where LinkName='" + settingname + "' and  user_code='" + usercode.Replace("'", "''") + "' and college_code='" + collegecode1.Replace("'", "''") + "'";
            // ds.Clear empties the shared dataset's tables before the reference is replaced by the
            // new result.
            ds.Clear();
            ds = d2.select_method_wo_parameter(selqry, "Text");
            // When no settings row exists, cblcolumnorderall is left unchanged, but
            // loadcolumns_all and all_search still run.
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // LinkValue holds item values separated by commas; for example, "1,3,5" ticks
                    // the items whose Value is "1", "3" and "5" and leaves the rest as they were.
                    columns = Convert.ToString(ds.Tables[0].Rows[0]["LinkValue"]);
                    col = columns.Split(',');
                    // An empty LinkValue still splits into one empty entry, which ticks only an
                    // item whose Value is empty.
                    if (col.Length > 0)
                    {
                        for (counter = 0; counter < col.Length; counter++)
                        {
                            sem = col[counter].ToString();
                            // Items are only ever ticked here, never unticked, so items already
                            // selected stay selected alongside the saved ones.
                            for (checkcount = 0; checkcount < cblcolumnorderall.Items.Count; checkcount++)
                            {
                                if (sem == cblcolumnorderall.Items[checkcount].Value)
                                {
                                    cblcolumnorderall.Items[checkcount].Selected = true;
                                    // selectedcount grows once per match, so a value repeated in
                                    // LinkValue is counted twice.
                                    selectedcount++;
                                }
                            }
                        }
                        // The select-all box is ticked only when the match count equals the item
                        // count. With 8 items and 8 distinct saved values that all match, it is
                        // ticked; with 7 matches it is cleared.
                        if (selectedcount == cblcolumnorderall.Items.Count)
                        {
                            CheckBox_columnall.Checked = true;
                        }
                        else
                        {
                            CheckBox_columnall.Checked = false;
                        }
                    }
                }
            }
            loadcolumns_all(sender, e);
            all_search();
        }
        catch (Exception ex)
        {
            // Errors go to showsearcherror together with the all panel, its grid Fpspread9 and its
            // label lbl_all_err.
            showsearcherror(ex, div_all, Fpspread9, lbl_all_err);
        }
    }

    #endregion
}
