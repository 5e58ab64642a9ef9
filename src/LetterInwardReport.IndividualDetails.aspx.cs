/*
 * Fills a five-column detail grid for the inward letter whose row is active in the first grid.
 * view_fpspd5 reads three keys from that row and runs one two-statement SQL batch. It then writes
 * Fpspread8 from top to bottom in sections: routing (from, to and copy targets) under a three-row
 * column header, then the subject, then buttons for any attachments, then payment lines.
 * Department, staff and bank codes become names through getdepartment, getstaffname, getnames and
 * gettextbank. The movement id is stored in the val_move field before the query uses it.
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
using System.Drawing;
using System.Drawing.Imaging;

public partial class LetterInwardReport : System.Web.UI.Page
{
    /// <summary>
    /// Rebuilds Fpspread8 on every call. Sections are appended by growing RowCount and always
    /// writing to the last row, RowCount - 1, so the order of the blocks below is the order shown
    /// on screen.
    /// </summary>
    public void view_fpspd5()
    {
        string inwid = "";
        // The active row index is turned into a string and parsed back for each cell read. The
        // three reads all use that same row: the Tag of column 0 holds the movement id, the text
        // of column 6 is the sender name, and the text of column 2 is the document id.
        int row = Fpspread5.ActiveSheetView.ActiveRow;
        inwid = row.ToString();
        val_move = Convert.ToString(Fpspread5.Sheets[0].Cells[Convert.ToInt32(inwid), 0].Tag);

        string sendername = Fpspread5.Sheets[0].Cells[Convert.ToInt32(inwid), 6].Text;
        string docid = Fpspread5.Sheets[0].Cells[Convert.ToInt32(inwid), 2].Text;

        // Two SELECT statements are sent as one batch, joined only by a space. Each value is
        // quoted after doubling its single quotes, so ab'c is written as 'ab''c'. Style 103
        // formats dates as dd/mm/yyyy and style 108 formats times as hh:mi:ss, and both fit in
        // varchar(11). DISTINCT removes identical rows from the three-table select. The code reads
        // the letter columns from Tables[0] and the lettertbl columns filename and fileid from
        // Tables[1].
        string a = "select distinct FromName,MoveTo,PaymentType,DDName,BranchName,t.BankCode,CONVERT(varchar(11),DDDate,103) as DDDate,DDNo,Paymentamount,ToDeptCode,CONVERT(varchar(11),TapalInwardTime,108) as TapalInwardTime,ToCCDeptCode,CONVERT(varchar(11),TapalInwardDate,103) as TapalInwardDate,individual_code,ccindividual_code,RefNo,type,TapalSubject,Priority,TapalType from TapalInward t,Registration r,staffmaster s where FromName='" + (sendername ?? "").Replace("'", "''") + "' and TapalMovementsID='" + (val_move ?? "").Replace("'", "''") + "'" + "" +
            " select * from lettertbl where Memtype='5' and filename='" + (docid ?? "").Replace("'", "''") + "' and TapalInwardFk='" + (val_move ?? "").Replace("'", "''") + "'";
        ds=d2.select_method_wo_parameter(a, "Text");

        // The column-header style applies to every header cell set below: white-on-teal colour
        // #0CA6CA with black text, centred. The command bar and row header are hidden, and
        // AutoPostBack is on so clicks in this grid post back.
        FarPoint.Web.Spread.StyleInfo styleheader = new FarPoint.Web.Spread.StyleInfo();
        styleheader.BackColor = System.Drawing.ColorTranslator.FromHtml("#0CA6CA");
        styleheader.ForeColor = System.Drawing.Color.Black;
        styleheader.HorizontalAlign = HorizontalAlign.Center;
        Fpspread8.ActiveSheetView.ColumnHeader.DefaultStyle = styleheader;
        Fpspread8.Sheets[0].PageSize = Fpspread8.Sheets[0].RowCount;
        Fpspread8.Sheets[0].RowHeader.Visible = false;
        Fpspread8.CommandBar.Visible = false;
        Fpspread8.Sheets[0].AutoPostBack = true;
        Fpspread8.Sheets[0].ColumnCount = 5;

        // Rows of an earlier letter are cleared first, whether or not this one has rows.
        Fpspread8.Sheets[0].RowCount = 0;
        if (ds.Tables[0].Rows.Count > 0)
        {
            // Three header rows give the nested heading, and RowCount - 3, - 2 and - 1 resolve to
            // header rows 0, 1 and 2. "From" covers all three rows of column 0. "To" covers one
            // row across columns 1 to 4. On row 1, "Department" spans columns 1-2 and "Individual"
            // spans columns 3-4. Row 2 holds the four leaf titles. The header is only rebuilt when
            // the letter query returns rows.
            Fpspread8.Sheets[0].ColumnHeader.RowCount = 3;
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 3, 0].Text = "From";
            Fpspread8.Sheets[0].ColumnHeaderSpanModel.Add(0, 0, 3, 1);                  
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 3, 0].Font.Bold = true;
            Fpspread8.Columns[0].Width = 200;
            Fpspread8.Columns[1].Width = 200;
            Fpspread8.Columns[2].Width = 200;
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 3, 1].Text = "To";
            Fpspread8.Sheets[0].ColumnHeaderSpanModel.Add(0, 1, 1, 4);
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 3, 1].Font.Bold = true;
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 2, 1].Text = "Department";
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 2, 1].Font.Bold = true;
            Fpspread8.Sheets[0].ColumnHeaderSpanModel.Add(1, 1, 1, 2);
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 1, 1].Text = "To Department";
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 1, 1].Font.Bold = true;
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 1, 2].Text = "CC Department";
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 1, 2].Font.Bold = true;
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 2, 3].Text = "Individual";
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 2, 3].Font.Bold = true;
            Fpspread8.Sheets[0].ColumnHeaderSpanModel.Add(1, 3, 1, 2);
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 1, 3].Text = "To Individual";
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 1, 3].Font.Bold = true;
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 1, 4].Text = "CC Individual";
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 1, 4].Font.Bold = true;

            // Each row of the letter result gives one routing row. MoveTo chooses which codes are
            // resolved: "1" resolves only the two department codes, "2" only the two staff codes,
            // and "3" all four. Any other value leaves all four name cells blank.
            for (i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Each code field may hold one code or a comma-separated list. A single code goes
                // straight to getdepartment or getstaffname, and a list goes through getnames with
                // that same lookup.
                string deptcode = ds.Tables[0].Rows[i]["ToDeptCode"].ToString();
                string ccdepcode = ds.Tables[0].Rows[i]["ToCCDeptCode"].ToString();
                string inscode = ds.Tables[0].Rows[i]["individual_code"].ToString();
                string ccinscode = ds.Tables[0].Rows[i]["ccindividual_code"].ToString();
                string moveto = ds.Tables[0].Rows[i]["MoveTo"].ToString();
                string todept2 = "";
                string ccdept2 = "";
                string toins = "";
                string ccins = "";

                string[] deptar;
                string[] ccdeptar;
                string[] insar;
                string[] ccinsar;

                if (inscode.Trim() == "")
                {
                    toins = "";
                }
                if (ccinscode.Trim() == "")
                {
                    ccins = "";
                }

                if (moveto == "1")
                {


                    // A code of "" or "0" means no department. A comma list resolves every
                    // entry; for example "4,7,9" shows the names for 4, 7 and 9 joined by commas.
                    if (deptcode.Trim() == "" || deptcode.Trim() == "0")
                    {
                        todept2 = "";
                    }
                    else
                    {
                        deptar = deptcode.Split(',');
                        if (deptar.Length == 1)
                        {
                            todept2 = getdepartment(deptcode);
                        }
                        else
                        {
                            todept2 = getnames(deptar, getdepartment);
                           
                        }
                    }
                    if (ccdepcode.Trim() == "" || ccdepcode.Trim() == "0")
                    {
                        ccdept2 = "";
                    }
                    else
                    {
                        ccdeptar = ccdepcode.Split(',');
                        if (ccdeptar.Length == 1)
                        {
                            ccdept2 = getdepartment(ccdepcode);
                        }
                        else
                        {
                            ccdept2 = getnames(ccdeptar, getdepartment);
                            
                        }
                    }
                }

                if (moveto == "2")
                {
                    // The same rule holds for staff codes: "0" or blank gives no name, and every
                    // code of a comma list is looked up. Here the "0" test runs on
                    // the untrimmed value, so " 0" is looked up.
                    if (inscode.Trim() == "" || inscode == "0")
                    {
                        toins = "";
                    }
                    else
                    {
                        insar = inscode.Split(',');
                        if (insar.Length == 1)
                        {
                            toins = getstaffname(inscode);
                        }
                        else
                        {
                            toins = getnames(insar, getstaffname);
                            
                        }
                    }
                    if (ccinscode.Trim() == "" || ccinscode == "0")
                    {
                        ccins = "";
                    }
                    else
                    {
                        ccinsar = ccinscode.Split(',');
                        if (ccinsar.Length == 1)
                        {
                            ccins = getstaffname(ccinscode);
                        }
                        else
                        {
                            ccins = getnames(ccinsar, getstaffname);
                           
                        }
                    }
                }
                
                // Case "3" combines the department branch of case "1" with the staff branch of
                // case "2", including the untrimmed "0" test on the staff codes.
                if (moveto == "3")
                {

                    if (deptcode.Trim() == "" || deptcode.Trim() == "0")
                    {
                        todept2 = "";
                    }
                    else
                    {
                        deptar = deptcode.Split(',');
                        if (deptar.Length == 1)
                        {
                            todept2 = getdepartment(deptcode);
                        }
                        else
                        {
                            todept2 = getnames(deptar, getdepartment);
                            
                        }
                    }
                    if (ccdepcode.Trim() == "" || ccdepcode.Trim() == "0")
                    {
                        ccdept2 = "";
                    }
                    else
                    {
                        ccdeptar = ccdepcode.Split(',');
                        if (ccdeptar.Length == 1)
                        {
                            ccdept2 = getdepartment(ccdepcode);
                        }
                        else
                        {
                            ccdept2 = getnames(ccdeptar, getdepartment);
                           
                        }
                    }

                    if (inscode.Trim() == "" || inscode == "0")
                    {
                        toins = "";
                    }
                    else
                    {
                         insar = inscode.Split(',');
                        if (insar.Length == 1)
                        {
                            toins = getstaffname(inscode);
                        }
                        else
                        {
                            toins = getnames(insar, getstaffname);
                            
                        }
                    }
                    if (ccinscode.Trim() == "" || ccinscode == "0")
                    {
                        ccins = "";
                    }
                    else
                    {
                         ccinsar = ccinscode.Split(',');
                        if (ccinsar.Length == 1)
                        {
                            ccins = getstaffname(ccinscode);
                        }
                        else
                        {
                            ccins = getnames(ccinsar, getstaffname);
                            
                        }
                    }
                }

                // Writes the routing row: the sender in column 0, then the to-department,
                // copy-department, to-staff and copy-staff names in columns 1 to 4. Every pass
                // resets columns 1 to 4 to 300 wide, which replaces the 200 set with the header.
                // Column 0 keeps 200.
                Fpspread8.Sheets[0].RowCount++;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Left;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = Convert.ToString(ds.Tables[0].Rows[i]["FromName"]);
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Size = FontUnit.Medium;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].HorizontalAlign = HorizontalAlign.Left;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Text = todept2;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Font.Size = FontUnit.Medium;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].HorizontalAlign = HorizontalAlign.Left;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Text = ccdept2;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Font.Size = FontUnit.Medium;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].HorizontalAlign = HorizontalAlign.Left;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Text = toins;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Font.Size = FontUnit.Medium;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].HorizontalAlign = HorizontalAlign.Left;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Text = ccins;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Font.Size = FontUnit.Medium;
                Fpspread8.Columns[1].Width = 300;
                Fpspread8.Columns[2].Width = 300;
                Fpspread8.Columns[3].Width = 300;
                Fpspread8.Columns[4].Width = 300;
            }

            
        }

        // The Subject heading row is added even when the letter query returned nothing. In that
        // case the grid holds only this heading, plus any attachment rows. Its single cell spans
        // all five columns.
        Fpspread8.Sheets[0].RowCount++;
        Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].BackColor = System.Drawing.ColorTranslator.FromHtml("#0CA6CA");
        Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = "Subject";
        Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
        Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Bold = true;
        Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Locked = true;
        Fpspread8.Sheets[0].SpanModel.Add(Fpspread8.Sheets[0].RowCount - 1, 0, 1, 5);
        // One subject row is written for each letter row. If the select yields two rows, the same
        // subject can therefore appear twice. Each subject cell spans the full width and is
        // locked.
        if (ds.Tables[0].Rows.Count > 0)
        {
            for (i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string docsubject = ds.Tables[0].Rows[i]["TapalSubject"].ToString();
                Fpspread8.Sheets[0].RowCount++;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = Convert.ToString(ds.Tables[0].Rows[i]["TapalSubject"]);
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Size = FontUnit.Medium;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Locked = true;
                Fpspread8.Sheets[0].SpanModel.Add(Fpspread8.Sheets[0].RowCount - 1, 0, 1, 5);
            }
        }

        // The attachment block appears only when the lettertbl query found rows. Its heading spans
        // all five columns like the other section titles.
        if (ds.Tables[1].Rows.Count > 0)
        {
            Fpspread8.Sheets[0].RowCount++;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].BackColor = System.Drawing.ColorTranslator.FromHtml("#0CA6CA");
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = "Attachment Document";
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Bold = true;
            Fpspread8.Sheets[0].SpanModel.Add(Fpspread8.Sheets[0].RowCount - 1, 0, 1, 5);

            for (i = 0; i < ds.Tables[1].Rows.Count; i++)
            {

                // Each attachment becomes a full-width push-button cell whose command name is
                // "OneCommand" and whose caption is the file name. The fileid goes into the cell
                // Tag, so the cell keeps the id while showing only the name.
                string AttachmentDoc1 = Convert.ToString(ds.Tables[1].Rows[i]["filename"]);

                Fpspread8.Sheets[0].RowCount++;
                Fpspread8.ActiveSheetView.Cells[Fpspread8.Sheets[0].RowCount - 1, 0].CellType = new FarPoint.Web.Spread.ButtonCellType("OneCommand", FarPoint.Web.Spread.ButtonType.PushButton, AttachmentDoc1);
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = AttachmentDoc1;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Tag = Convert.ToString(ds.Tables[1].Rows[i]["fileid"]);
                Fpspread8.Sheets[0].SpanModel.Add(Fpspread8.Sheets[0].RowCount - 1, 0, 1, 5);
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
            }
        }

        // The payment section is tied to the letter rows, not to the attachments. It has a title
        // row, then a row of five column titles, then one payment line per letter row.
        if (ds.Tables[0].Rows.Count > 0)
        {
            Fpspread8.Sheets[0].RowCount++;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].BackColor = System.Drawing.ColorTranslator.FromHtml("#0CA6CA");
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = "Payment Details";
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Bold = true;
            Fpspread8.Sheets[0].SpanModel.Add(Fpspread8.Sheets[0].RowCount - 1, 0, 1, 5);

            Fpspread8.Sheets[0].RowCount++;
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
                // PaymentType "0" is shown as Cheque and "1" as DD. Any other value, including an
                // empty one, shows a blank payment type.
                string paytype = Convert.ToString(ds.Tables[0].Rows[i]["PaymentType"]);
                string payddid = Convert.ToString(ds.Tables[0].Rows[i]["DDDate"]);
                string payamount = Convert.ToString(ds.Tables[0].Rows[i]["Paymentamount"]);
                string pagparty = "";
                if (paytype == "0")
                {
                    pagparty = "Cheque";
                }
                else if (paytype == "1")
                {
                    pagparty = "DD";
                }
                else
                {
                    pagparty = "";
                }
                string payuser = "";
                string payno = Convert.ToString(ds.Tables[0].Rows[i]["DDNo"]);
                string payname = Convert.ToString(ds.Tables[0].Rows[i]["DDName"]);
                // The number and name are joined with a char hyphen. For example, DDNo 123456 and
                // DDName City gives "123456-City". When both are empty the cell still shows "-".
                string payboth = payno + '-' + payname;
                string paybank = Convert.ToString(ds.Tables[0].Rows[i]["BankCode"]);
                string paybranch = Convert.ToString(ds.Tables[0].Rows[i]["BranchName"]);
                // The bank code is looked up even when it will not be shown. The condition tests
                // the raw code and the branch, not the looked-up name. For example, code 12 and
                // branch Main give the name returned for 12 followed by "-Main". If either raw
                // value is empty, the cell is blank.
                string paybank1 = gettextbank(paybank);
                if (paybank != "" && paybranch != "")
                {
                    payuser = paybank1 + '-' + paybranch;
                }
                else
                {
                    payuser = "";
                }
                // Column 0 is unlocked only for this cell. Columns 1 to 4 instead set Locked on
                // the whole column through Column.Locked, not on the single cell.
                Fpspread8.Sheets[0].RowCount++;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = payuser;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Size = FontUnit.Medium;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Locked = false;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Text = pagparty;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Font.Size = FontUnit.Medium;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Column.Locked = false;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Text = payddid;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Font.Size = FontUnit.Medium;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Column.Locked = false;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Text = payboth;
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
        // Page size is set to the final row count so every row built above shows on one page. The
        // value set before the rows were cleared was based on the old row count. The control size
        // stays fixed at 800 by 280 however many rows were added.
        Fpspread8.Sheets[0].PageSize = Fpspread8.Sheets[0].RowCount;
        Fpspread8.Width = 800;
        Fpspread8.Height = 280;
    }
}
