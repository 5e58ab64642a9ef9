/*
 * Fills the letter detail grid Fpspread8 on the inward letter report page, using the active row of
 * whichever letter grid is passed in. A first batched query reads the letter's target department
 * and stored approval stage, plus the session staff's name. A hierarchy lookup then finds the next
 * approver, and the accept and reject controls and approval text boxes are reset. A second batched
 * query returns the letter's data and the attachment rows matching the active row's attachment
 * name. The grid is rebuilt in a fixed order: sender and recipients, a Subject section, an
 * Attachment Document section when any attachment matched, then a Payment Details section. The
 * page fields val_move, ds and i are written here, so code reading them afterwards sees this
 * letter's values.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Web.SessionState;
using System.Drawing;
using Farpoint = FarPoint.Web.Spread;
public partial class LetterInwardReport : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Builds the detail grid Fpspread8 for the letter on the active row of the grid given (the
    /// all grid Fpspread9, or the student, staff and others grids, which have no builder of their
    /// own), and clears the approval and forwarding fields. The active row's cell 0 Tag holds the
    /// TapalMovementsID that every query here keys on; the attachment name is in column 1 of
    /// Fpspread9 and column 2 of the others.
    /// </summary>
    public void view_fpspd9(FarPoint.Web.Spread.FpSpread grid)
    {
        string view_spread = "";
        int Sno;
        DataSet dsget = new DataSet();
        string MoveTo = string.Empty;
        string MoveTo_from = string.Empty;
        dsget.Clear();

        string mapfromdept = string.Empty;
        int approvestage = 0;

        // The active row index is kept as a string and turned back into an int at each cell lookup
        // below, so every read uses the same row.
        view_spread = Convert.ToString(grid.ActiveSheetView.ActiveRow);

        string val_tapal = Convert.ToString(grid.Sheets[0].Cells[Convert.ToInt32(view_spread), 0].Tag);
        // Two SELECTs go as one batch. Tables[0] gets the letter's target department and stored
        // stage, and Tables[1] gets the application ID and name of the staff member in
        // staffcodesession.
        string sqlstr11 = "select ToDeptCode,ReqApproveStage from TapalInward where TapalMovementsID='" + SqlText(val_tapal) + "'";
        sqlstr11 = sqlstr11 + " select sm.appl_id,sm.appl_name from staff_appl_master sm,staffmaster s where sm.appl_no=s.appl_no and staff_code='" + SqlText(staffcodesession) + "'";

        dsget = d2.select_method_wo_parameter(sqlstr11, "text");
        // When no letter matches, approvestage stays 0 and mapfromdept stays empty, so the
        // hierarchy lookup runs with an empty ReqStaffAppNo.
        if (dsget.Tables[0].Rows.Count > 0)
        {

            // TryParse leaves approvestage at 0 when the stage is empty or not a number.
            int.TryParse(Convert.ToString(dsget.Tables[0].Rows[0]["ReqApproveStage"]), out approvestage);
            mapfromdept = Convert.ToString(dsget.Tables[0].Rows[0]["ToDeptCode"]);
        }
        // MoveTo_from is the receiver name used when the hierarchy lookup returns nothing usable.
        if (dsget.Tables[1].Rows.Count > 0)
        {
            MoveTo_from = Convert.ToString(dsget.Tables[1].Rows[0]["appl_name"]);
        }

        // Sno follows the letter's stored stage: 1 for stage 0, else the stage plus one.
        if (approvestage == 0)
        {
            Sno = 1;
        }
        else
        {
            Sno = approvestage + 1;
        }

        // The hierarchy lookup uses stage Sno + 1 and request type
        // '12'. mapfromdept is compared against ReqStaffAppNo. The result is treated as empty when
        // it is "" or "0".
        MoveTo = d2.GetFunction(" select s.staff_name  from RQ_RequestHierarchy rh,staff_appl_master sm,staffmaster s where sm.appl_no=s.appl_no and appl_id=rh.ReqAppStaffAppNo and RequestType='12' and ReqStaffAppNo='" + SqlText(mapfromdept) + "' and ReqApproveStage='" + (Sno + 1) + "' and ReqApproveStage>=1");
        txt_viewdetails4.Text = MoveTo_from;

        txt_viewdetails4.Text = "";
        if (!string.IsNullOrEmpty(MoveTo) && MoveTo != "0")
        {
            txt_receiveperson.Text = MoveTo;

            txt_receiveperson.Text = "";
        }
        else
        {
            txt_receiveperson.Text = MoveTo_from;
            txt_receiveperson.Text = "";
        }

        // By this point both text boxes hold an empty string, so this branch runs and leaves them
        // empty.
        if (txt_viewdetails4.Text == txt_receiveperson.Text)
        {
            txt_viewdetails4.Text = "";
            txt_receiveperson.Text = "";
        }



        // The accept and reject radios are hidden and txt_viewdetails3 is cleared, so nothing
        // chosen for an earlier letter carries over.
        Radio_accept.Visible = false;
        Radio_reject.Visible = false;
        txt_viewdetails3.Text = "";
        // val_move is a page field read from the same Tag as val_tapal, so this letter's ID stays
        // set after the method returns.
        val_move = Convert.ToString(grid.Sheets[0].Cells[Convert.ToInt32(view_spread), 0].Tag);
        string move = grid.Sheets[0].Cells[Convert.ToInt32(view_spread), 6].Text;
        string filename_val = grid.Sheets[0].Cells[Convert.ToInt32(view_spread), grid == Fpspread9 ? 1 : 2].Text;
        // Tables[0] holds the letter's routing, sender, subject and payment columns. CONVERT style
        // 103 gives DDDate and TapalInwardDate as dd/mm/yyyy, and style 108 gives TapalInwardTime
        // as hh:mi:ss.
        string saveall = "select distinct t.App_No,t.staff_code,TapalMovementsID,BranchName,t.BankCode,PaymentType,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,DDNo,Paymentamount,FromName,MoveTo,ToDeptCode,CONVERT(VARCHAR(11),TapalInwardTime,108) as TapalInwardTime,ToCCDeptCode,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,individual_code,ccindividual_code,RefNo,type,TapalSubject,Priority,TapalType from TapalInward t,Registration r,staffmaster s where TapalMovementsID='" + SqlText(val_move) + "' and TapalMovementsID='" + SqlText(val_move) + "'";
        // Tables[1] lists the attachments whose filename matches the attachment text of the
        // active row and that belong to this letter.
        saveall = saveall + " select * from lettertbl where filename='" + SqlText(filename_val) + "' and TapalInwardFk='" + SqlText(val_move) + "'";
        // ds is a page field; this call replaces its contents, and every section built below reads
        // from it.
        ds = d2.select_method_wo_parameter(saveall, "Text");

        // Column headers get a centred black-on-#0CA6CA style, the same colour later used for the
        // section banner rows.
        Farpoint.StyleInfo headstyle = new FarPoint.Web.Spread.StyleInfo();
        headstyle.BackColor = ColorTranslator.FromHtml("#0CA6CA");
        headstyle.ForeColor = System.Drawing.Color.Black;
        headstyle.HorizontalAlign = HorizontalAlign.Center;
        Fpspread8.ActiveSheetView.ColumnHeader.DefaultStyle = headstyle;
        // At this point PageSize takes the row count left from the previous build; it is set again
        // to the final count at the end.
        Fpspread8.Sheets[0].PageSize = Fpspread8.Sheets[0].RowCount;
        Fpspread8.Sheets[0].RowHeader.Visible = false;
        Fpspread8.CommandBar.Visible = false;
        Fpspread8.Sheets[0].AutoPostBack = false;
        // The five columns are From, To Department, CC Department, To Individual and CC
        // Individual; later sections reuse them, with spans for banners.
        Fpspread8.Sheets[0].ColumnCount = 5;

        // Rows of an earlier letter are cleared first, whether or not this one has rows.
        Fpspread8.Sheets[0].RowCount = 0;
        // With no letter row, the header setup and recipient rows are skipped and the header keeps
        // its earlier layout; the Subject banner is still added below.
        if (ds.Tables[0].Rows.Count > 0)
        {

            // Row 0 holds From, spanning all three header rows, and To, spanning columns 1 to 4.
            // Row 1 splits To into Department and Individual, and row 2 names the four recipient
            // columns.
            Fpspread8.Sheets[0].ColumnHeader.RowCount = 3;


            // RowCount was just set to 3, so RowCount - 3 is header row 0; the - 2 and - 1 forms
            // below address header rows 1 and 2.
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 3, 0].Text = "From";
            Fpspread8.Sheets[0].ColumnHeaderSpanModel.Add(0, 0, 3, 1);
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 3, 0].Font.Bold = true;
            // Column 0 keeps this width; columns 1 to 4 are widened to 300 inside the row loop.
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

            // i is a page field, used as the loop counter here and in each later loop.
            for (i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // The department and individual fields are kept as stored, possibly
                // comma-separated lists, and are resolved to names below.
                string check_to1 = ds.Tables[0].Rows[i]["ToDeptCode"].ToString();
                string check_cc1 = ds.Tables[0].Rows[i]["ToCCDeptCode"].ToString();
                string check_to = ds.Tables[0].Rows[i]["individual_code"].ToString();
                string check_CC = ds.Tables[0].Rows[i]["ccindividual_code"].ToString();
                string check_movto = ds.Tables[0].Rows[i]["MoveTo"].ToString();
                string id_val = ds.Tables[0].Rows[i]["TapalMovementsID"].ToString();
                string from_val = "";
                string FromName = Convert.ToString(ds.Tables[0].Rows[i]["FromName"]);
                string App_No = Convert.ToString(ds.Tables[0].Rows[i]["App_No"]);
                string staff_code = Convert.ToString(ds.Tables[0].Rows[i]["staff_code"]);
                // The sender is taken from FromName when it is set, else from the staff code, else
                // from the student name found in Registration by App_No.
                if (FromName != "")
                {
                    from_val = FromName;
                }
                else if (staff_code != "")
                {
                    from_val = getstaffname(staff_code);
                }
                else
                {
                    from_val = d2.GetFunction("select Stud_Name  from Registration  where App_No='" + SqlText(App_No) + "'");
                }

                // The four recipient strings start empty and stay empty for any MoveTo value other
                // than 1, 2 or 3.
                string to_get = "";
                string CC_get = "";
                string toind_get = "";
                string ccind_get = "";

                if(check_to.Trim() == "")
                {
                    toind_get = "";
                }
                if(check_CC.Trim() == "")
                {
                    ccind_get = "";
                }
                // MoveTo is compared as text and selects what is shown: 1 fills the department
                // columns, 2 the individual columns, and 3 both.
                if (check_movto == "1")
                {
                    if (check_to1.Trim() == "" || check_to1.Trim() == "0")
                    {
                        to_get = "";
                    }
                    else
                    {
                        // Codes are comma-separated, and each is resolved. For example,
                        // "5,7,9" shows the names for 5, 7 and 9.
                        string[] splt_1 = check_to1.Split(',');
                        if (splt_1.Length == 1)
                        {
                            to_get = getdepartment(check_to1);
                        }
                        else
                        {
                            // getnames receives the split codes together with the resolver to
                            // apply, getdepartment for departments and getstaffname for
                            // individuals.
                            to_get = getnames(splt_1, getdepartment);
                        }
                    }


                    // A CC department code of "" or "0" means none, as in the MoveTo "3" branch.
                    if (check_cc1.Trim() == "" || check_cc1.Trim() == "0")
                    {
                        CC_get = "";
                    }
                    else
                    {

                        string[] splt_2 = check_cc1.Split(',');
                        if (splt_2.Length == 1)
                        {
                            CC_get = getdepartment(check_cc1);
                        }
                        else
                        {
                            CC_get = getnames(splt_2, getdepartment);
                        }
                    }
                }
                if (check_movto == "2")
                {

                    if (check_to.Trim() == "" || check_to == "0")
                    {
                        toind_get = "";
                    }
                    else
                    {
                        string[] split_p = check_to.Split(',');
                        if (split_p.Length == 1)
                        {
                            toind_get = getstaffname(check_to);
                        }
                        else
                        {
                            toind_get = getnames(split_p, getstaffname);

                        }

                    }
                    if (check_CC.Trim() == "" || check_CC == "0")
                    {
                        ccind_get = "";
                    }
                    else
                    {
                        string[] split_CC = check_CC.Split(',');
                        if (split_CC.Length == 1)
                        {
                            ccind_get = getstaffname(check_CC);
                        }
                        else
                        {
                            ccind_get = getnames(split_CC, getstaffname);
                        }

                    }

                }
                // This branch repeats the department steps of MoveTo 1 followed by the individual
                // steps of MoveTo 2.
                if (check_movto == "3")
                {
                    if (check_to1.Trim() == "" || check_to1.Trim() == "0")
                    {
                        to_get = "";
                    }
                    else
                    {
                        string[] splt_1 = check_to1.Split(',');
                        if (splt_1.Length == 1)
                        {
                            to_get = getdepartment(check_to1);
                        }
                        else
                        {
                            to_get = getnames(splt_1, getdepartment);
                        }
                    }


                    if (check_cc1.Trim() == "" || check_cc1.Trim() == "0")
                    {
                        CC_get = "";
                    }
                    else
                    {

                        string[] splt_2 = check_cc1.Split(',');
                        if (splt_2.Length == 1)
                        {
                            CC_get = getdepartment(check_cc1);
                        }
                        else
                        {
                            CC_get = getnames(splt_2, getdepartment);
                        }
                    }
                    if (check_to.Trim() == "" || check_to == "0")
                    {
                        toind_get = "";
                    }
                    else
                    {
                        string[] split_p = check_to.Split(',');
                        if (split_p.Length == 1)
                        {
                            toind_get = getstaffname(check_to);
                        }
                        else
                        {
                            toind_get = getnames(split_p, getstaffname);

                        }

                    }
                    if (check_CC.Trim() == "" || check_CC == "0")
                    {
                        ccind_get = "";
                    }
                    else
                    {
                        string[] split_CC = check_CC.Split(',');
                        if (split_CC.Length == 1)
                        {
                            ccind_get = getstaffname(check_CC);
                        }
                        else
                        {
                            ccind_get = getnames(split_CC, getstaffname);
                        }

                    }

                }



                // Each letter row adds one grid row, and its cells are addressed through RowCount
                // - 1, the row just added.
                Fpspread8.Sheets[0].RowCount++;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Left;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = from_val;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Size = FontUnit.Medium;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].HorizontalAlign = HorizontalAlign.Left;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Text = to_get;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Font.Size = FontUnit.Medium;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].HorizontalAlign = HorizontalAlign.Left;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Text = CC_get;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Font.Size = FontUnit.Medium;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].HorizontalAlign = HorizontalAlign.Left;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Text = toind_get;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Font.Size = FontUnit.Medium;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].HorizontalAlign = HorizontalAlign.Left;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Text = ccind_get;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Font.Size = FontUnit.Medium;

                Fpspread8.Columns[1].Width = 300;
                Fpspread8.Columns[2].Width = 300;
                Fpspread8.Columns[3].Width = 300;
                Fpspread8.Columns[4].Width = 300;

            }

        }

        // The Subject banner is added even when no letter row was found, and spans all five
        // columns so it reads as a section title.
        Fpspread8.Sheets[0].RowCount++;
        Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].BackColor = ColorTranslator.FromHtml("#0CA6CA");
        Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = "Subject";
        Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
        Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Bold = true;

        Fpspread8.Sheets[0].SpanModel.Add(Fpspread8.Sheets[0].RowCount - 1, 0, 1, 5);
        if (ds.Tables[0].Rows.Count > 0)
        {
            // One subject row is added per row in Tables[0], each spanning the five columns.
            for (i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string sub_get = ds.Tables[0].Rows[i]["TapalSubject"].ToString();
                Fpspread8.Sheets[0].RowCount++;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = Convert.ToString(ds.Tables[0].Rows[i]["TapalSubject"]);
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Size = FontUnit.Medium;

                // Locked acts on this subject cell alone; later rows unlock only their own cells.
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Locked = true;
                Fpspread8.Sheets[0].SpanModel.Add(Fpspread8.Sheets[0].RowCount - 1, 0, 1, 5);

            }
        }
        // The attachment section appears only when lettertbl has rows matching both the active
        // row's file name and this letter's ID.
        if (ds.Tables[1].Rows.Count > 0)
        {
            Fpspread8.Sheets[0].RowCount++;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].BackColor = ColorTranslator.FromHtml("#0CA6CA");
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = "Attachment Document";
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;

            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Bold = true;

            // The banner cell is unlocked, unlike the subject cells above it.
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Locked = false;
            Fpspread8.Sheets[0].SpanModel.Add(Fpspread8.Sheets[0].RowCount - 1, 0, 1, 5);
            for (i = 0; i < ds.Tables[1].Rows.Count; i++)
            {
                string sub_get = Convert.ToString(ds.Tables[1].Rows[i]["filename"]);
                Fpspread8.Sheets[0].RowCount++;
                // Each attachment becomes a push button labelled with its filename and carrying
                // the command name OneCommand; the Tag set next stores its fileid, so the button's
                // row carries the file's ID.
                Fpspread8.ActiveSheetView.Cells[Fpspread8.Sheets[0].RowCount - 1, 0].CellType = new Farpoint::ButtonCellType() { ButtonType = Farpoint::ButtonType.PushButton, Text = sub_get, Command = "OneCommand" }; ;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = sub_get;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Tag = Convert.ToString(ds.Tables[1].Rows[i]["fileid"]);
                Fpspread8.Sheets[0].SpanModel.Add(Fpspread8.Sheets[0].RowCount - 1, 0, 1, 5);
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
            }
        }

        // The payment section reads Tables[0] again, so one payment row follows for each letter
        // row.
        if (ds.Tables[0].Rows.Count > 0)
        {
            Fpspread8.Sheets[0].RowCount++;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].BackColor = ColorTranslator.FromHtml("#0CA6CA");
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = "Payment Details";
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;

            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Bold = true;
            Fpspread8.Sheets[0].SpanModel.Add(Fpspread8.Sheets[0].RowCount - 1, 0, 1, 5);
            // This row is a column header for the payment rows: each of its five cells names one
            // column instead of spanning.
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
                string payment_type = Convert.ToString(ds.Tables[0].Rows[i]["PaymentType"]);
                string ddDate = Convert.ToString(ds.Tables[0].Rows[i]["DDDate"]);

                string amt = Convert.ToString(ds.Tables[0].Rows[i]["Paymentamount"]);
                string ddate_value = "";
                // PaymentType 0 shows as Cheque, 1 as DD, and any other value, empty included, as
                // blank.
                if (payment_type == "0")
                {
                    ddate_value = "Cheque";
                }
                else if (payment_type == "1")
                {
                    ddate_value = "DD";
                }
                else
                {
                    ddate_value = "";
                }
                string bankbranch = "";
                string no = Convert.ToString(ds.Tables[0].Rows[i]["DDNo"]);
                string name = Convert.ToString(ds.Tables[0].Rows[i]["DDName"]);
                // Number and name are joined with a hyphen, so DDNo 1234 with DDName ABC gives
                // 1234-ABC.
                string payno = no + "-" + name;
                string bankcode = Convert.ToString(ds.Tables[0].Rows[i]["BankCode"]);
                string brachebank = Convert.ToString(ds.Tables[0].Rows[i]["BranchName"]);
                string bank_value = gettextbank(bankcode);
                // Bank and branch show only when both the bank code and branch name are present;
                // if gettextbank returns ABC and the branch is Main, the cell reads ABC-Main.
                if (bankcode != "" && brachebank != "")
                {
                    bankbranch = bank_value + "-" + brachebank;
                }
                else
                {
                    bankbranch = "";
                }
                Fpspread8.Sheets[0].RowCount++;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = bankbranch;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Size = FontUnit.Medium;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Locked = false;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Text = ddate_value;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Font.Size = FontUnit.Medium;

                // Column.Locked sets the lock on the whole column 1, not only on this row's cell;
                // columns 2 to 4 below are handled the same way.
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Column.Locked = false;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Text = ddDate;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Font.Size = FontUnit.Medium;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Column.Locked = false;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Text = payno;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Font.Size = FontUnit.Medium;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Column.Locked = false;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Text = amt;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Font.Size = FontUnit.Medium;


                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Column.Locked = false;
            }
        
        }

        // PageSize is set to the final row count so all sections show on one page, and the control
        // is then given a fixed 800 by 280 size.
        Fpspread8.Sheets[0].PageSize = Fpspread8.Sheets[0].RowCount;
        Fpspread8.Width = 800;
        Fpspread8.Height = 280;

    }
    

}
