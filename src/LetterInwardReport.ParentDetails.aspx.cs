/*
 * Shows the details of the letter picked in the Fpspread3 grid in a second grid, Fpspread8.
 * view_fpspd3 reads the active Fpspread3 row: the tag of column 0 is the movement id, column 6 is
 * the student name and column 2 is the attachment file name. It runs two select statements in one
 * batch, one for the letter rows and one for their attachment rows. From those results it rebuilds
 * Fpspread8 as stacked sections: recipients, subject, attachments and payment details. The class
 * fields val_move, ds, ds1 and the loop counter i are written here and stay set after the method
 * returns.
 */
using System;
using System.Web;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web.UI;
using System.Web.UI.WebControls;
using FarPoint.Web.Spread;
using DravanoDataAccess;
using System.Web.Services;
using System.Web.Mail;
using System.Data.SqlClient;
using System.Data.OleDb;

public partial class LetterInwardReport : System.Web.UI.Page
{
    public void view_fpspd3()
    {
        string val = "";
        string details = "";
        // The active row index goes to a string and back to an int for each cell read, so it must
        // be a valid row of sheet 0.
        int activerow = Fpspread3.ActiveSheetView.ActiveRow;
        val = Convert.ToString(activerow);
        // val_move is a class field, so the selected movement id stays on the page object after
        // this call.
        val_move = Convert.ToString(Fpspread3.Sheets[0].Cells[Convert.ToInt32(val), 0].Tag);
        string stu_name = Fpspread3.Sheets[0].Cells[Convert.ToInt32(val), 6].Text;
        string filename = Fpspread3.Sheets[0].Cells[Convert.ToInt32(val), 2].Text;
        // The first statement joins TapalInward to Registration on App_No and keeps rows for this
        // student name and movement id. Date style 103 gives dd/mm/yyyy and style 108 gives
        // hh:mi:ss, so VARCHAR(11) holds the 10 or 8 characters in full. The code reads this
        // result as Tables[0].
        string selectquery = "select r.Stud_Name,r.Roll_No,MoveTo,t.App_No,MemType,BranchName,BankCode,ToDeptCode,PaymentType,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,DDNo,Paymentamount,ToCCDeptCode,CONVERT(VARCHAR(11),TapalInwardTime,108) as TapalInwardTime,individual_code,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,ccindividual_code,RefNo,TapalSubject,type,Priority,TapalType from TapalInward t,Registration r where T.App_No =r.App_No   and r.Stud_Name='" + SqlText(stu_name) + "' and TapalMovementsID='" + SqlText(val_move) + "'";
        // The second statement is appended to the same batch, so its rows come back as Tables[1].
        // The later code uses that table for the attachment buttons.
        selectquery = selectquery + " select * from lettertbl where Memtype='3' and filename='" + SqlText(filename) + "' and TapalInwardFk='" + SqlText(val_move) + "'";

        ds = d2.select_method_wo_parameter(selectquery, "Text");

        // This style becomes the default for every column header cell of Fpspread8. Its colour
        // matches the section header rows added further down.
        StyleInfo columnHeader = new StyleInfo();
        columnHeader.BackColor = ColorTranslator.FromHtml("#0CA6CA");
        columnHeader.ForeColor = Color.Black;
        columnHeader.HorizontalAlign = HorizontalAlign.Center;
        Fpspread8.ActiveSheetView.ColumnHeader.DefaultStyle = columnHeader;
        // This value is replaced at the end, once the final row count is known.
        Fpspread8.Sheets[0].PageSize = Fpspread8.Sheets[0].RowCount;

        Fpspread8.Sheets[0].RowHeader.Visible = false;
        Fpspread8.CommandBar.Visible = false;
        Fpspread8.Sheets[0].AutoPostBack = false;
        // Five columns are fixed here, and every span and cell index below assumes columns 0 to 4.
        Fpspread8.Sheets[0].ColumnCount = 5;


        // Rows of an earlier letter are cleared first, whether or not this one has rows.
        Fpspread8.Sheets[0].RowCount = 0;
        // The recipient header and rows are built only when at least one letter row came back.
        // With no letter rows, the sheet starts directly at the Subject section.
        if (ds.Tables[0].Rows.Count > 0)
        {
            // There are three header rows, so RowCount - 3, RowCount - 2 and RowCount - 1 below
            // are header rows 0, 1 and 2.
            Fpspread8.Sheets[0].ColumnHeader.RowCount = 3;

            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 3, 0].Text = "From";
            // "From" covers all three header rows of column 0.
            Fpspread8.Sheets[0].ColumnHeaderSpanModel.Add(0, 0, 3, 1);
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 3, 0].Font.Bold = true;
            Fpspread8.Columns[0].Width = 200;
            Fpspread8.Columns[1].Width = 200;
            Fpspread8.Columns[2].Width = 200;
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 3, 1].Text = "To";
            // "To" sits in header row 0 and spans columns 1 to 4. Header row 1 splits it into
            // Department (columns 1 and 2) and Individual (columns 3 and 4). Header row 2 holds
            // the four leaf labels.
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

            // Each letter row adds exactly one data row. Its From cell comes from the student
            // lookup, and the other four cells come from the code lookups below.
            for (i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string todeptcode = ds.Tables[0].Rows[i]["ToDeptCode"].ToString();
                string toccdeptcode = ds.Tables[0].Rows[i]["ToCCDeptCode"].ToString();
                string individualcode = ds.Tables[0].Rows[i]["individual_code"].ToString();
                string ccindividual = ds.Tables[0].Rows[i]["ccindividual_code"].ToString();
                string moveto = ds.Tables[0].Rows[i]["MoveTo"].ToString();
                string stuname = ds.Tables[0].Rows[i]["Stud_Name"].ToString();

                // Looks the student up by the letter's App_No. If nothing matches, details keeps
                // whatever value it already had.
                string sql1 = "select  r.Reg_No, a.parent_name,a.stud_name, r.Roll_no,r.Stud_Type,c.Course_Name,dt.Dept_Name,r.Current_Semester ,r.Sections ,r.Batch_Year,a.parent_addressP,a.parent_pincodec,Streetp,Cityp,StuPer_Id,Student_Mobile,(select TextVal  from TextValTable where TextCode =ISNULL( parent_statep,0))as State  from applyn a,Registration r ,Degree d,course  c,Department dt where a.app_no=r.app_no and r.degree_code=d.Degree_Code and d.Course_Id=c.Course_Id and d.Dept_Code=dt.Dept_Code and CC=0 and DelFlag =0 and Exam_Flag <>'DEBAR' and a.app_no='" + SqlText(ds.Tables[0].Rows[i]["App_No"].ToString()) + "'";
                ds1 = d2.select_method_wo_parameter(sql1, "Text");
                // When more than one row matches, each pass overwrites details, so the last row
                // wins. The text takes the form student-parent-course-department.
                for (int j = 0; j < ds1.Tables[0].Rows.Count; j++)
                {
                    details = ds1.Tables[0].Rows[j]["stud_name"].ToString() + "-" + ds1.Tables[0].Rows[j]["parent_name"].ToString() + "-" + ds1.Tables[0].Rows[j]["Course_Name"].ToString() + "-" + ds1.Tables[0].Rows[j]["Dept_Name"].ToString();
                }

                // All four recipient strings start empty for each letter. Only the MoveTo branches
                // below fill them.
                string todepartment = "";
                string ccdepartment = "";
                string ccindgett = "";
                string indget = "";
                if (individualcode.Trim() == "")
                {
                    indget = "";
                }
                if (ccindividual.Trim() == "")
                {
                    ccindgett = "";
                }
                // MoveTo "1" resolves only the department codes, "2" only the individual codes,
                // and "3" resolves both. Any other value leaves all four cells blank.
                if (moveto == "1")
                {
                    if (todeptcode.Trim() == "" || todeptcode.Trim() == "0")
                    {
                        todepartment = "";
                    }
                    else
                    {
                        // Every comma-separated code is resolved; for example "4,7,9" shows the
                        // names for 4, 7 and 9. A trailing comma such as "4," still takes this
                        // branch and looks up an empty code.
                        string[] todeptdetails = todeptcode.Split(',');//tocc
                        // A code with no comma goes to getdepartment whole. A list goes to
                        // getnames together with the lookup to use for its parts.
                        if (todeptdetails.Length == 1)
                        {
                            todepartment = getdepartment(todeptcode);
                        }
                        else
                        {
                            todepartment = getnames(todeptdetails, getdepartment);
                        }
                    }
                    // A blank or "0" code means no CC department, as in the MoveTo 3 branch.
                    if (toccdeptcode.Trim() == "" || toccdeptcode.Trim() == "0")
                    {
                        ccdepartment = "";
                    }
                    else
                    {
                        string[] toccdeptdetails = toccdeptcode.Split(',');//ccdetail
                        if (toccdeptdetails.Length == 1)
                        {
                            ccdepartment = getdepartment(toccdeptcode);
                        }
                        else
                        {
                            ccdepartment = getnames(toccdeptdetails, getdepartment);
                        }
                    }
                }
                // This branch fills only the two individual columns, so the department cells stay
                // blank for MoveTo "2".
                if (moveto == "2")
                {
                    if (individualcode.Trim() == "" || individualcode == "0")
                    {
                        indget = "";
                    }
                    else
                    {
                        // Individual codes follow the same pattern as department codes, with
                        // getstaffname as the lookup. For example, "12,15" takes the getnames
                        // path.
                        string[] individual = individualcode.Split(',');
                        if (individual.Length == 1)
                        {
                            indget = getstaffname(individualcode);
                        }
                        else
                        {
                            indget = getnames(individual, getstaffname);
                        }
                    }
                    if (ccindividual.Trim() == "" || ccindividual == "0")
                    {
                        ccindgett = "";
                    }
                    else
                    {
                        string[] ccindivdual = ccindividual.Split(',');
                        if (ccindivdual.Length == 1)
                        {
                            ccindgett = getstaffname(ccindividual);
                        }
                        else
                        {
                            ccindgett = getnames(ccindivdual, getstaffname);
                        }
                    }
                }
                // MoveTo "3" repeats the department handling of branch "1" and the individual
                // handling of branch "2" on the same row.
                if (moveto == "3")
                {
                    if (todeptcode.Trim() == "" || todeptcode.Trim() == "0")
                    {
                        todepartment = "";
                    }
                    else
                    {
                        string[] todeptdetails = todeptcode.Split(',');//tocc
                        if (todeptdetails.Length == 1)
                        {
                            todepartment = getdepartment(todeptcode);
                        }
                        else
                        {
                            todepartment = getnames(todeptdetails, getdepartment);
                        }
                    }
                    if (toccdeptcode.Trim() == "" || toccdeptcode.Trim() == "0")
                    {
                        ccdepartment = "";
                    }
                    else
                    {
                        string[] toccdeptdetails = toccdeptcode.Split(',');//ccdetail
                        if (toccdeptdetails.Length == 1)
                        {
                            ccdepartment = getdepartment(toccdeptcode);
                        }
                        else
                        {
                            ccdepartment = getnames(toccdeptdetails, getdepartment);
                        }
                    }
                    if (individualcode.Trim() == "" || individualcode == "0")
                    {
                        indget = "";
                    }
                    else
                    {
                        string[] individual = individualcode.Split(',');
                        if (individual.Length == 1)
                        {
                            indget = getstaffname(individualcode);//tostaff
                        }
                        else
                        {
                            indget = getnames(individual, getstaffname);
                        }
                    }
                    if (ccindividual.Trim() == "" || ccindividual == "0")
                    {
                        ccindgett = "";
                    }
                    else
                    {
                        string[] ccindivdual = ccindividual.Split(',');
                        if (ccindivdual.Length == 1)
                        {
                            ccindgett = getstaffname(ccindividual);
                        }
                        else
                        {
                            ccindgett = getnames(ccindivdual, getstaffname);
                        }
                    }
                }
                // The new row's column 0 tag keeps the letter's Roll_No while the cell text shows
                // the details string.
                Fpspread8.Sheets[0].RowCount++;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Left;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = details;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Tag = Convert.ToString(ds.Tables[0].Rows[i]["Roll_No"]);
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Size = FontUnit.Medium;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].HorizontalAlign = HorizontalAlign.Left;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Text = todepartment;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Font.Size = FontUnit.Medium;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].HorizontalAlign = HorizontalAlign.Left;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Text = ccdepartment;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Font.Size = FontUnit.Medium;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].HorizontalAlign = HorizontalAlign.Left;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Text = indget;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Font.Size = FontUnit.Medium;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].HorizontalAlign = HorizontalAlign.Left;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Text = ccindgett;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Font.Size = FontUnit.Medium;

                // These run on every pass and widen columns 1 to 4 from 200 to 300. Column 0 keeps
                // the 200 set in the header block.
                Fpspread8.Columns[1].Width = 300;
                Fpspread8.Columns[2].Width = 300;
                Fpspread8.Columns[3].Width = 300;
                Fpspread8.Columns[4].Width = 300;
            }
        }
        // The Subject header row is added even when no letter rows were found. It is spanned
        // across all five columns.
        Fpspread8.Sheets[0].RowCount++;
        Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].BackColor = ColorTranslator.FromHtml("#0CA6CA");
        Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = "Subject";
        Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
        Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Bold = true;
        Fpspread8.Sheets[0].SpanModel.Add(Fpspread8.Sheets[0].RowCount - 1, 0, 1, 5);
        if (ds.Tables[0].Rows.Count > 0)
        {
            // This adds one subject row per letter row, in the same order as the recipient rows,
            // and each one spans the full width.
            for (i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                Fpspread8.Sheets[0].RowCount++;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = Convert.ToString(ds.Tables[0].Rows[i]["TapalSubject"]);
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Size = FontUnit.Medium;

                Fpspread8.Sheets[0].SpanModel.Add(Fpspread8.Sheets[0].RowCount - 1, 0, 1, 5);
            }
        }
        // The attachment section appears only when Tables[1] has rows. Its header row is added
        // once, before the file buttons.
        if (ds.Tables[1].Rows.Count > 0)
        {
            Fpspread8.Sheets[0].RowCount++;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].BackColor = ColorTranslator.FromHtml("#0CA6CA");
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = "Attachment Document";
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Bold = true;
            Fpspread8.Sheets[0].SpanModel.Add(Fpspread8.Sheets[0].RowCount - 1, 0, 1, 5);

            for (i = 0; i < ds.Tables[1].Rows.Count; i++)
            {
                string attachment = Convert.ToString(ds.Tables[1].Rows[i]["filename"]);
                Fpspread8.Sheets[0].RowCount += 1;
                // Each attachment becomes a push-button cell with command name "OneCommand" and
                // the file name as its caption.
                this.Fpspread8.ActiveSheetView.Cells[this.Fpspread8.Sheets[0].RowCount - 1, 0].CellType = new ButtonCellType("OneCommand", FarPoint.Web.Spread.ButtonType.PushButton, attachment);
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = attachment;
                // The cell tag holds this attachment row's fileid, while the text shows its file
                // name.
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Tag = Convert.ToString(ds.Tables[1].Rows[i]["fileid"]);

                Fpspread8.Sheets[0].SpanModel.Add(Fpspread8.Sheets[0].RowCount - 1, 0, 1, 5);
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
            }
        }
        // The payment section also depends on Tables[0]. It adds one spanned title row, one row of
        // five column labels, and then one row per letter.
        if (ds.Tables[0].Rows.Count > 0)
        {
            Fpspread8.Sheets[0].RowCount++;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].BackColor = ColorTranslator.FromHtml("#0CA6CA");
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = "Payment Details";
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Bold = true;
            Fpspread8.Sheets[0].SpanModel.Add(Fpspread8.Sheets[0].RowCount - 1, 0, 1, 5);

            Fpspread8.Sheets[0].RowCount++;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].BackColor = ColorTranslator.FromHtml("#0CA6CA");
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = "Bank & Branch";
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Bold = true;

            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].BackColor = ColorTranslator.FromHtml("#0CA6CA");
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Text = "Payment Type";
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].HorizontalAlign = HorizontalAlign.Center;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Font.Bold = true;

            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].BackColor = ColorTranslator.FromHtml("#0CA6CA");
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Text = "Payment Date";
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].HorizontalAlign = HorizontalAlign.Center;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Font.Bold = true;

            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].BackColor = ColorTranslator.FromHtml("#0CA6CA");
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Text = "Payment No and Name";
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].HorizontalAlign = HorizontalAlign.Center;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Font.Bold = true;

            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].BackColor = ColorTranslator.FromHtml("#0CA6CA");
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Text = "Payment Amount";
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].HorizontalAlign = HorizontalAlign.Center;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Font.Bold = true;

            for (i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string paymenttype = Convert.ToString(ds.Tables[0].Rows[i]["PaymentType"]);
                string date = Convert.ToString(ds.Tables[0].Rows[i]["DDDate"]);
                string paymentamount = Convert.ToString(ds.Tables[0].Rows[i]["Paymentamount"]);
                string get = "";
                // PaymentType "0" shows as Cheque and "1" as DD. Any other value, including an
                // empty one, leaves the cell blank.
                if (paymenttype == "0")
                {
                    get = "Cheque";
                }
                else if (paymenttype == "1")
                {
                    get = "DD";
                }
                else
                {
                    get = "";
                }
                string branch = "";
                string pno = Convert.ToString(ds.Tables[0].Rows[i]["DDNo"]);
                string pname = Convert.ToString(ds.Tables[0].Rows[i]["DDName"]);
                // For example, DDNo "5501" and DDName "R" give "5501-R". When both are empty the
                // cell still shows "-".
                string payno = pno + "-" + pname;
                string bankcode = Convert.ToString(ds.Tables[0].Rows[i]["BankCode"]);
                string branchname = Convert.ToString(ds.Tables[0].Rows[i]["BranchName"]);
                // gettextbank is called even when bankcode is empty. Its result is shown only when
                // both the bank code and the branch name are non-empty; for example, bank text "B"
                // and branch "Main" give "B-Main".
                string banknamemethod = gettextbank(bankcode);
                if (bankcode != "" && branchname != "")
                {
                    branch = banknamemethod + "-" + branchname;
                }
                else
                {
                    branch = "";
                }

                Fpspread8.Sheets[0].RowCount++;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = branch;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Size = FontUnit.Medium;
                // Column.Locked acts on the whole column, so after the first payment row columns 0
                // to 4 are unlocked for every row of the sheet.
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Column.Locked = false;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Text = get;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Font.Size = FontUnit.Medium;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Column.Locked = false;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Text = date;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Font.Size = FontUnit.Medium;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Column.Locked = false;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Text = payno;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Font.Size = FontUnit.Medium;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Column.Locked = false;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Text = paymentamount;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Font.Size = FontUnit.Medium;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Column.Locked = false;
            }
        }
        // Setting the page size to the final row count puts every section on a single page inside
        // the fixed 800 by 280 control.
        Fpspread8.Sheets[0].PageSize = Fpspread8.Sheets[0].RowCount;
        Fpspread8.Width = 800;
        Fpspread8.Height = 280;
    }
   
}
