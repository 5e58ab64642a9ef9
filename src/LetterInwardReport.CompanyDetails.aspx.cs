/*
 * Builds the detail view of one inward letter chosen in the Fpspread4 grid and renders it into the
 * Fpspread8 grid. Keys come from the active Fpspread4 row's cell tags and text, and two batched
 * queries are run through d2. The first batch sets the approval stage and the receiving staff. The
 * second batch supplies the routing, subject, attachment and payment rows. Department, staff and
 * bank codes are turned into names through getdepartment, getstaffname, getnames and gettextbank.
 * The page fields ds, val_move and i are overwritten, and Fpspread8 is cleared and refilled in a
 * fixed order of bands: routing, Subject, Attachment Document and Payment Details.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Drawing;
using System.Security.Cryptography;
using FarPoint.Web.Spread;
using Farpoint = FarPoint.Web.Spread;

public partial class LetterInwardReport : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Needs an active row in Fpspread4. That row's column 0 tag holds the movement id, its column
    /// 1 tag the forward person, its column 1 text the attachment file name, and its column 5 text
    /// the sender name. Each call replaces everything shown in Fpspread8 and resets the
    /// approve/reject controls.
    /// </summary>
    public void view_fpspd4()
    {
        loaddesc();
        DataSet dsset = new DataSet(), dscom = new DataSet();
        string todeptcode = string.Empty;
        string todeptsp = string.Empty, deptname = string.Empty;
        string ccdeptname = string.Empty;
        dsset.Clear();
        int approvestage = 0;
        int reviewstage = 0;
        string actrow = "";


        string select;
        int sno, tf;
        StyleInfo borderleft;
        string strclitm1, strclitm2, strclitm3, strclitm4, strclitm5, strclitm6, strclitm7, strclitm8, strclitm9, strclitm10, strclitm11, strclitm12, strbatch, strdegree, strbranch, strsem;
        string[] deptitem, ccdeptitem, staffcode, cstaffcode;
        string dispname = "", phoneno = "", email = "", issue = "";
        byte b = 0;
        int rcnt, colcnt;
        // The active row index goes through a string and back to int before it indexes the cells,
        // so later lines use the same row number.
        int ar = Fpspread4.ActiveSheetView.ActiveRow; actrow = Convert.ToString(ar);
        strclitm1 = Convert.ToString(Fpspread4.Sheets[0].Cells[Convert.ToInt32(actrow), 0].Tag);
        strclitm2 = Convert.ToString(Fpspread4.Sheets[0].Cells[Convert.ToInt32(actrow), 1].Tag);
        // Two SELECTs are sent as one batch, and the DataSet gets one table for each. Table 0
        // holds the letter's target department and approval stage, and table 1 holds the logged-in
        // staff's application name. Replace doubles single quotes so a value stays inside its SQL
        // literal, e.g. a'b becomes a''b.
        select = "select ToDeptCode,ReqApproveStage from TapalInward where TapalMovementsID='" + strclitm1.Replace("'", "''") + "'";
        select = select + " select sm.appl_id,sm.appl_name from staff_appl_master sm,staffmaster s where sm.appl_no=s.appl_no and staff_code='" + (staffcodesession ?? "").Replace("'", "''") + "'";
        dsset = d2.select_method_wo_parameter(select, "text");
        if (dsset.Tables[0].Rows.Count > 0)
        {
            // TryParse leaves approvestage at 0 when the column is empty or not a number. That 0
            // then leads to the reviewstage = 1 branch.
            int.TryParse(Convert.ToString(dsset.Tables[0].Rows[0]["ReqApproveStage"]), out approvestage);
            todeptcode = Convert.ToString(dsset.Tables[0].Rows[0]["ToDeptCode"]);
        }
        if (dsset.Tables[1].Rows.Count > 0)
        {
            ccdeptname = Convert.ToString(dsset.Tables[1].Rows[0]["appl_name"]);
        }

        // The next stage to review is one past the approved stage. For example, approvestage 0
        // gives reviewstage 1 and approvestage 2 gives reviewstage 3.
        if (approvestage == 0)
        {
            reviewstage = 1;
        }
        else
        {
            reviewstage = approvestage + 1;
        }
        // The hierarchy is searched one stage beyond reviewstage, with request type '12'. For
        // example, approvestage 2 gives reviewstage 3, so the query asks for ReqApproveStage '4'
        // under the letter's ToDeptCode.
        deptname = d2.GetFunction(" select s.staff_name  from RQ_RequestHierarchy rh,staff_appl_master sm,staffmaster s where sm.appl_no=s.appl_no and appl_id=rh.ReqAppStaffAppNo and RequestType='12' and ReqStaffAppNo='" + (todeptcode ?? "").Replace("'", "''") + "' and ReqApproveStage='" + (reviewstage + 1) + "'");

        txt_viewdetails4.Text = ccdeptname;
        txt_viewdetails4.Text = "";
        if ((!string.IsNullOrEmpty(deptname)) && (deptname != "0"))
        {
            txt_receiveperson.Text = deptname;
            txt_receiveperson.Text = "";
        }
        else
        {
            txt_receiveperson.Text = ccdeptname;
            txt_receiveperson.Text = "";
        }
        if (txt_viewdetails4.Text == txt_receiveperson.Text)
        {
            txt_viewdetails4.Text = "";
            txt_receiveperson.Text = "";
        }
     
        // The accept/reject choice and the remark box are hidden and cleared before each new
        // letter is shown.
        Radio_accept.Visible = false;
        Radio_reject.Visible = false;
        txt_viewdetails3.Text = "";

        string sr = ""; string sr2 = "";
        int ar1 = Fpspread4.ActiveSheetView.ActiveRow; sr = Convert.ToString(ar1);
        // The movement id is kept in the page field val_move. Other handlers can then act on the
        // letter that is open now.
        val_move = Convert.ToString(Fpspread4.Sheets[0].Cells[Convert.ToInt32(sr), 0].Tag);
        // The sender name comes from the grid text, not a tag. The detail query matches FromName
        // against it exactly, so a cell text that differs from the stored FromName returns no
        // routing rows.
        string fperson = Fpspread4.Sheets[0].Cells[Convert.ToInt32(sr), 5].Text;

        // The visible text of column 1 is used as the attachment file name in the lettertbl query
        // below.
        strclitm3 = Fpspread4.Sheets[0].Cells[Convert.ToInt32(sr), 1].Text;
        // Table 0 of the batch holds the letter rows. DDDate and TapalInwardDate come back as
        // dd/mm/yyyy text (CONVERT style 103), and TapalInwardTime as hh:mi:ss (style 108). The
        // movement id filter appears twice and has the same effect as once.
        sr2 = "select distinct FromName,MoveTo,ToDeptCode,PaymentType,DDName,BranchName,t.BankCode,CONVERT(VARCHAR(11),DDDate,103) as DDDate,DDNo,Paymentamount,CONVERT(VARCHAR(11),TapalInwardTime,108) as TapalInwardTime,ToCCDeptCode,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,individual_code,ccindividual_code,RefNo,type,TapalSubject,Priority,TapalType from TapalInward t,Registration r,staffmaster s where TapalMovementsID='" + strclitm1.Replace("'", "''") + "' and FromName='" + (fperson ?? "").Replace("'", "''") + "' and TapalMovementsID='" + strclitm1.Replace("'", "''") + "'";
        // Attachments are lettertbl rows with Memtype '4' whose filename is the one in the row's
        // attachment column and whose TapalInwardFk is the movement id.
        sr2 = sr2 + " select * from lettertbl where Memtype='4' and filename='" + strclitm3.Replace("'", "''") + "' and TapalInwardFk='" + strclitm1.Replace("'", "''") + "'";

        // The result goes into the page field ds. Table 0 feeds the routing, subject and payment
        // bands, and table 1 feeds the attachment band.
        ds = d2.select_method_wo_parameter(sr2, "Text");

        // The header style uses the same #0CA6CA colour as the band rows added further down, so
        // the headers and the section titles match.
        StyleInfo stylehead = new StyleInfo();
        stylehead.BackColor = System.Drawing.ColorTranslator.FromHtml("#0CA6CA");
        stylehead.ForeColor = System.Drawing.Color.Black;
        stylehead.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
        Fpspread8.ActiveSheetView.ColumnHeader.DefaultStyle = stylehead;


        // PageSize is set again at the end, once all rows exist. The final value is the one that
        // counts.
        Fpspread8.Sheets[0].PageSize = Fpspread8.Sheets[0].RowCount;
        Fpspread8.Sheets[0].RowHeader.Visible = false;

        Fpspread8.CommandBar.Visible = false;
        Fpspread8.Sheets[0].AutoPostBack = false;
        Fpspread8.Sheets[0].ColumnCount = 5;

        // Rows of an earlier letter are cleared first, whether or not this one has rows.
        Fpspread8.Sheets[0].RowCount = 0;
        // The approval controls and the routing band are built only when the detail query matched
        // at least one letter row.
        if (ds.Tables[0].Rows.Count > 0)
        {
            // The approval controls are considered only in approve mode. Without a forward person
            // (empty, null or "0"), st stays empty and nothing is made visible.
            if (rdo_approve.Checked == true)
            {
                string st = string.Empty;
                string finalcomp = string.Empty;
                // Both lookups read letterforwarddetails for the same movement and forward person.
                // They return that row's agree status and final completion flag.
                if ((strclitm2 != "") && (strclitm2 != null) && (strclitm2 != "0"))
                {
                    st = d2.GetFunction("select agreestatus from letterforwarddetails where TapalmovementID='" + strclitm1.Replace("'", "''") + "' and ForwardPerson='" + strclitm2.Replace("'", "''") + "'");
                    finalcomp = d2.GetFunction("select finalcompletioncheck from letterforwarddetails where TapalmovementID='" + strclitm1.Replace("'", "''") + "' and ForwardPerson='" + strclitm2.Replace("'", "''") + "'");
                }

                // The controls appear only when the forward entry has a non-empty, non-"0" agree
                // status and an empty finalcompletioncheck. Any other combination leaves them in
                // their current state.
                if ((st != "") && (st != null) && (st != "0"))
                {
                    if (finalcomp == "")
                    {
                        lbl_doc_state.Visible = true;
                        btn_ad.Visible = true; ddl_viewdetails1.Visible = true; btn_min.Visible = true;
                        lbl_remarks.Visible = true; btn_add1.Visible = true; ddl_viewdetails2.Visible = true;
                        btn_min1.Visible = true; btn_pop1go.Visible = true; btn_popexit.Visible = true;
                        Iscompleted.Visible = true;
                    }
                }
            }

            // There are three header rows, so RowCount - 3, - 2 and - 1 below are rows 0, 1 and 2.
            // "From" spans all three rows in column 0.
            Fpspread8.Sheets[0].ColumnHeader.RowCount = 3;
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 3, 0].Text = "From";
            Fpspread8.Sheets[0].ColumnHeaderSpanModel.Add(0, 0, 3, 1);
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 3, 0].Font.Bold = true;
            Fpspread8.Columns[0].Width = 200;
            Fpspread8.Columns[1].Width = 200;
            Fpspread8.Columns[2].Width = 200;
            Fpspread8.Sheets[0].ColumnHeader.Cells[Fpspread8.Sheets[0].ColumnHeader.RowCount - 3, 1].Text = "To";
            // "To" spans columns 1 to 4 on header row 0. Row 1 splits that span into "Department"
            // (columns 1-2) and "Individual" (columns 3-4), and row 2 names each column.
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




            // The loop counter i is a page field, not a local. Each loop below sets it back to 0
            // before use.
            for (i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string st, st1, st2, st3, mt, xt, apdept, fdept, c, dept, fdept1, cdept1, apdept1, todeptc, todeptname;
                // Each code column may hold one code or a comma-separated list. An empty value or
                // "0" means no recipient.
                st = ds.Tables[0].Rows[i]["ToDeptCode"].ToString();
                st1 = ds.Tables[0].Rows[i]["ToCCDeptCode"].ToString();
                st2 = ds.Tables[0].Rows[i]["individual_code"].ToString();
                st3 = ds.Tables[0].Rows[i]["ccindividual_code"].ToString();
                mt = ds.Tables[0].Rows[i]["MoveTo"].ToString();

                // All names are reset for each row, so a MoveTo value other than 1, 2 or 3 gives a
                // row with only the sender filled in.
                dept = ""; fdept = ""; fdept1 = ""; cdept1 = ""; apdept = ""; apdept1 = ""; todeptc = ""; todeptname = ""; c = "";


                if (st2.Trim() == "")
                    apdept = "";
                if (st3.Trim() == "")
                    apdept1 = "";
                // MoveTo "1" sends the letter to departments only. Only the To and CC department
                // columns are resolved, and the individual columns stay empty.
                if (mt == "1")
                {
                    if ((st.Trim() == "") || ((st.Trim()) == "0"))
                    {
                        todeptc = "";
                    }
                    else
                    {
                        // Codes are comma-separated, and each is resolved. For example,
                        // "5,7,9" shows the names for 5, 7 and 9 joined by commas.
                        deptitem = st.Split(',');
                        if (deptitem.Length == 1)
                        {
                            todeptc = getdepartment(st);
                        }
                        else
                        {
                            todeptc = getnames(deptitem, getdepartment);

                        }
                    }

                    if ((st1.Trim() == "") || ((st1.Trim()) == "0"))
                    {
                        fdept = "";
                    }
                    else
                    {
                        ccdeptitem = st1.Split(',');
                        if (ccdeptitem.Length == 1)
                        {
                            fdept = getdepartment(st1);
                        }
                        else
                        {
                            fdept = getnames(ccdeptitem, getdepartment);
                        }
                    }
                }

                // MoveTo "2" sends the letter to individuals only, and staff codes are resolved to
                // names with getstaffname. Here "0" is compared without trimming, so " 0" is
                // treated as a code and passed on.
                if (mt == "2")
                {
                    if ((st2.Trim() == "") || ((st2) == "0"))
                    {
                        apdept = "";
                    }
                    else
                    {
                        staffcode = st2.Split(',');
                        if (staffcode.Length == 1)
                        {
                            apdept = getstaffname(st2);// st2 form staff staff_code
                        }
                        else
                        {
                            apdept = getnames(staffcode, getstaffname);

                        }
                    }

                    if ((st3.Trim() == "") || ((st3) == "0"))
                    {
                        apdept1 = "";
                    }
                    else
                    {
                        cstaffcode = st3.Split(',');
                        if (cstaffcode.Length == 1)
                        {
                            apdept1 = getstaffname(st3);
                        }
                        else
                        {
                            apdept1 = getnames(cstaffcode, getstaffname);
                        }
                    }
                }

                // MoveTo "3" sends the letter to both departments and individuals. The department
                // and staff lookups of the two cases above are repeated here.
                if (mt == "3")
                {
                    if ((st.Trim() == "") || ((st.Trim()) == "0"))
                    {
                        todeptc = "";
                    }
                    else
                    {
                        deptitem = st.Split(',');
                        if (deptitem.Length == 1)
                        {
                            todeptc = getdepartment(st);
                        }
                        else
                        {
                            todeptc = getnames(deptitem, getdepartment);

                        }
                    }

                    if ((st1.Trim() == "") || ((st1.Trim()) == "0"))
                    {
                        fdept = "";
                    }
                    else
                    {
                        ccdeptitem = st1.Split(',');
                        if (ccdeptitem.Length == 1)
                        {
                            fdept = getdepartment(st1);
                        }
                        else
                        {
                            fdept = getnames(ccdeptitem, getdepartment);
                        }
                    }

                    if ((st2.Trim() == "") || ((st2) == "0"))
                    {
                        apdept = "";
                    }
                    else
                    {
                        staffcode = st2.Split(',');
                        if (staffcode.Length == 1)
                        {
                            apdept = getstaffname(st2);// st2 form staff staff_code
                        }
                        else
                        {
                            apdept = getnames(staffcode, getstaffname);

                        }
                    }

                    if ((st3.Trim() == "") || ((st3) == "0"))
                    {
                        apdept1 = "";
                    }
                    else
                    {
                        cstaffcode = st3.Split(',');
                        if (cstaffcode.Length == 1)
                        {
                            apdept1 = getstaffname(st3);
                        }
                        else
                        {
                            apdept1 = getnames(cstaffcode, getstaffname);
                        }
                    }

                }
                // One grid row is appended per letter row. Its columns are From, To Department, CC
                // Department, To Individual and CC Individual, in that order.
                Fpspread8.Sheets[0].RowCount += 1;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Left;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = Convert.ToString(ds.Tables[0].Rows[i]["FromName"]);
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Size = FontUnit.Medium;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].HorizontalAlign = HorizontalAlign.Left;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Text = todeptc;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Font.Size = FontUnit.Medium;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].HorizontalAlign = HorizontalAlign.Left;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Text = fdept;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Font.Size = FontUnit.Medium;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].HorizontalAlign = HorizontalAlign.Left;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Text = apdept;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Font.Size = FontUnit.Medium;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].HorizontalAlign = HorizontalAlign.Left;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Text = apdept1;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Font.Size = FontUnit.Medium;
                // Setting the width inside the loop widens columns 1 to 4 to 300 from the 200 set
                // for the header. This happens only when at least one letter row exists.
                Fpspread8.Columns[1].Width = 300;
                Fpspread8.Columns[2].Width = 300;
                Fpspread8.Columns[3].Width = 300;
                Fpspread8.Columns[4].Width = 300;
            }
        }

        // The Subject title row is added even when the detail query returned nothing, so an empty
        // result still shows this band with no subject rows under it.
        Fpspread8.Sheets[0].RowCount = Fpspread8.Sheets[0].RowCount + 1;
        Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].BackColor = ColorTranslator.FromHtml("#0CA6CA");
        Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = "Subject";
        Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
        Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Bold = true;
        Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Locked = true;
        // Each title and subject row is spanned across all five columns, so the text fills the
        // whole grid width.
        Fpspread8.Sheets[0].SpanModel.Add(Fpspread8.Sheets[0].RowCount - 1, 0, 1, 5);
        // One subject row is written per letter row. If the join returns several rows for one
        // letter, the subject repeats.
        if (ds.Tables[0].Rows.Count > 0)
        {
            for (i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string f19 = ds.Tables[0].Rows[i]["TapalSubject"].ToString();
                Fpspread8.Sheets[0].RowCount = Fpspread8.Sheets[0].RowCount + 1;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = Convert.ToString(ds.Tables[0].Rows[i]["TapalSubject"]);
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Size = FontUnit.Medium;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Locked = true;
                Fpspread8.Sheets[0].SpanModel.Add(Fpspread8.Sheets[0].RowCount - 1, 0, 1, 5);
            }
        }
        // The attachment band appears only when lettertbl returned matching rows, so a letter
        // without attachments shows no title for it.
        if (ds.Tables[1].Rows.Count > 0)
        {
            Fpspread8.Sheets[0].RowCount = Fpspread8.Sheets[0].RowCount + 1;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].BackColor = ColorTranslator.FromHtml("#0CA6CA");
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = "Attachment Document";
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Bold = true; Fpspread8.Sheets[0].SpanModel.Add(Fpspread8.Sheets[0].RowCount - 1, 0, 1, 5);
            for (i = 0; i < ds.Tables[1].Rows.Count; i++)
            {
                string sss = Convert.ToString(ds.Tables[1].Rows[i]["filename"]);
                Fpspread8.Sheets[0].RowCount = Fpspread8.Sheets[0].RowCount + 1;
                // Each attachment becomes a push button captioned with its file name and carrying
                // the command name "OneCommand". A click is then handled as a button command on
                // Fpspread8.
                Fpspread8.ActiveSheetView.Cells[Fpspread8.Sheets[0].RowCount - 1, 0].CellType = new FarPoint.Web.Spread.ButtonCellType("OneCommand", FarPoint.Web.Spread.ButtonType.PushButton, sss);
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = sss;
                // The file id goes in the cell tag, so the button handler can find the file
                // without matching on the name shown.
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Tag = Convert.ToString(ds.Tables[1].Rows[i]["fileid"]);
                Fpspread8.Sheets[0].SpanModel.Add(Fpspread8.Sheets[0].RowCount - 1, 0, 1, 5);
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
            }
        }
        // The payment band has a title row, then a label row, then one data row per letter row.
        if (ds.Tables[0].Rows.Count > 0)
        {
            Fpspread8.Sheets[0].RowCount = Fpspread8.Sheets[0].RowCount + 1;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].BackColor = ColorTranslator.FromHtml("#0CA6CA");
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = "Payment Details";
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
            Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Bold = true; Fpspread8.Sheets[0].SpanModel.Add(Fpspread8.Sheets[0].RowCount - 1, 0, 1, 5);

            // The label row sets the column meanings for the payment rows below. Column 0 is bank
            // and branch, then type, date, number with name, and amount.
            Fpspread8.Sheets[0].RowCount = Fpspread8.Sheets[0].RowCount + 1;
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
                string pytype, ddate, payamt, paymenttype, type, pyno, pname, dno, bcode, pyname, bname;
                pytype = Convert.ToString(ds.Tables[0].Rows[i]["PaymentType"]);
                // DDDate is already dd/mm/yyyy text from the query, and it is shown as returned.
                ddate = Convert.ToString(ds.Tables[0].Rows[i]["DDDate"]);
                payamt = Convert.ToString(ds.Tables[0].Rows[i]["Paymentamount"]);
                paymenttype = "";
                // The payment type code is mapped to a label: "0" gives Cheque, "1" gives DD, and
                // any other value, including empty, gives a blank cell.
                if (pytype == "0")
                {
                    paymenttype = "Cheque";
                }
                else
                    if (pytype == "1")
                    {
                        paymenttype = "DD";
                    }
                    else
                    {
                        paymenttype = "";
                    }
                type = "";

                dno = Convert.ToString(ds.Tables[0].Rows[i]["DDNo"]);
                pyname = Convert.ToString(ds.Tables[0].Rows[i]["DDName"]);
                // The number and name are joined with a char hyphen. For example, DDNo "1234" and
                // DDName "X" give "1234-X", and if both are empty the cell still shows "-".
                pname = dno + '-' + pyname;
                bcode = Convert.ToString(ds.Tables[0].Rows[i]["BankCode"]);
                bname = Convert.ToString(ds.Tables[0].Rows[i]["BranchName"]);
                // The bank code is looked up before the check below, so gettextbank also runs when
                // the code is empty.
                string banccode = gettextbank(bcode);
                // Bank and branch show only when both raw values are present. For example, a bank
                // code with an empty BranchName gives an empty cell instead of "name-".
                if (bcode != "" && bname != "")
                {
                    type = (banccode + '-' + bname);
                }
                else
                    type = "";

                Fpspread8.Sheets[0].RowCount = Fpspread8.Sheets[0].RowCount + 1;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Text = type;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Font.Size = FontUnit.Medium;
                // Locked is set on this one cell, so the subject cells above stay locked.
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 0].Locked = false;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Text = paymenttype;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Font.Size = FontUnit.Medium;
                // Column.Locked sets the whole column, not just this cell. Columns 1 to 4 become
                // unlocked for every row, including the routing and label rows.
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 1].Column.Locked = false;


                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Text = ddate;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Font.Size = FontUnit.Medium;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 2].Column.Locked = false;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Text = pname;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Font.Size = FontUnit.Medium;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 3].Column.Locked = false;

                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].HorizontalAlign = HorizontalAlign.Center;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Text = payamt;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Font.Name = "Book Antiqua";
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Font.Size = FontUnit.Medium;
                Fpspread8.Sheets[0].Cells[Fpspread8.Sheets[0].RowCount - 1, 4].Column.Locked = false;
            }
        }
        // PageSize equal to the final row count keeps every band on a single page of the grid.
        Fpspread8.Sheets[0].PageSize = Fpspread8.Sheets[0].RowCount;
        Fpspread8.Width = 800;
        Fpspread8.Height = 280;
    }

}
