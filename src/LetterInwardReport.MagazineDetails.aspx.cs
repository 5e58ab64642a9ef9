/*
 * Shows the details of one magazine inward entry in the Fpspread8 grid, based on the row the user
 * has active in Fpspread6. The movement id, magazine name and file name are read from that row and
 * used in one two-statement query. The results are then written to Fpspread8 in a fixed order: a
 * recipient grid, a Subject section, an Attachment Document section and a Payment Details section.
 * Department and staff codes are turned into names through getdepartment, getstaffname, getnames
 * and gettextbank. The method reads and overwrites the class fields val_move, ds and i, and runs
 * its query through d2.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using Farpoint = FarPoint.Web.Spread;

public partial class LetterInwardReport : System.Web.UI.Page
{
    /// <summary>
    /// Takes no parameters. All input comes from the active row of Fpspread6 and all output goes
    /// into Fpspread8, so a row in Fpspread6 must be active before this is called. Any earlier
    /// contents of Fpspread8 rows are replaced.
    /// </summary>
    public void view_fpspd6()
    {
        string activerow = "";
        // The index is stored as a string and converted back with Convert.ToInt32 at each cell
        // lookup. Both forms always name the same row.
        int row = Fpspread6.ActiveSheetView.ActiveRow;
        activerow = row.ToString();

        // The movement id comes from the Tag of column 0, not from its text. val_move is a field,
        // so the id stays on the page object after the method returns. The same value filters both
        // selects below.
        val_move = Convert.ToString(Fpspread6.Sheets[0].Cells[Convert.ToInt32(activerow), 0].Tag);

        // Column 6 supplies the value matched against MagazineName. Column 2 supplies the value
        // matched against lettertbl.filename.
        string Magazinename = Fpspread6.Sheets[0].Cells[Convert.ToInt32(activerow), 6].Text;
        string filenames = Fpspread6.Sheets[0].Cells[Convert.ToInt32(activerow), 2].Text;

        // Each value is placed inside single quotes in the SQL text, so every quote is doubled
        // first; "Kid's Corner" becomes "Kid''s Corner". A null becomes an empty string, which
        // then matches only rows whose column holds an empty string.
        string safeMagazinename = (Magazinename ?? "").Replace("'", "''");
        string safeFilenames = (filenames ?? "").Replace("'", "''");
        string safeMove = (val_move ?? "").Replace("'", "''");

        // The code reads ds.Tables[0] for this select and ds.Tables[1] for the lettertbl select,
        // so the two statements must stay in this order. DISTINCT returns one row per unique
        // combination of the listed columns. Each remaining row later produces one recipient row,
        // one subject row and one payment row. Style 103 formats the dates as dd/mm/yyyy and style
        // 108 formats the time as hh:mm:ss.
        string selectqueyr = "select distinct MagazineName,MagazineType,MoveTo,PaymentType,BranchName,t.BankCode,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,DDNo,Paymentamount,CONVERT(varchar(10),TapalInwardTime,108)as TapalInwardTime,ToDeptCode,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,ToCCDeptCode,individual_code, ccindividual_code,RefNo,type,Priority,TapalType,TapalSubject from TapalInward t,Registration r,staffmaster s where MagazineName='" + safeMagazinename + "' and TapalMovementsID='" + safeMove + "'";
        // The leading space keeps the two statements apart in the batch. Memtype '6' together with
        // the movement id selects this entry's attachment files.
        selectqueyr = selectqueyr + " select * from lettertbl where Memtype='6' and filename='" + safeFilenames + "' and TapalInwardFk='" + safeMove + "'";
        ds = d2.select_method_wo_parameter(selectqueyr, "Text");

        // Column header cells get this colour. The same colour code is used for the banner rows
        // below, so each section label looks like a header.
        FarPoint.Web.Spread.StyleInfo Style = new FarPoint.Web.Spread.StyleInfo();
        Style.BackColor = System.Drawing.ColorTranslator.FromHtml("#0CA6CA");
        Style.ForeColor = System.Drawing.Color.Black;
        Style.HorizontalAlign = HorizontalAlign.Center;
        Fpspread8.ActiveSheetView.ColumnHeader.DefaultStyle = Style;
        // This uses the row count of the previous contents. PageSize is set again at the end, and
        // that later value is the one that takes effect.
        Fpspread8.Sheets[0].PageSize = Fpspread8.Sheets[0].RowCount;
        Fpspread8.Sheets[0].RowHeader.Visible = false;
        Fpspread8.CommandBar.Visible = false;
        Fpspread8.Sheets[0].AutoPostBack = true;
        // Five columns hold the "From" value and the four recipient lists. Every banner row below
        // spans columns 0 to 4 through SpanModel.Add(row, 0, 1, 5).
        Fpspread8.Sheets[0].ColumnCount = 5;
        // The three-row header and the recipient rows appear only when the letter query returned
        // rows. The Subject banner below is added either way.
        // Rows of an earlier letter are cleared first, whether or not this one has rows.
        Fpspread8.Sheets[0].RowCount = 0;
        if (ds.Tables[0].Rows.Count > 0)
        {
            // With three header rows, RowCount - 3, - 2 and - 1 address header rows 0, 1 and 2.
            // Changing the header row count shifts every label set below.
            Fpspread8.Sheets[0].ColumnHeader.RowCount = 3;
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 3, 0].Text = "From";
            // The arguments are start row, start column, row count and column count. "From" covers
            // all three header rows of column 0.
            Fpspread8.Sheets[0].ColumnHeaderSpanModel.Add(0, 0, 3, 1);
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 3, 0].Font.Bold = true;
            Fpspread8.Columns[0].Width = 200;
            Fpspread8.Columns[1].Width = 200;
            Fpspread8.Columns[2].Width = 200;

            //To Department
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 3, 1].Text = "To";
            // "To" spans header row 0 over columns 1 to 4. Below it, "Department" (columns 1–2)
            // and "Individual" (columns 3–4) sit in row 1, and the four leaf labels sit in row 2.
            Fpspread8.Sheets[0].ColumnHeaderSpanModel.Add(0, 1, 1, 4);
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 3, 1].Font.Bold = true;
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 2, 1].Text = "Department";
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 2, 1].Font.Bold = true;
            Fpspread8.Sheets[0].ColumnHeaderSpanModel.Add(1, 1, 1, 2);
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 1, 1].Text = "To Department";
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 1, 1].Font.Bold = true;
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 1, 2].Text = "CC Department";
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 1, 2].Font.Bold = true;

            //To Individual 
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 2, 3].Text = "Individual";
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 2, 3].Font.Bold = true;
            Fpspread8.Sheets[0].ColumnHeaderSpanModel.Add(1, 3, 1, 2);
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 1, 3].Text = "To Individual";
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 1, 3].Font.Bold = true;
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 1, 4].Text = "CC Individual";
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 1, 4].Font.Bold = true;


            // i is a class field, not a local variable. Each loop in this method restarts it from
            // 0 and leaves it equal to the row count. One sheet row is added per result row.
            for (i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Each code column holds either a single code or several codes separated by
                // commas, such as "4,9".
                string todeptcode = ds.Tables[0].Rows[i]["ToDeptCode"].ToString();
                string togdeptcode = ds.Tables[0].Rows[i]["ToCCDeptCode"].ToString();
                string indecode = ds.Tables[0].Rows[i]["individual_code"].ToString();
                string ccindcode = ds.Tables[0].Rows[i]["ccindividual_code"].ToString();
                string moveto = ds.Tables[0].Rows[i]["MoveTo"].ToString();

                string deptname;
                string deptname2;
                string deptname3;
                string deptname4;
                string staffname;
                string staffname2;
                string staffname3;
                string staffname4;
                string deptname_all;
                string deptname_gall;
                string staffname_all;
                string staffname_gall;
                deptname = "";
                deptname2 = "";
                deptname3 = "";
                deptname4 = "";
                staffname = "";
                staffname2 = "";
                staffname3 = "";
                staffname4 = "";
                deptname_all = "";
                deptname_gall = "";
                staffname_all = "";
                staffname_gall = "";

                if (indecode.Trim() == "")
                {
                    staffname_all = "";
                }
                if (ccindcode.Trim() == "")
                {
                    staffname_gall = "";
                }

                // MoveTo decides which recipient cells are filled: "1" fills departments only, "2"
                // fills individuals only, and "3" fills both. Any other value leaves all four
                // recipient cells blank. The comparison is exact, with no trimming.
                if (moveto == "1")
                {
                    // An empty value, or "0" after trimming, means no department; no lookup is
                    // made and the cell stays blank.
                    if (todeptcode.Trim() == "" || todeptcode.Trim() == "0")
                    {
                        deptname_all = "";
                    }
                    else
                    {
                        string ss = todeptcode;
                        string[] split = ss.Split(new Char[] { ',' });
                        // A code with no commas splits into one piece and is looked up directly
                        // with getdepartment. "4,9" splits into two pieces, which are passed to
                        // getnames together with getdepartment to build the cell text.
                        if (split.Length == 1)
                        {
                            deptname_all = getdepartment(todeptcode);
                        }
                        else
                        {
                            deptname_all = getnames(split, getdepartment);
                        }
                    }
                    if (togdeptcode.Trim() == "" || togdeptcode.Trim() == "0")
                    {
                        deptname_gall = "";
                    }
                    else
                    {
                        string ss = togdeptcode;
                        string[] split = ss.Split(new Char[] { ',' });
                        if (split.Length == 1)
                        {
                            deptname_gall = getdepartment(togdeptcode);
                        }
                        else
                        {
                            deptname_gall = getnames(split, getdepartment);
                        }
                    }
                }
                if (moveto == "2")
                {
                    // Only the empty test trims here; "0" must match exactly, so " 0" would be
                    // passed on to getstaffname. The department checks trim in both tests.
                    if (indecode.Trim() == "" || indecode == "0")
                    {
                        staffname_all = "";
                    }
                    else
                    {
                        string ss = indecode;
                        string[] split = ss.Split(new Char[] { ',' });
                        if (split.Length == 1)
                        {
                            // Individual codes use getstaffname in the same way departments use
                            // getdepartment, including the getnames path for comma lists.
                            staffname_all = getstaffname(indecode);
                        }
                        else
                        {
                            staffname_all = getnames(split, getstaffname);
                        }
                    }
                    if (ccindcode.Trim() == "" || ccindcode == "0")
                    {
                        staffname_gall = "";
                    }
                    else
                    {
                        string ss = ccindcode;
                        string[] split = ss.Split(new Char[] { ',' });
                        if (split.Length == 1)
                        {
                            staffname_gall = getstaffname(ccindcode);
                        }
                        else
                        {
                            staffname_gall = getnames(split, getstaffname);
                        }
                    }
                }

                // Case "3" repeats the department logic of case "1" and the individual logic of
                // case "2". A change to either case needs the same change here.
                if (moveto == "3")
                {
                    //// To Department
                    if (todeptcode.Trim() == "" || todeptcode.Trim() == "0")
                    {
                        deptname_all = "";
                    }
                    else
                    {
                        string ss = todeptcode;
                        string[] split = ss.Split(new Char[] { ',' });
                        if (split.Length == 1)
                        {
                            deptname_all = getdepartment(todeptcode);
                        }
                        else
                        {
                            deptname_all = getnames(split, getdepartment);
                        }
                    }

                    //CC Departmnet
                    if (togdeptcode.Trim() == "" || togdeptcode.Trim() == "0")
                    {
                        deptname_gall = "";
                    }
                    else
                    {
                        string ss = togdeptcode;
                        string[] split = ss.Split(new Char[] { ',' });
                        if (split.Length == 1)
                        {
                            deptname_gall = getdepartment(togdeptcode);
                        }
                        else
                        {
                            deptname_gall = getnames(split, getdepartment);
                        }
                    }

                    //// To Individual
                    if (indecode.Trim() == "" || indecode == "0")
                    {
                        staffname_all = "";
                    }
                    else
                    {
                        string ss = indecode;
                        string[] split = ss.Split(new Char[] { ',' });
                        if (split.Length == 1)
                        {
                            staffname_all = getstaffname(indecode);
                        }
                        else
                        {
                            staffname_all = getnames(split, getstaffname);
                        }
                    }

                    //// CC Individual
                    if (ccindcode.Trim() == "" || ccindcode == "0")
                    {
                        staffname_gall = "";
                    }
                    else
                    {
                        string ss = ccindcode;
                        string[] split = ss.Split(new Char[] { ',' });
                        if (split.Length == 1)
                        {
                            staffname_gall = getstaffname(ccindcode);
                        }
                        else
                        {
                            staffname_gall = getnames(split, getstaffname);
                        }
                    }
                }
                // Rows are added by increasing RowCount by one, so RowCount - 1 is always the new
                // row. Column 0 gets MagazineName under the "From" header.
                Fpspread8.Sheets[0].RowCount = Fpspread8.Sheets[0].RowCount + 1;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Left;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = Convert.ToString(ds.Tables[0].Rows[i]["MagazineName"]);
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Size = FontUnit.Medium;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].HorizontalAlign = HorizontalAlign.Left;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Text = deptname_all;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Font.Size = FontUnit.Medium;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].HorizontalAlign = HorizontalAlign.Left;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Text = deptname_gall;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Font.Size = FontUnit.Medium;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].HorizontalAlign = HorizontalAlign.Left;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Text = staffname_all;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Font.Size = FontUnit.Medium;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].HorizontalAlign = HorizontalAlign.Left;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Text = staffname_gall;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Font.Size = FontUnit.Medium;

                // These widths are set inside the loop, so once any row is written, columns 1 to 4
                // become 300 wide. That replaces the 200 set earlier for columns 1 and 2. Column 0
                // stays at 200.
                Fpspread8.Columns[1].Width = 300;
                Fpspread8.Columns[2].Width = 300;
                Fpspread8.Columns[3].Width = 300;
                Fpspread8.Columns[4].Width = 300;

            }
        }

        // The Subject banner is added even when the first result set is empty. In that case it is
        // followed only by any attachment rows.
        Fpspread8.Sheets[0].RowCount = Fpspread8.Sheets[0].RowCount + 1;
        Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].BackColor = System.Drawing.ColorTranslator.FromHtml("#0CA6CA");
        Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = "Subject";
        Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
        Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Bold = true;
        Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Locked = true;
        Fpspread8.Sheets[0].SpanModel.Add(Fpspread8.Sheets[0].RowCount - 1, 0, 1, 5);

        if (ds.Tables[0].Rows.Count > 0)
        {
            // One subject row is written per result row, so several result rows repeat their
            // subjects. Each subject row spans all five columns and is locked.
            for (i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string subject = ds.Tables[0].Rows[i]["TapalSubject"].ToString();

                Fpspread8.Sheets[0].RowCount = Fpspread8.Sheets[0].RowCount + 1;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = Convert.ToString(ds.Tables[0].Rows[i]["TapalSubject"]);
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Size = FontUnit.Medium;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Locked = true;
                Fpspread8.Sheets[0].SpanModel.Add(Fpspread8.Sheets[0].RowCount - 1, 0, 1, 5);
            }
        }
        // The attachment section appears only when the lettertbl select returned rows.
        if (ds.Tables[1].Rows.Count > 0)
        {
            Fpspread8.Sheets[0].RowCount = Fpspread8.Sheets[0].RowCount + 1;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].BackColor = System.Drawing.ColorTranslator.FromHtml("#0CA6CA");
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = "Attachment Document";
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Bold = true;
            Fpspread8.Sheets[0].SpanModel.Add(Fpspread8.Sheets[0].RowCount - 1, 0, 1, 5);
            for (i = 0; i < ds.Tables[1].Rows.Count; i++)
            {
                string fname = Convert.ToString(ds.Tables[1].Rows[i]["filename"]);
                Fpspread8.Sheets[0].RowCount = Fpspread8.Sheets[0].RowCount + 1;
                // Each file becomes a link-button cell whose command name is "OneCommand" and
                // whose text is the file name. The fileid is kept in the cell Tag and is not
                // shown.
                Fpspread8.ActiveSheetView.Cells[Fpspread8.Sheets[0].RowCount - 1, 0].CellType = new FarPoint.Web.Spread.ButtonCellType("OneCommand", FarPoint.Web.Spread.ButtonType.LinkButton, fname);
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = fname;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Tag = Convert.ToString(ds.Tables[1].Rows[i]["fileid"]);
                Fpspread8.Sheets[0].SpanModel.Add(Fpspread8.Sheets[0].RowCount - 1, 0, 1, 5);
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
            }
        }
        ////Payment Details

        if (ds.Tables[0].Rows.Count > 0)
        {
            Fpspread8.Sheets[0].RowCount = Fpspread8.Sheets[0].RowCount + 1;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].BackColor = System.Drawing.ColorTranslator.FromHtml("#0CA6CA");
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = "Payment Details";
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Bold = true;
            Fpspread8.Sheets[0].SpanModel.Add(Fpspread8.Sheets[0].RowCount - 1, 0, 1, 5);

            Fpspread8.Sheets[0].RowCount = Fpspread8.Sheets[0].RowCount + 1;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].BackColor = System.Drawing.ColorTranslator.FromHtml("#0CA6CA");
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = "Bank & Branch";
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Bold = true;

            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].BackColor = System.Drawing.ColorTranslator.FromHtml("#0CA6CA");
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Text = "Payment Type";
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].HorizontalAlign = HorizontalAlign.Center;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Font.Bold = true;

            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].BackColor = System.Drawing.ColorTranslator.FromHtml("#0CA6CA");
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Text = "Payment Date";
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].HorizontalAlign = HorizontalAlign.Center;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Font.Bold = true;

            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].BackColor = System.Drawing.ColorTranslator.FromHtml("#0CA6CA");
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Text = "Payment No and Name";
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].HorizontalAlign = HorizontalAlign.Center;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Font.Bold = true;

            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].BackColor = System.Drawing.ColorTranslator.FromHtml("#0CA6CA");
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Text = "Payment Amount";
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].HorizontalAlign = HorizontalAlign.Center;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Font.Bold = true;
            for (i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string paytype = Convert.ToString(ds.Tables[0].Rows[i]["PaymentType"]);
                string paydate = Convert.ToString(ds.Tables[0].Rows[i]["DDDate"]);
                string payamount = Convert.ToString(ds.Tables[0].Rows[i]["Paymentamount"]);
                string paytype_ty = "";
                // PaymentType "0" shows as Cheque and "1" as DD. Any other value shows blank,
                // including a database null, which Convert.ToString turns into an empty string.
                if (paytype == "0")
                {
                    paytype_ty = "Cheque";
                }
                else if (paytype == "1")
                {
                    paytype_ty = "DD";
                }
                else
                {
                    paytype_ty = "";
                }

                string bankbran = "";

                string payno = Convert.ToString(ds.Tables[0].Rows[i]["DDNo"]);
                string payname = Convert.ToString(ds.Tables[0].Rows[i]["DDName"]);

                // Adding a char to a string concatenates them, so "123456" and "Main Road" give
                // "123456-Main Road". When both values are empty the cell shows "-".
                string payno_payname = payno + '-' + payname;

                string bankcode = Convert.ToString(ds.Tables[0].Rows[i]["BankCode"]);
                string bankname = Convert.ToString(ds.Tables[0].Rows[i]["BranchName"]);
                // gettextbank is called for every row, even when its result is not used below.
                string bankname_name = gettextbank(bankcode);

                // The bank cell is filled only when both BankCode and BranchName are non-empty. It
                // then shows the name returned by gettextbank, a '-', and the branch name.
                if (bankcode != "" && bankname != "")
                {
                    bankbran = bankname_name + '-' + bankname;
                }
                else
                {
                    bankbran = "";
                }
                Fpspread8.Sheets[0].RowCount = Fpspread8.Sheets[0].RowCount + 1;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = bankbran;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Size = FontUnit.Medium;
                // Locked is set on this one cell, so the subject cells of column 0 stay locked.
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Locked = false;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Text = paytype_ty;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Font.Size = FontUnit.Medium;
                // Column.Locked is set on column 1 as a whole, not on this one cell, so it also
                // covers that column's cells in earlier rows. The same applies to columns 2 to 4
                // below.
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Column.Locked = false;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Text = paydate;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Font.Size = FontUnit.Medium;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Column.Locked = false;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Text = payno_payname;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Font.Size = FontUnit.Medium;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Column.Locked = false;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Text = payamount;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Font.Size = FontUnit.Medium;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Column.Locked = false;
            }
        }
        // Making PageSize equal to the final row count shows every row on one page. The grid size
        // is fixed at 800 by 280.
        Fpspread8.Sheets[0].PageSize = Fpspread8.Sheets[0].RowCount;
        Fpspread8.Width = 800;
        Fpspread8.Height = 280;

    }
}
