/*
 * Builds the individual-letter inward report in the Fpspread5 grid when the individual tab button
 * is clicked, and hands the magazine tab button off to mag_search. idiv_search reads the date
 * range, the in/out radio choice and the status list from the page, then runs a batch of two
 * selects. It lays out four fixed columns, followed by one column for each entry the user picked
 * in cblcolumnorder3. Codes in the first result table are turned into display text through lookup
 * helpers, and the second table supplies attachment names matched to each row. State is shared
 * with the rest of the page through fields such as tt, hat4, ItemList_indi and count.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

public partial class LetterInwardReport : System.Web.UI.Page
{
    /// <summary>
    /// Click handler for the individual tab; all of the work happens in idiv_search, so the search
    /// can also be rerun without a click.
    /// </summary>
    public void imgbtn_individual_Click(object sender, EventArgs e)
    {
        idiv_search();
    }
    /// <summary>
    /// Rebuilds the grid from scratch on every call: tab highlight, filters, query, column layout
    /// and then one grid row per result row. It ends by showing div_individual and hiding the other
    /// category panels, whether or not rows were found.
    /// </summary>
    public void idiv_search()
    {
        // Only the individual tab cell gets the grey #c4c4c4 background; every other category cell
        // is reset to white so that one tab looks selected.
        td_stud.BgColor = "white";
        td_staff.BgColor = "white";
        td_par.BgColor = "white";
        td_comp.BgColor = "white";
        td_indi.BgColor = "#c4c4c4";
        td_mag.BgColor = "white";
        td_othr.BgColor = "white";
        td_search.BgColor = "white";
        lbl_norec.Visible = false;
        Fpspread5.Sheets[0].Visible = true;
        // Column headers share one style, teal background with black centred text, assigned as the
        // default so that each header cell added later picks it up.
        FarPoint.Web.Spread.StyleInfo blu = new FarPoint.Web.Spread.StyleInfo();
        blu.BackColor = System.Drawing.ColorTranslator.FromHtml("#0CA6CA");
        blu.ForeColor = System.Drawing.Color.Black;
        blu.HorizontalAlign = HorizontalAlign.Center;
        Fpspread5.ActiveSheetView.ColumnHeader.DefaultStyle = blu;
        Fpspread5.Sheets[0].RowHeader.Visible = false;
        Fpspread5.CommandBar.Visible = false;
        Fpspread5.Sheets[0].AutoPostBack = false;
        // Clears rows left over from an earlier search before anything new is added.
        Fpspread5.Sheets[0].RowCount = 0;
        string hourse = ddl_hour.SelectedItem.Text;
        string minitsse = ddl_minits.SelectedItem.Text;
        string timeformat = ddl_timeformate.SelectedItem.Text;
        string endhourse = ddl_endhour.SelectedItem.Text;
        string endminitsse = ddl_endminit.SelectedItem.Text;
        string endformat = ddl_endformate.SelectedItem.Text;
        string startime = hourse + ":" + minitsse + ":" + timeformat;
        string endtime = endhourse + ":" + endminitsse + ":" + endformat;
        // Both date boxes are split on '/' and their parts are used as day, month, year. The array
        // names are crossed over: arr_todate holds the from-date box and arr_fromdate holds the
        // to-date box.
        string[] arr_todate = txt_fromdate.Text.Split('/');
        string[] arr_fromdate = txt_todate.Text.Split('/');
        // The same value, 5, filters TapalInward.MemType in the first select, and the literal '5'
        // filters lettertbl in the second select.
        int Memtype = 5;
        DateTime dtfrom = new DateTime();
        DateTime dtto = new DateTime();
        // The parts are reordered from dd/MM/yyyy to MM/dd/yyyy before Convert.ToDateTime. A box
        // without two slashes leaves fewer than three parts, and indexing them throws.
        dtfrom = Convert.ToDateTime(arr_todate[1] + "/" + arr_todate[0] + "/" + arr_todate[2]);
        dtto = Convert.ToDateTime(arr_fromdate[1] + "/" + arr_fromdate[0] + "/" + arr_fromdate[2]);
        // tt is a page field that becomes the type filter in the query: 0 when the "in" radio is
        // checked, 1 otherwise. Later the type column is read back as boolean text, so 0 appears
        // as False.
        if (rdo_in.Checked == true)
        {
            tt = 0;
        }
        else
        {
            tt = 1;
        }

        string strquery = "";
        string status = "";
        // The status list is turned into text by SelectedValueList and placed inside the SQL
        // in('...') clause.
        if (cbl_status.Items.Count > 0)
        {
            status = Convert.ToString(SelectedValueList(cbl_status));
        }
        // When nothing is selected, status falls back to "0". Because the query wraps ViewStatus
        // in ISNULL(...,0), this fallback also matches letters whose ViewStatus is null.
        if (status.Trim() == "")
        {
            status = "0";
        }
        // With a staff code in session, the rows are limited to letters where that staff member
        // appears in either individual_code or ccindividual_code, through the condition text that
        // staffcodematch builds. Without one, the staff condition is left out.
        if (Session["Staff_Code"] != null && Session["Staff_Code"] != "")
        {
            // Dates go into the SQL as MM/dd/yyyy strings. Dates and times come out as text, in
            // style 103 (dd/mm/yyyy) and style 108 (hh:mi:ss). The later code splits
            // TapalInwardDate on '/' on the assumption that it has this dd/mm/yyyy shape.
            strquery = "select distinct ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,ViewStatus,DDNo,t.BankCode,BranchName,FromName,MoveTo,TapalMovementsID,ToDeptCode,ActionDesc,ActionStatus,CONVERT(varchar(10),TapalInwardTime,108)as TapalInwardTime,ToCCDeptCode,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,individual_code,ccindividual_code,RefNo,type,PaymentType,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,Paymentamount,TapalSubject,Priority,TapalType from TapalInward t,Registration r,staffmaster s where TapalInwardDate between '" + dtfrom.ToString("MM/dd/yyyy") + "' and '" + dtto.ToString("MM/dd/yyyy") + "'  and  MemType ='" + Memtype + "' and type='" + tt + "' and (" + staffcodematch("individual_code", Session["Staff_Code"].ToString()) + " or " + staffcodematch("ccindividual_code", Session["Staff_Code"].ToString()) + ") and ISNULL(t.ViewStatus,0) in('" + status + "')order by TapalInwardDate";
            // A second select is appended to the same command text, so the result carries two
            // tables: Tables[0] holds the letters and Tables[1] holds the lettertbl rows used for
            // attachments.
            strquery = strquery + " select * from lettertbl where Memtype='5'";
        }
        else
        {
            // Same column list and filters as the staff branch, without the
            // individual_code/ccindividual_code condition; only the position of the type column in
            // the select list differs.
            strquery = "select distinct ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,ViewStatus,DDNo,t.BankCode,BranchName,FromName,MoveTo,TapalMovementsID,ToDeptCode,ActionDesc,ActionStatus,CONVERT(varchar(10),TapalInwardTime,108)as TapalInwardTime,ToCCDeptCode,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,individual_code,ccindividual_code,RefNo,PaymentType,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,Paymentamount,type,TapalSubject,Priority,TapalType from TapalInward t,Registration r,staffmaster s where TapalInwardDate between '" + dtfrom.ToString("MM/dd/yyyy") + "' and '" + dtto.ToString("MM/dd/yyyy") + "'  and  MemType ='" + Memtype + "' and type='" + tt + "' and ISNULL(t.ViewStatus,0) in('" + status + "') order by TapalInwardDate";
            strquery = strquery + " select * from lettertbl where Memtype='5'";
        }

        if (strquery == "")
        {
            // Hides the grid and the report area and shows a prompt in lbl_err_indi.
            Fpspread5.Sheets[0].Visible = false;
            lbl_err_indi.Visible = true;
            lbl_err_indi.Text = "Kindly Select All List ";
            div_report.Visible = false;
            btn_del_stud.Visible = false;
        }
        else if (strquery != "")
        {
            // The command text and the hat field are passed to d2.select_method, and the result
            // replaces the ds field; every later read of Tables[0] and Tables[1] depends on this
            // order of the two selects.
            ds = d2.select_method(strquery, hat, "Text");
            // With no letters found, the grid, the header filter and column order panels, the
            // report area and the delete button are all hidden, and lbl_err_indi shows "No Records
            // Found".
            if (ds.Tables[0].Rows.Count == 0)
            {
                Fpspread5.Sheets[0].Visible = false;
                Fpspread5.Visible = false;
                lbl_err_indi.Visible = true;
                lbl_err_indi.Text = "No Records Found";
                div_report.Visible = false;
                pheaderfilter3.Visible = false;
                pcolumnorder3.Visible = false;
                btn_del_stud.Visible = false;
            }
            else if (ds.Tables[0].Rows.Count > 0)
            {
                lbl_err_indi.Visible = false;
                // Every selected option in cblcolumnorder3 is recorded in two places. hat4 maps
                // its display text to its value, which must be a column name of the first select.
                // ItemList_indi keeps the display texts in the order they were added, and that
                // order becomes the column order.
                for (int i = 0; i < cblcolumnorder3.Items.Count; i++)
                {
                    if (cblcolumnorder3.Items[i].Selected == true)
                    {
                        // hat4.Add is called once for each selected option, so hat4 must not
                        // already hold that option's text when this loop runs.
                        hat4.Add(cblcolumnorder3.Items[i].Text, cblcolumnorder3.Items[i].Value);
                        string cblname = cblcolumnorder3.Items[i].Text;
                        // The Contains check keeps ItemList_indi free of duplicates, so an option
                        // already in the list keeps its earlier position.
                        if (!ItemList_indi.Contains(cblname))
                        {
                            ItemList_indi.Add(cblcolumnorder3.Items[i].Text);
                        }
                        // tborder3 is rebuilt from the whole list to show the chosen order, for
                        // example three entries A, B, C give "A(1)  B(2)  C(3)  ".
                        tborder3.Text = "";
                        for (int row = 0; row < ItemList_indi.Count; row++)
                        {
                            tborder3.Text = tborder3.Text + ItemList_indi[row].ToString();
                            tborder3.Text = tborder3.Text + "(" + (row + 1).ToString() + ")  ";
                        }
                    }
                    // Turns off the first option so the user cannot change its checked state from
                    // the page; this is set on every pass of the loop.
                    cblcolumnorder3.Items[0].Enabled = false;
                }
                // When no column was chosen, the first three options are selected by default,
                // which needs cblcolumnorder3 to hold at least three items or Items[i] throws.
                if (ItemList_indi.Count == 0)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        cblcolumnorder3.Items[i].Selected = true;
                        hat4.Add(cblcolumnorder3.Items[i].Text, cblcolumnorder3.Items[i].Value);
                        string cblname = cblcolumnorder3.Items[i].Text;
                        if (!ItemList_indi.Contains(cblname))
                        {
                            ItemList_indi.Add(cblcolumnorder3.Items[i].Text);
                        }
                        tborder3.Text = "";
                        for (int row = 0; row < ItemList_indi.Count; row++)
                        {
                            tborder3.Text = tborder3.Text + ItemList_indi[row].ToString();
                            tborder3.Text = tborder3.Text + "(" + (row + 1).ToString() + ")  ";
                        }
                    }
                }
                // The layout starts with four fixed columns: 0 serial number, 1 row checkbox, 2
                // attachment, 3 View button. The chosen data columns follow from index 4 onward.
                Fpspread5.Sheets[0].ColumnHeader.RowCount = 1;
                Fpspread5.Sheets[0].ColumnCount = 4;
                Fpspread5.Sheets[0].ColumnHeader.Cells[0, 0].Text = "S.No";
                Fpspread5.Sheets[0].ColumnHeader.Cells[0, 0].Font.Bold = true;
                Fpspread5.Sheets[0].ColumnHeader.Cells[0, 0].Font.Name = "Book Antiqua";
                Fpspread5.Sheets[0].ColumnHeader.Cells[0, 0].Font.Size = FontUnit.Medium;
                Fpspread5.Sheets[0].ColumnHeader.Cells[0, 0].HorizontalAlign = HorizontalAlign.Center;
                Fpspread5.Sheets[0].ColumnHeader.Cells[0, 1].Text = "Select";
                Fpspread5.Sheets[0].ColumnHeader.Cells[0, 1].Font.Bold = true;
                Fpspread5.Sheets[0].ColumnHeader.Cells[0, 1].Font.Name = "Book Antiqua";
                Fpspread5.Sheets[0].ColumnHeader.Cells[0, 1].Font.Size = FontUnit.Medium;
                Fpspread5.Sheets[0].ColumnHeader.Cells[0, 1].HorizontalAlign = HorizontalAlign.Center;
                Fpspread5.Sheets[0].ColumnHeader.Cells[0, 2].Text = "Attachment";
                Fpspread5.Sheets[0].ColumnHeader.Cells[0, 2].Font.Bold = true;
                Fpspread5.Sheets[0].ColumnHeader.Cells[0, 2].Font.Name = "Book Antiqua";
                Fpspread5.Sheets[0].ColumnHeader.Cells[0, 2].Font.Size = FontUnit.Medium;
                Fpspread5.Sheets[0].ColumnHeader.Cells[0, 2].HorizontalAlign = HorizontalAlign.Center;
                Fpspread5.Sheets[0].ColumnHeader.Cells[0, 3].Text = "View Details";
                Fpspread5.Sheets[0].ColumnHeader.Cells[0, 3].Font.Bold = true;
                Fpspread5.Sheets[0].ColumnHeader.Cells[0, 3].Font.Name = "Book Antiqua";
                Fpspread5.Sheets[0].ColumnHeader.Cells[0, 3].Font.Size = FontUnit.Medium;
                Fpspread5.Sheets[0].ColumnHeader.Cells[0, 3].HorizontalAlign = HorizontalAlign.Center;
                // Builds a bold, centred AliceBlue style.
                FarPoint.Web.Spread.StyleInfo style = new FarPoint.Web.Spread.StyleInfo();
                style.Font.Size = FontUnit.Point(13);
                style.Font.Name = "Book Antiqua";
                style.Font.Bold = true;
                style.HorizontalAlign = HorizontalAlign.Center;
                style.ForeColor = System.Drawing.Color.Black;
                style.BackColor = System.Drawing.Color.AliceBlue;
                Fpspread5.Sheets[0].PageSize = Fpspread5.Sheets[0].RowCount;
                // One header cell is added per ItemList_indi entry, each at the column just
                // created by ColumnCount++. With two entries the sheet grows from 4 to 6 columns,
                // and the headers land at indexes 4 and 5.
                for (int row = 0; row < ItemList_indi.Count; row++)
                {
                    Fpspread5.Sheets[0].ColumnCount++;
                    Fpspread5.Sheets[0].ColumnHeader.Cells[Fpspread5.Sheets[0].ColumnHeader.RowCount - 1, Fpspread5.Sheets[0].ColumnCount - 1].Text = ItemList_indi[row].ToString();
                    Fpspread5.Sheets[0].ColumnHeader.Cells[Fpspread5.Sheets[0].ColumnHeader.RowCount - 1, Fpspread5.Sheets[0].ColumnCount - 1].Font.Name = "Book Antiqua";
                    Fpspread5.Sheets[0].ColumnHeader.Cells[Fpspread5.Sheets[0].ColumnHeader.RowCount - 1, Fpspread5.Sheets[0].ColumnCount - 1].Font.Bold = true;
                    Fpspread5.Sheets[0].ColumnHeader.Cells[Fpspread5.Sheets[0].ColumnHeader.RowCount - 1, Fpspread5.Sheets[0].ColumnCount - 1].Font.Size = FontUnit.Medium; ;
                }
                // Rows are reset again before the loop so that the grid row index always matches
                // the position in Tables[0].
                Fpspread5.Sheets[0].RowCount = 0;
                DataView dv = new DataView();
                for (int row = 0; row < ds.Tables[0].Rows.Count; row++)
                {
                    Fpspread5.Sheets[0].RowCount++;
                    // The serial number comes from the count field. This method increments it but
                    // does not reset it, so numbering carries on from whatever value count already
                    // holds.
                    count++;
                    Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, 0].Text = count.ToString();
                    // The cell Tag keeps TapalMovementsID on the serial cell, so the grid row
                    // stays tied to its database record after the table is gone.
                    Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, 0].Tag = Convert.ToString(ds.Tables[0].Rows[row]["TapalMovementsID"]);
                    Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
                    Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, 0].Font.Name = "Book Antiqua";
                    Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, 0].Font.Size = FontUnit.Medium;
                    string view = Convert.ToString(ds.Tables[0].Rows[row]["ViewStatus"]);
                    // ViewStatus is read as boolean text. Rows where it is "True" get a pink
                    // #F0A3CC background on the four fixed cells; the data cells get the same
                    // colour further down.
                    if (view == "True")
                    {
                        Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, 0].BackColor = System.Drawing.ColorTranslator.FromHtml("#F0A3CC");
                        Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, 1].BackColor = System.Drawing.ColorTranslator.FromHtml("#F0A3CC");
                        Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, 2].BackColor = System.Drawing.ColorTranslator.FromHtml("#F0A3CC");
                        Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, 3].BackColor = System.Drawing.ColorTranslator.FromHtml("#F0A3CC");
                    }
                    // The checkbox cell posts back as soon as it is ticked, because AutoPostBack
                    // is on.
                    FarPoint.Web.Spread.CheckBoxCellType dw = new FarPoint.Web.Spread.CheckBoxCellType();
                    dw.AutoPostBack = true;
                    Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, 1].CellType = dw;
                    Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, 1].HorizontalAlign = HorizontalAlign.Center;
                    Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, 1].Font.Name = "Book Antiqua";
                    Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, 1].Font.Size = FontUnit.Medium;

                    // Column 3 gets a plain button labelled View on every row.
                    FarPoint.Web.Spread.ButtonCellType btnbut = new FarPoint.Web.Spread.ButtonCellType();
                    btnbut.Text = "View";
                    Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, 3].CellType = btnbut;
                    Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, 3].HorizontalAlign = HorizontalAlign.Center;
                    Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, 3].Font.Name = "Book Antiqua";
                    Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, 3].Font.Size = FontUnit.Medium;
                    // The FromName value has its quotes doubled before it goes into the SQL
                    // literal, and the returned string is used as MemCode when matching attachment
                    // rows.
                    string staffcode = d2.GetFunction("select FromName  from TapalInward  where FromName='" + Convert.ToString(ds.Tables[0].Rows[row]["FromName"]).Replace("'", "''") + "'");
                    string responsedate = Convert.ToString(ds.Tables[0].Rows[row]["TapalInwardDate"]);
                    string tapalfk = Convert.ToString(ds.Tables[0].Rows[row]["TapalMovementsID"]);
                    // TapalInwardDate arrives as dd/mm/yyyy text. It is split and reordered to
                    // month/day/year so it can be parsed, then written back as MM/dd/yyyy to match
                    // the date field in the RowFilter.
                    string[] respondate = responsedate.Split('/');
                    DateTime dtres = Convert.ToDateTime(respondate[1] + "/" + respondate[0] + "/" + respondate[2]);

                    #region FileName

                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        // The filter picks the attachment rows for this letter by sender,
                        // TapalInward key and date. Quotes in the sender are doubled for DataView
                        // filter syntax. Setting RowFilter on DefaultView replaces the filter left
                        // by the previous row.
                        ds.Tables[1].DefaultView.RowFilter = "MemCode='" + staffcode.Replace("'", "''") + "' and TapalInwardFk='" + tapalfk + "' and date='" + dtres.ToString("MM/dd/yyyy") + "'";
                        dv = ds.Tables[1].DefaultView;
                        // Only the first matching attachment row is used. Its filename becomes the
                        // button caption and cell text, and its fileid goes in the cell Tag.
                        if (dv.Count > 0)
                        {
                            string fileNames = Convert.ToString(dv[0]["filename"]);
                            FarPoint.Web.Spread.ButtonCellType btSelect = new FarPoint.Web.Spread.ButtonCellType();
                            btSelect.ButtonType = FarPoint.Web.Spread.ButtonType.PushButton;
                            // The command name OneCommand is what identifies this button when the
                            // grid raises a button command.
                            btSelect.CommandName = "OneCommand";
                            Fpspread5.ActiveSheetView.Cells[Fpspread5.Sheets[0].RowCount - 1, 2].CellType = btSelect;
                            btSelect.Text = fileNames;
                            Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, 2].Text = fileNames;
                            Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, 2].Tag = Convert.ToString(dv[0]["fileid"]);
                        }
                        else
                        {
                            // Rows without a matching attachment get a locked attachment cell
                            // instead of a button.
                            Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, 2].Locked = true;
                        }
                    }
                    #endregion

                    // s starts at 3 and is increased before each write, so the first chosen column
                    // goes to index 4, right after the fixed columns, and stays in step with the
                    // headers added earlier.
                    int s = 3;
                    // The decoded display values are reset for each row, so a code missing from
                    // one row never shows another row's text.
                    string In_or_outtype = "";
                    string moveto = "";
                    string deptname = "";
                    string ccdeptname = "";
                    string staffname = "";
                    string ccstaffname = "";
                    string prioritytxt = "";
                    string tapaltypetxt = "";
                    string actionstatus = "";
                    string actiondesc = "";
                    string responsstaff = "";
                    string paytype = "";
                    string banktxt = "";
                    // Data cells are filled only when there is at least one chosen column mapping;
                    // otherwise the row keeps just its four fixed cells.
                    if (ItemList_indi.Count > 0 && hat4.Count > 0)
                    {
                        for (int wv = 0; wv < ItemList_indi.Count; wv++)
                        {
                            string colname = ItemList_indi[wv].ToString();
                            // hat4 turns the header text back into the column name. That name must
                            // exist in Tables[0], or the row lookup on the next line throws.
                            string getname = hat4[colname].ToString();
                            s++;
                            string value = ds.Tables[0].Rows[row][getname].ToString();
                            // Each known column name is decoded into text by its own lookup. A
                            // value of "0" or empty means no entry for most of these columns, and
                            // then the text stays blank instead of calling the lookup.
                            if (getname == "ResponseStaff")
                            {
                                if (value == "0" || value == "")
                                {
                                    responsstaff = "";
                                }
                                else
                                {
                                    responsstaff = getstaffname(value);
                                }
                            }
                            if (getname == "BankCode")
                            {
                                if (value != "")
                                {
                                    banktxt = gettextbank(value);
                                }
                                else
                                {
                                    banktxt = "";
                                }
                            }

                            if (getname == "ActionDesc")
                            {
                                if (value == "" || value == "0")
                                {
                                    actiondesc = "";
                                }
                                else
                                {
                                    actiondesc = getactiondesc(value);
                                }
                            }
                            if (getname == "ActionStatus")
                            {
                                if (value == "0" || value == "")
                                {
                                    actionstatus = "";
                                }
                                else
                                {
                                    actionstatus = getactionstatus(value);
                                }
                            }
                            // MoveTo codes 1, 2 and 3 map to Department, Individual, and
                            // Department and Individual; any other value leaves the text blank.
                            if (getname == "MoveTo")
                            {
                                if (value == "1")
                                {
                                    moveto = "Department";
                                }
                                if (value == "2")
                                {
                                    moveto = "Individual";
                                }
                                if (value == "3")
                                {
                                    moveto = "Department and Individual";
                                }

                            }
                            // Department codes can hold a comma-separated list. A single code goes
                            // straight to getdepartment, while several codes go to getnames
                            // together with getdepartment as the lookup to apply to each one.
                            if (getname == "ToDeptCode")
                            {
                                if (value.Trim() == "0" || value.Trim() == "")
                                {
                                    deptname = "";
                                }
                                else
                                {
                                    string[] codes = value.Split(',');
                                    if (codes.Length == 1)
                                    {
                                        deptname = getdepartment(value);
                                    }
                                    else
                                    {
                                        deptname = getnames(codes, getdepartment);

                                    }
                                }
                            }
                            // PaymentType 0 shows as Cheque and 1 as DD; anything else is blank.
                            if (getname == "PaymentType")
                            {
                                if (value.Trim() == "0")
                                {
                                    paytype = "Cheque";
                                }
                                else if (value.Trim() == "1")
                                {
                                    paytype = "DD";
                                }
                                else
                                {
                                    paytype = "";
                                }
                            }

                            if (getname == "ToCCDeptCode")
                            {
                                if (value.Trim() == "0" || value.Trim() == "")
                                {
                                    ccdeptname = "";
                                }
                                else
                                {
                                    string[] codes = value.Split(',');
                                    if (codes.Length == 1)
                                    {
                                        ccdeptname = getdepartment(value);
                                    }
                                    else
                                    {
                                        ccdeptname = getnames(codes, getdepartment);

                                    }
                                }

                            }
                            // Individual and CC individual codes follow the same single-code or
                            // list rule as the department codes, but use getstaffname as the
                            // lookup.
                            if (getname == "individual_code")
                            {
                                if (value.Trim() == "0" || value.Trim() == "")
                                {
                                    staffname = "";
                                }
                                else
                                {
                                    string[] codes = value.Split(',');
                                    if (codes.Length == 1)
                                    {
                                        staffname = getstaffname(value);
                                    }
                                    else
                                    {
                                        staffname = getnames(codes, getstaffname);

                                    }
                                }

                            }
                            if (getname == "ccindividual_code")
                            {
                                if (value.Trim() == "0" || value.Trim() == "")
                                {
                                    ccstaffname = "";
                                }
                                else
                                {
                                    string[] codes = value.Split(',');
                                    if (codes.Length == 1)
                                    {
                                        ccstaffname = getstaffname(value);
                                    }
                                    else
                                    {
                                        ccstaffname = getnames(codes, getstaffname);

                                    }
                                }
                            }
                            // For Priority and TapalType only "0" means none; an empty value is
                            // still passed to the lookup.
                            if (getname == "Priority")
                            {
                                if (value.Trim() == "0")
                                {
                                    prioritytxt = "";
                                }
                                else
                                {
                                    prioritytxt = getpriority(value);
                                }
                            }
                            if (getname == "TapalType")
                            {
                                if (value.Trim() == "0")
                                {
                                    tapaltypetxt = "";
                                }
                                else
                                {
                                    tapaltypetxt = gettapaltype(value);
                                }
                            }
                            // A "False" value in the type column, which is the stored form of tt =
                            // 0, is shown as IN.
                            if (getname == "type" && value == "False")
                            {
                                In_or_outtype = "IN";
                            }
                            if (value == "True")
                            {
                                In_or_outtype = "OUT";
                            }

                            FarPoint.Web.Spread.TextCellType txt = new FarPoint.Web.Spread.TextCellType();
                            Fpspread5.Sheets[0].Columns[2].CellType = txt;
                            // For decoded columns the cell shows the translated text, not the raw
                            // code. Each branch also sets that column's width again on every row:
                            // 200 for move, response staff and bank, 100 for payment and action,
                            // 350 for departments and staff names, 150 for priority and letter
                            // type, and 50 for type.
                            if (getname == "MoveTo")
                            {
                                Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Text = moveto;
                                Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Column.Width = 200;
                            }
                            else
                                if (getname == "ResponseStaff")
                                {
                                    Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Text = responsstaff;
                                    Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Column.Width = 200;
                                }
                                else
                                    if (getname == "BankCode")
                                    {
                                        Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Text = banktxt;
                                        Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Column.Width = 200;
                                    }
                                    else
                                        if (getname == "PaymentType")
                                        {
                                            Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Text = paytype;
                                            Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Column.Width = 100;
                                        }
                                        else
                                            if (getname == "ActionDesc")
                                            {
                                                Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Text = actiondesc;
                                                Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Column.Width = 100;
                                            }
                                            else
                                                if (getname == "ActionStatus")
                                                {
                                                    Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Text = actionstatus;
                                                    Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Column.Width = 100;
                                                }
                                                else
                                                    if (getname == "ToDeptCode")
                                                    {
                                                        Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Text = deptname;
                                                        Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Column.Width = 350;
                                                    }
                                                    else
                                                        if (getname == "ToCCDeptCode")
                                                        {
                                                            Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Text = ccdeptname;
                                                            Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Column.Width = 350;
                                                        }
                                                        else
                                                            if (getname == "individual_code")
                                                            {
                                                                Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Text = staffname;
                                                                Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Column.Width = 350;
                                                            }
                                                            else
                                                                if (getname == "ccindividual_code")
                                                                {
                                                                    Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Text = ccstaffname;
                                                                    Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Column.Width = 350;
                                                                }
                                                                else
                                                                    if (getname == "Priority")
                                                                    {
                                                                        Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Text = prioritytxt;
                                                                        Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Column.Width = 150;
                                                                    }
                                                                    else
                                                                        if (getname == "TapalType")
                                                                        {
                                                                            Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Text = tapaltypetxt;
                                                                            Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Column.Width = 150;

                                                                        }
                                                                        else
                                                                            if (getname == "type")
                                                                            {
                                                                                Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Text = In_or_outtype;
                                                                                Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Column.Width = 50;
                                                                                Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].HorizontalAlign = HorizontalAlign.Center;
                                                                            }
                                                                            else
                                                                            {
                                                                                // Any column without a decoder shows its raw value.
                                                                                // RefNo is centred and all others are left aligned;
                                                                                // widths are 100 for the date, 80 for the time and
                                                                                // 200 for the rest.
                                                                                if (getname == "RefNo")
                                                                                {
                                                                                    Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].HorizontalAlign = HorizontalAlign.Center;
                                                                                }
                                                                                else
                                                                                {
                                                                                    Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].HorizontalAlign = HorizontalAlign.Left;
                                                                                }
                                                                                if (getname == "TapalInwardDate")
                                                                                {
                                                                                    Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Column.Width = 100;
                                                                                }
                                                                                else if (getname == "TapalInwardTime")
                                                                                {
                                                                                    Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Column.Width = 80;
                                                                                }
                                                                                else
                                                                                {
                                                                                    Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Column.Width = 200;
                                                                                }
                                                                                Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Text = ds.Tables[0].Rows[row][getname].ToString();

                                                                            }
                            Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Font.Name = "Book Antiqua";
                            Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Font.Size = FontUnit.Medium;
                            // Locking the whole column makes the chosen data columns read-only in
                            // the grid.
                            Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].Column.Locked = true;
                            string viewstatus = Convert.ToString(ds.Tables[0].Rows[row]["ViewStatus"]);
                            // Carries the pink viewed-row colour from the fixed cells across to
                            // each data cell of the same row.
                            if (viewstatus == "True")
                            {
                                Fpspread5.Sheets[0].Cells[Fpspread5.Sheets[0].RowCount - 1, s].BackColor = System.Drawing.ColorTranslator.FromHtml("#F0A3CC");
                            }
                        }
                    }

                }

                // PageSize is set to the final row count so every result fits on one page with no
                // paging.
                Fpspread5.Sheets[0].PageSize = Fpspread5.Sheets[0].RowCount;
                // With CheckBox_column3 checked the grid is made wider, 900 instead of 740; the
                // height stays 420 either way.
                if (CheckBox_column3.Checked == true)
                {
                    Fpspread5.Width = 900;
                    Fpspread5.Height = 420;
                }
                else
                {
                    Fpspread5.Width = 740;
                    Fpspread5.Height = 420;
                }
                // On success the grid, the delete button, the header filter and column order
                // panels and the report area are shown again, undoing what the no-records branch
                // hides.
                Fpspread5.Visible = true;
                btn_del_stud.Visible = true;
                pheaderfilter3.Visible = true;
                pcolumnorder3.Visible = true;
                div_report.Visible = true;

            }
        }
        // Runs after both the empty and filled outcomes, so the individual panel is always the one
        // left visible.
        div_individual.Visible = true;
        div_staff.Visible = false;
        div_company.Visible = false;
        div_student.Visible = false;
        div_mag.Visible = false;
        div_others.Visible = false;
        div_parent.Visible = false;
        div_all.Visible = false;

    }
    /// <summary>
    /// Click handler for the magazine tab; it only calls mag_search.
    /// </summary>
    public void imgbtn_magazine_Click(object sender, EventArgs e)
    {
        mag_search();
    }


}
