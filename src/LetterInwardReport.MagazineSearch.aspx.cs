/*
 * Builds the magazine section of the letter inward report. It reads the date range, the in/out
 * radio and the status check boxes, sends a two-statement SQL batch, and fills the Fpspread6 grid
 * with one row per inward record. The grid has four fixed columns, then one column per field
 * ticked in cblcolumnorder4; hat5 maps each field's display text to its result column and
 * ItemList_mag keeps the display order. Code values in the chosen fields are turned into names by
 * lookup helpers before they are written, and attachments come from the second result set, matched
 * per row. At the end only the magazine panel is left visible.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class LetterInwardReport : System.Web.UI.Page
{
    #region Magazine Search

    /// <summary>
    /// Takes no arguments and reads every input from page controls, the session and page fields
    /// (tt, ds, hat5, ItemList_mag, count), so hat5 and ItemList_mag must already exist when it is
    /// called.
    /// </summary>
    public void mag_search()
    {
        // Only the magazine tab cell is shaded grey and the seven other tab cells are reset to
        // white, so one tab looks selected.
        td_stud.BgColor = "white";
        td_staff.BgColor = "white";
        td_par.BgColor = "white";
        td_comp.BgColor = "white";
        td_indi.BgColor = "white";
        td_mag.BgColor = "#c4c4c4";
        td_othr.BgColor = "white";
        td_search.BgColor = "white";
        lbl_norec.Visible = true;
        // The sheet is made visible before the search; the empty-result branch hides it again.
        Fpspread6.Sheets[0].Visible = true;

        // Default column header style: teal background, black centred text. The header cells set
        // further down also get their own font settings.
        FarPoint.Web.Spread.StyleInfo darkstyle = new FarPoint.Web.Spread.StyleInfo();

        darkstyle.BackColor = ColorTranslator.FromHtml("#0CA6CA");

        darkstyle.ForeColor = System.Drawing.Color.Black;

        darkstyle.HorizontalAlign = HorizontalAlign.Center;

        Fpspread6.ActiveSheetView.ColumnHeader.DefaultStyle = darkstyle;

        // Row headers and the command bar are hidden, so the S.No text in column 0 is the only row
        // label.
        Fpspread6.Sheets[0].RowHeader.Visible = false;

        Fpspread6.CommandBar.Visible = false;

        // The sheet itself does not post back; only the check box cells created per row do.
        Fpspread6.Sheets[0].AutoPostBack = false;

        // Clearing RowCount removes the rows of an earlier search before new ones are added.
        Fpspread6.Sheets[0].RowCount = 0;

        string hour = ddl_hour.SelectedItem.Text;

        string minits = ddl_minits.SelectedItem.Text;

        string am_pm = ddl_timeformate.SelectedItem.Text;

        string endhour = ddl_endhour.SelectedItem.Text;

        string endminit = ddl_endminit.SelectedItem.Text;

        string am_pm1 = ddl_endformate.SelectedItem.Text;

        string fromtime = hour + ":" + minits + ":" + am_pm;

        string totime = endhour + ":" + endminit + ":" + am_pm1;

        // The date boxes are read as day/month/year. The parts are reordered to month/day/year
        // before Convert.ToDateTime, which parses with the current culture. Text without two
        // slashes gives fewer than three parts, and the index access then throws.
        string[] dt = txt_fromdate.Text.Split(new char[]{ '/' });

        string[] ss = txt_todate.Text.Split(new char[] { '/' });

        // The same member type value filters both the TapalInward rows and the lettertbl rows, so
        // both result sets describe the same kind of record.
        int memtype1 = 6;

       
        DateTime datef = new DateTime();

        DateTime datet = new DateTime();

        datef = Convert.ToDateTime(dt[1] + "/" + dt[0] + "/" + dt[2]);

        datet = Convert.ToDateTime(ss[1] + "/" + ss[0] + "/" + ss[2]);

        // The radio choice becomes 0 or 1, and that number is compared with the type column in the
        // query.
        if (rdo_in.Checked == true)
        {
            tt = 0;
        }
        else
        {
            tt = 1;
        }
       

        string q1 = "";

        string stastus = "";

        // Ticked status values have single quotes doubled and are joined with ',' so that, placed
        // inside in('...'), values 0 and 1 become in('0','1').
        if (cbl_status.Items.Count > 0)
        {
            stastus = string.Join("','", cbl_status.Items.Cast<ListItem>().Where(li => li.Selected).Select(li => Convert.ToString(li.Value).Replace("'", "''")));
        }

        // With nothing ticked the filter falls back to in('0'). ISNULL in the query makes a null
        // ViewStatus count as 0, so those rows match this default.
        if (stastus.Trim() == "")
        {
            stastus = "0";
        }

        // With a staff code in session, only rows naming that staff member are kept, in either the
        // main list or the cc list. A match means the code is one whole entry of the comma list.
        if (Session["Staff_Code"]!=null && Session["Staff_Code"]!=(object)"")
        {
            // Dates go into the query as MM/dd/yyyy. CONVERT style 103 returns ActionDate, DDDate
            // and TapalInwardDate as dd/mm/yyyy text and style 108 returns the time as hh:mi:ss;
            // the row loop later splits the inward date in that form.
            q1 = "select distinct ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,ViewStatus,t.BankCode,BranchName,DDNo,MagazineName,PaymentType,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,Paymentamount,TapalMovementsID,MagazineType,ActionDesc,ActionStatus,MoveTo,CONVERT(varchar(10),TapalInwardTime,108)as TapalInwardTime,ToDeptCode,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,ToCCDeptCode,individual_code,ccindividual_code,RefNo,type,Priority,TapalType,TapalSubject from TapalInward t,Registration r,staffmaster s where TapalInwardDate between '" + datef.ToString("MM/dd/yyyy") + "' and '" + datet.ToString("MM/dd/yyyy") + "'  and MemType ='" + memtype1 + "' and type='" + tt + "' and (" + staffcodematch("individual_code", Session["Staff_Code"].ToString()) + " or " + staffcodematch("ccindividual_code", Session["Staff_Code"].ToString()) + ") and ISNULL(t.ViewStatus,0) in('" + stastus + "') order by TapalInwardDate";
            // A second select is appended to the same batch, so the result holds two tables: the
            // inward rows first and the lettertbl rows second.
            q1 = q1 + " select * from lettertbl where Memtype='" + memtype1 + "'";
        }
        else
        {
            // Without a staff code the query is the same apart from the staff condition, so every
            // row in the date range, direction and status is returned.
            q1 = "select distinct ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,ViewStatus,DDNo,t.BankCode,BranchName,MagazineName,PaymentType,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,Paymentamount,TapalMovementsID,MagazineType,ActionDesc,ActionStatus,MoveTo,CONVERT(varchar(10),TapalInwardTime,108)as TapalInwardTime,ToDeptCode,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,ToCCDeptCode,individual_code,ccindividual_code,RefNo,type,Priority,TapalType,TapalSubject from TapalInward t,Registration r,staffmaster s where TapalInwardDate between '" + datef.ToString("MM/dd/yyyy") + "' and '" + datet.ToString("MM/dd/yyyy") + "'  and MemType ='" + memtype1 + "' and type='" + tt + "' and ISNULL(t.ViewStatus,0) in('" + stastus + "') order by TapalInwardDate";
            q1 = q1 + " select * from lettertbl where Memtype='" + memtype1 + "'";
        }
        if (q1 == "")
        {
            Fpspread6.Sheets[0].Visible = false;
            lbl_err_mag.Visible = true;
            lbl_err_mag.Text = "Kindly Select All List ";
            div_report.Visible = false;
            btn_del_stud.Visible = false;
        }
        else if (q1 != "")
        {
            // The code below reads Tables[0] for the grid rows and Tables[1] for the attachment
            // lookups.
            ds = d2.select_method(q1, hat, "Text");

            // An empty first table hides the grid, both column panels and the delete button, and
            // shows the no-records message instead.
            if (ds.Tables[0].Rows.Count == 0)
            {
                Fpspread6.Sheets[0].Visible = false;
                Fpspread6.Visible = false;
                lbl_err_mag.Visible = true;
                lbl_err_mag.Text = "No Records Found";
                div_report.Visible = false;
                pheaderfilter4.Visible = false;
                pcolumnorder4.Visible = false;
                btn_del_stud.Visible = false;
            }
            else if (ds.Tables[0].Rows.Count > 0)
            {
                lbl_err_mag.Visible = false;

                // Each ticked field is recorded twice. hat5 maps its display text to its result
                // column name, and ItemList_mag keeps display order, skipping names already
                // present. tborder4 is rebuilt after each addition; for example, ticks on A then B
                // give "A(1)  B(2)  ".
                for (int i = 0; i < cblcolumnorder4.Items.Count; i++)
                {
                    if (cblcolumnorder4.Items[i].Selected == true)
                    {
                        hat5.Add(cblcolumnorder4.Items[i].Text, cblcolumnorder4.Items[i].Value);
                        string name1 = cblcolumnorder4.Items[i].Text;
                        if (!ItemList_mag.Contains(name1))
                           ItemList_mag.Add(cblcolumnorder4.Items[i].Text);
                        tborder4.Text = "";
                        for (int k = 0; k < ItemList_mag.Count; k++)
                        {
                            tborder4.Text = tborder4.Text + ItemList_mag[k].ToString();
                            tborder4.Text = tborder4.Text + "(" + (k + 1) + ")  ";

                        }

                    }
                    // The first list item is disabled on every pass, so the user cannot change its
                    // tick.
                    cblcolumnorder4.Items[0].Enabled = false;

                }

                // When nothing is ticked, the first three fields are ticked and used as the
                // default columns in list order. This needs at least three items in
                // cblcolumnorder4.
                if (ItemList_mag.Count == 0)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        cblcolumnorder4.Items[i].Selected = true;
                        hat5.Add(cblcolumnorder4.Items[i].Text, cblcolumnorder4.Items[i].Value);
                        string name1 = cblcolumnorder4.Items[i].Text;
                        if (!ItemList_mag.Contains(name1))
                            ItemList_mag.Add(cblcolumnorder4.Items[i].Text);
                        tborder4.Text = "";
                        for (int k = 0; k < ItemList_mag.Count; k++)
                        {
                            tborder4.Text = tborder4.Text + ItemList_mag[k].ToString();
                            tborder4.Text = tborder4.Text + "(" + (k + 1) + ")  ";

                        }


                    }

                }

                // Four fixed columns come first: S.No (0), Select (1), Attachment (2) and View
                // Details (3). Chosen fields start at index 4.
                Fpspread6.Sheets[0].ColumnHeader.RowCount = 1;

                Fpspread6.Sheets[0].ColumnCount = 4;

                Fpspread6.Sheets[0].ColumnHeader.Cells[0, 0].Text = "S.No";

                Fpspread6.Sheets[0].ColumnHeader.Cells[0, 0].Font.Bold = true;

                Fpspread6.Sheets[0].ColumnHeader.Cells[0, 0].Font.Name = "Book Antiqua";

                Fpspread6.Sheets[0].ColumnHeader.Cells[0, 0].Font.Size = FontUnit.Medium;

                Fpspread6.Sheets[0].ColumnHeader.Cells[0, 0].HorizontalAlign = HorizontalAlign.Center;

                Fpspread6.Sheets[0].ColumnHeader.Cells[0, 1].Text = "Select";

                Fpspread6.Sheets[0].ColumnHeader.Cells[0, 1].Font.Bold = true;

                Fpspread6.Sheets[0].ColumnHeader.Cells[0, 1].Font.Name = "Book Antiqua";

                Fpspread6.Sheets[0].ColumnHeader.Cells[0, 1].Font.Size = FontUnit.Medium;

                Fpspread6.Sheets[0].ColumnHeader.Cells[0, 1].HorizontalAlign = HorizontalAlign.Center;

                Fpspread6.Sheets[0].ColumnHeader.Cells[0, 2].Text = "Attachment";

                Fpspread6.Sheets[0].ColumnHeader.Cells[0, 2].Font.Bold = true;

                Fpspread6.Sheets[0].ColumnHeader.Cells[0, 2].Font.Name = "Book Antiqua";

                Fpspread6.Sheets[0].ColumnHeader.Cells[0, 2].Font.Size = FontUnit.Medium;

                Fpspread6.Sheets[0].ColumnHeader.Cells[0, 2].HorizontalAlign = HorizontalAlign.Center;

                Fpspread6.Sheets[0].ColumnHeader.Cells[0, 3].Text = "View Details";

                Fpspread6.Sheets[0].ColumnHeader.Cells[0, 3].Font.Bold = true;

                Fpspread6.Sheets[0].ColumnHeader.Cells[0, 3].Font.Name = "Book Antiqua";

                Fpspread6.Sheets[0].ColumnHeader.Cells[0, 3].Font.Size = FontUnit.Medium;

                Fpspread6.Sheets[0].ColumnHeader.Cells[0, 3].HorizontalAlign = HorizontalAlign.Center;

                FarPoint.Web.Spread.StyleInfo darkStyle = new FarPoint.Web.Spread.StyleInfo();

                darkStyle.Font.Size = 15;

                darkStyle.Font.Name = "Book Antiqua";

                darkStyle.Font.Bold = true;

                darkStyle.HorizontalAlign = HorizontalAlign.Center;

                darkStyle.ForeColor = Color.Black;

                darkStyle.BackColor = Color.AliceBlue;

                Fpspread6.Sheets[0].PageSize = Fpspread6.Sheets[0].RowCount;

                // One header cell is appended for each chosen field in ItemList_mag order, so
                // column 4 + k shows ItemList_mag[k]. The row loop writes values in the same
                // order.
                for (int i = 0; i < ItemList_mag.Count; i++)
                {

                    Fpspread6.Sheets[0].ColumnCount++;

                    Fpspread6.Sheets[0].ColumnHeader.Cells[Fpspread6.Sheets[0].ColumnHeader.RowCount - 1, Fpspread6.Sheets[0].ColumnCount - 1].Text = ItemList_mag[i].ToString();

                    Fpspread6.Sheets[0].ColumnHeader.Cells[Fpspread6.Sheets[0].ColumnHeader.RowCount - 1, Fpspread6.Sheets[0].ColumnCount - 1].Font.Name = "Book Antiqua";

                    Fpspread6.Sheets[0].ColumnHeader.Cells[Fpspread6.Sheets[0].ColumnHeader.RowCount - 1, Fpspread6.Sheets[0].ColumnCount - 1].Font.Bold = true;

                    Fpspread6.Sheets[0].ColumnHeader.Cells[Fpspread6.Sheets[0].ColumnHeader.RowCount - 1, Fpspread6.Sheets[0].ColumnCount - 1].Font.Size = FontUnit.Medium;

                }

                // Rows are added one at a time, so RowCount - 1 is always the row being filled.
                Fpspread6.Sheets[0].RowCount = 0;

                DataView dv = new DataView();

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    Fpspread6.Sheets[0].RowCount++;

                    // The serial number comes from the page field count, which is raised before it
                    // is written.
                    count++;

                    Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, 0].Text = count.ToString();

                    // The movement id is kept in the S.No cell's Tag, so each row carries its
                    // record id without a visible column.
                    Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, 0].Tag = Convert.ToString(ds.Tables[0].Rows[i]["TapalMovementsID"]);

                    Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;

                    Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, 0].Font.Name = "Book Antiqua";

                    Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, 0].Font.Size = FontUnit.Medium;

                    string status = Convert.ToString(ds.Tables[0].Rows[i]["ViewStatus"]);
                    // Rows whose ViewStatus reads True get a pink background on the four fixed
                    // columns. The chosen-field cells get the same colour at the end of their own
                    // loop.
                    if (status == "True")
                    {
                        Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, 0].BackColor = ColorTranslator.FromHtml("#F0A3CC");
                        Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, 1].BackColor = ColorTranslator.FromHtml("#F0A3CC");
                        Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, 2].BackColor = ColorTranslator.FromHtml("#F0A3CC");
                        Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, 3].BackColor = ColorTranslator.FromHtml("#F0A3CC");
                    }

                    // Each row gets its own check box with AutoPostBack, so ticking it posts the
                    // page back.
                    FarPoint.Web.Spread.CheckBoxCellType chk = new FarPoint.Web.Spread.CheckBoxCellType();

                    chk.AutoPostBack = true;

                    Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, 1].CellType = chk;

                    Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, 1].HorizontalAlign = HorizontalAlign.Center;

                    Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, 1].Font.Name = "Book Antiqua";

                    Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, 1].Font.Size = FontUnit.Medium;

                    // Column 3 holds a View button on every row.
                    FarPoint.Web.Spread.ButtonCellType buttontype = new FarPoint.Web.Spread.ButtonCellType();

                    buttontype.Text = "View";

                    Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, 3].CellType = buttontype;

                    Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, 3].HorizontalAlign = HorizontalAlign.Center;

                    Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, 3].Font.Name = "Book Antiqua";

                    Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, 3].Font.Size = FontUnit.Medium;

                    // The magazine name is looked up in TapalInward by its own value, with quotes
                    // doubled. The text returned is used as MemCode when the attachment table is
                    // filtered.
                    string mag_code = d2.GetFunction("select MagazineName  from TapalInward  where MagazineName='" + Convert.ToString(ds.Tables[0].Rows[i]["MagazineName"]).Replace("'", "''") + "'");

                    

                    // TapalInwardDate arrives as dd/mm/yyyy text (style 103). It is split and
                    // rebuilt as month/day/year so the filter below can compare it in MM/dd/yyyy
                    // form.
                    string dtini = Convert.ToString(ds.Tables[0].Rows[i]["TapalInwardDate"]);

                    string tapmovefk = Convert.ToString(ds.Tables[0].Rows[i]["TapalMovementsID"]);

                    string[] res = dtini.Split(new char[] { '/' });

                   
                    DateTime fromdates = Convert.ToDateTime(res[1] + "/" + res[0] + "/" + res[2]);


                    // Attachments are matched on MemCode, TapalInwardFk and date together, and
                    // only the first matching row is used.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        ds.Tables[1].DefaultView.RowFilter = "MemCode='" + Convert.ToString(mag_code).Replace("'", "''") + "' and TapalInwardFk='" + tapmovefk + "' and date='" + fromdates.ToString("MM/dd/yyyy") + "'";

                        dv = ds.Tables[1].DefaultView;

                        if (dv.Count > 0)
                        {
                            string filename = Convert.ToString(dv[0]["filename"]);

                            // On a match, column 2 becomes a push button that shows the file name,
                            // and the file id is stored in the cell's Tag.
                            Fpspread6.ActiveSheetView.Cells[Fpspread6.Sheets[0].RowCount - 1, 2].CellType = new FarPoint.Web.Spread.ButtonCellType("OneCommand", FarPoint.Web.Spread.ButtonType.PushButton, filename);
                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, 2].Text = filename;                          

                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, 2].Tag = Convert.ToString(dv[0]["fileid"]);


                        }
                        else
                        {
                          
                            // Without a match the attachment cell is locked, so nothing can be
                            // entered there.
                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, 2].Locked = true;
                        }
                    }
                // colcnt starts at 3 and is raised before each write, so the first chosen field
                // lands in column 4, matching the header order built above.
                int colcnt = 3;

                // These holders are declared inside the row loop, so each row starts with empty
                // text.
                string responsestaff = "";

                string actiondesc = "";

                string actionstatus = "";

                string deptname = "";

                string ccdeptname = "";

                string staffname = "";

                string ccstaffname = "";

                string moveto = "";

                string paymenttype = "";

                string bankname = "";

                string priority = "";

                string tapaltype = "";

                string inOut = "";

                // Field values are written only when both the display order and the hat5 mapping
                // hold entries.
                if (ItemList_mag.Count > 0 && hat5.Count > 0)
                {

                    for (int k = 0; k < ItemList_mag.Count; k++)
                    {
                        string name1 = ItemList_mag[k].ToString();

                        // hat5 turns the header text back into the result column name. The value
                        // is read as text, so a database null becomes an empty string.
                        string name = hat5[name1].ToString();
                        colcnt++;

                        string value = ds.Tables[0].Rows[i][name].ToString();

                       

                        // A code field is converted only while it is the current field. A zero or
                        // empty code shows as blank instead of being passed to a lookup.
                        if (name == "ResponseStaff")
                        {
                            if (value == "0" || value == "")
                            {
                                responsestaff = "";
                            }
                            else
                            {
                                responsestaff = getstaffname(value);
                            }
                        }

                        if (name == "ActionDesc")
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

                        // PaymentType 0 shows Cheque, 1 shows DD, and any other value shows blank.
                        if (name == "PaymentType")
                        {
                            if (value.Trim() == "0")
                            {
                                paymenttype = "Cheque";
                            }
                            else if (value.Trim() == "1")
                            {
                                paymenttype = "DD";
                            }
                            else
                            {
                                paymenttype = "";
                            }
                        }

                        // Any non-empty bank code, zero included, is passed to the bank lookup.
                        if (name == "BankCode")
                        {
                            if (value != "")
                            {

                                bankname = gettextbank(value);
                            }
                            else
                            {
                                bankname = "";
                            }
                        }


                       

                        if (name == "ActionStatus")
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

                        // MoveTo 1, 2 and 3 become Department, Individual, and Department and
                        // Individual. Any other value leaves moveto blank for the row.
                        if (name == "MoveTo")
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

                        if (name == "ToDeptCode")
                        {
                            if (value.Trim() == "0" || value.Trim() == "")
                            {
                                deptname = "";
                            }
                            else
                            {
                                // Code lists are comma separated. A single code is resolved
                                // directly. Otherwise every code is resolved and the names are
                                // joined with commas, e.g. "D1,D2,D3" shows all three names.
                                string[] nam = value.Split(new char[] { ',' });
                                if (nam.Length == 1)
                                {
                                    deptname = getdepartment(value);
                                }
                                else
                                {
                                    deptname = getnames(nam, getdepartment);
                                }
                            }
                        }

                        if (name == "ToCCDeptCode")
                        {
                            if (value.Trim() == "0" || value.Trim() == "")
                            {
                                ccdeptname = "";
                            }
                            else
                            {
                                // The cc departments are resolved the same way.
                                string[] nam = value.Split(new char[] { ',' });
                                if (nam.Length == 1)
                                {
                                    ccdeptname = getdepartment(value);
                                }
                                else
                                {
                                    ccdeptname = getnames(nam, getdepartment);
                                }
                            }
                        }

                        if (name == "individual_code")
                        {
                            if (value.Trim() == "0" || value.Trim() == "")
                            {
                                staffname = "";
                            }
                            else
                            {
                                // Individual staff are resolved the same way.
                                string[] nam = value.Split(new char[] { ',' });
                                if (nam.Length == 1)
                                {
                                    staffname = getstaffname(value);
                                }
                                else
                                {
                                    staffname = getnames(nam, getstaffname);
                                }
                            }
                        }

                        if (name == "ccindividual_code")
                        {
                            if (value.Trim() == "0" || value.Trim() == "")
                            {
                                ccstaffname = "";
                            }
                            else
                            {
                                // CC staff are resolved the same way.
                                string[] nam = value.Split(new char[] { ',' });
                                if (nam.Length == 1)
                                {
                                    ccstaffname = getstaffname(value);
                                }
                                else
                                {
                                    ccstaffname = getnames(nam, getstaffname);
                                }
                            }
                        }

                        // For Priority and TapalType only an exact 0 is blanked; an empty value
                        // still goes to its lookup.
                        if (name == "Priority")
                        {
                            if (value.Trim() == "0")
                            {
                                priority = "";
                            }
                            else
                            {
                                priority = getpriority(value);
                            }
                        }

                        if (name == "TapalType")
                        {
                            if (value.Trim() == "0")
                            {
                                tapaltype = "";
                            }
                            else
                            {
                                tapaltype = gettapaltype(value);
                            }
                        }

                        // The type column reads as False or True. False shows IN and True shows
                        // OUT.
                        if (name == "type" && value == "False")
                        {
                            inOut = "IN";
                        }

                        if (value == "True")
                        {
                            inOut = "OUT";
                        }

                        FarPoint.Web.Spread.TextCellType tb =new FarPoint.Web.Spread.TextCellType();
                        Fpspread6.Sheets[0].Columns[2].CellType = tb;

                        // Fields with a mapped or looked-up value write that value with a width
                        // set per field. The department and staff lists get the widest setting,
                        // 350, because joined names can run long.
                        if (name == "MoveTo")
                        {
                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Text = moveto;
                            
                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Column.Width = 200;
                        }
                        else if (name == "ResponseStaff")
                        {
                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Text = responsestaff;

                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Column.Width = 200;
                        }
                        else if (name == "BankCode")
                        {
                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Text = bankname;

                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Column.Width = 200;
                        }
                        else if (name == "ActionDesc")
                        {
                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Text = actiondesc;

                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Column.Width = 100;
                        }
                        else if (name == "PaymentType")
                        {
                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Text = paymenttype;

                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Column.Width = 100;
                        }
                        else if (name == "ActionStatus")
                        {
                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Text = actionstatus;

                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Column.Width = 100;
                        }
                        else if (name == "ToDeptCode")
                        {
                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Text = deptname;

                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Column.Width = 350;
                        }
                        else if (name == "ToCCDeptCode")
                        {
                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Text = ccdeptname;

                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Column.Width = 350;
                        }
                        else if (name == "individual_code")
                        {
                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Text = staffname;

                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Column.Width = 350;
                        }
                        else if (name == "ccindividual_code")
                        {
                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Text = ccstaffname;

                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Column.Width = 350;
                        }
                        else if (name == "Priority")
                        {
                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Text = priority;

                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Column.Width = 200;
                        }
                        else if (name == "TapalType")
                        {
                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Text = tapaltype;

                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Column.Width = 200;
                        }
                        else if (name == "type")
                        {
                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Text = inOut;

                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].HorizontalAlign = HorizontalAlign.Center;

                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Column.Width = 50;
                        }
                        else
                        {
                            // Any other field is copied as stored. RefNo is centred and the rest
                            // are left aligned; dates get width 100, times 80 and everything else
                            // 200.
                            if (name == "RefNo")
                            {
                                Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].HorizontalAlign = HorizontalAlign.Center;
                            }
                            else
                            {
                                Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].HorizontalAlign = HorizontalAlign.Left;
                            }

                            if (name == "TapalInwardDate")
                            {
                                Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Column.Width = 100;
                            }
                            else if (name == "TapalInwardTime")
                            {
                                Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Column.Width = 80;
                            }
                            else
                            {

                                Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Column.Width = 200;
                            }

                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Text = ds.Tables[0].Rows[i][name].ToString();
                        }

                        Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Font.Name = "Book Antiqua";

                        Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Font.Size = FontUnit.Medium;

                        // Locking the column keeps every chosen-field cell read-only. The fixed
                        // columns 1 to 3 keep their own settings.
                        Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].Column.Locked = true;

                        // This repeats the ViewStatus check used for the fixed columns, so a
                        // viewed row is pink across its whole width.
                        string statusress = Convert.ToString(ds.Tables[0].Rows[i]["ViewStatus"]);

                        if (statusress == "True")
                        {
                            Fpspread6.Sheets[0].Cells[Fpspread6.Sheets[0].RowCount - 1, colcnt].BackColor = ColorTranslator.FromHtml("#F0A3CC");
                        }
                    }
                }
            }
                // Setting PageSize to the row count puts every row on one page.
                Fpspread6.Sheets[0].PageSize = Fpspread6.Sheets[0].RowCount;

                Fpspread6.Width = 900;

                Fpspread6.Height = 420;
                // With rows present, the field filter panel, the delete button, the column order
                // panel, the grid and the report area are shown.
                pheaderfilter4.Visible = true;


                btn_del_stud.Visible = true;

                pcolumnorder4.Visible = true;

                Fpspread6.Visible = true;
                div_report.Visible = true;
            }
        }
        // Whatever the outcome, the magazine panel is shown and the seven other panels are hidden,
        // matching the tab shading set at the top.
        div_mag.Visible = true;
        div_student.Visible = false;
        div_staff.Visible = false;
        div_parent.Visible = false;
        div_individual.Visible = false;
        div_company.Visible = false;
        div_others.Visible = false;
        div_all.Visible = false;
    }

    #endregion
}
