/*
 * Builds the student tab of a letter inward report. It reads the search controls, composes a SQL
 * batch whose shape depends on the viewer, runs it, and fills Fpspread1 with four fixed columns
 * followed by the columns the user picked in cblcolumnorder0. SelectedValueList turns the checked
 * statuses into the body of a quoted IN list for those queries. Each grid row turns codes from the
 * first result set into display text through lookup helpers, matches attachment rows from the
 * second result set, and colours its cells by view and agreement status. Cell Tags carry the
 * movement id, forwarding person, file id and application number alongside the shown text.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data.OleDb;
using FarPoint.Web.Spread;


public partial class LetterInwardReport : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Reads the selection straight from the list control, so it reflects what is checked on this
    /// postback. Only checked items contribute, and they come in list order, not in the order they
    /// were clicked.
    /// </summary>
    private static string SelectedValueList(ListControl list)
    {
        System.Collections.Generic.List<string> values = new System.Collections.Generic.List<string>();
        foreach (ListItem item in list.Items)
        {
            if (item.Selected)
            {
                values.Add(SqlText(item.Value));
            }
        }
        // Joining with ',' leaves the outer quotes to the caller. Checked values 0 and 1 give
        // 0','1, which the queries wrap as in('0','1'). A single checked item gives just its
        // value, and no checked item gives an empty string.
        return string.Join("','", values.ToArray());
    }

    /// <summary>
    /// Loads the student letter grid for the chosen date range, direction, approval stage, priority
    /// and status. The query takes one of three forms. The first is for a staff member who has an
    /// approver row in RQ_RequestHierarchy for request type 12. The second is for a logged-in staff
    /// member with no such row, and it runs only for the approved stage. The third is for a request
    /// with no staff session. The batch returns two result sets: the letters in table 0 and the
    /// lettertbl attachment rows in table 1. A failure, such as a malformed date, is mailed
    /// and its message shown in the student panel in place of the grid.
    /// </summary>
    public void stud_search()
    {
        try
        {
            // The completed checkbox is hidden and cleared each time this tab loads, so no earlier
            // tick stays active on this tab.
            Iscompleted.Visible = false;
            Iscompleted.Checked = false;
            ViewState["staff"] = 1;
            loaddesc();
            string staffappno = string.Empty;
            string reqstaffappno = string.Empty;
            // Looks up the logged-in staff member's appl_id by joining staff_appl_master to
            // staffmaster on appl_no. The result feeds the hierarchy lookup below and the
            // ReqAppStaffAppNo filter of the approver query.
            staffappno = d2.GetFunction("select appl_id  from staff_appl_master a, staffmaster s where a.appl_no=s.appl_no and staff_code='" + SqlText(staffcodesession) + "'");

            // Looks for a type 12 hierarchy row that names this staff member as approver. An empty
            // or "0" result is treated below as having no such row, and that sends a logged-in
            // user to the second query form.
            reqstaffappno = d2.GetFunction("select ReqStaffAppNo  from RQ_RequestHierarchy where RequestType=12 and ReqAppStaffAppNo in('" + SqlText(staffappno) + "')");
            // Highlights the student tab cell and resets every other tab cell to white.
            td_stud.BgColor = "#c4c4c4";
            td_staff.BgColor = "white";
            td_par.BgColor = "white";
            td_comp.BgColor = "white";
            td_indi.BgColor = "white";
            td_mag.BgColor = "white";
            td_othr.BgColor = "white";
            td_search.BgColor = "white";
            td_all.BgColor = "white";

            lbl_stud_tit.Visible = true;

            lbl_norec.Visible = false;
            // The column-order and header-filter panels are shown before the query runs, and the
            // no-record branch hides them again.
            Fpspread1.Sheets[0].Visible = true;
            pheaderfilter0.Visible = true;
            pcolumnorder0.Visible = true;

            // The grid is reset to one header row and four fixed columns. The chosen columns are
            // appended later, so columns left over from an earlier search are dropped here.
            Fpspread1.Sheets[0].RowHeader.Visible = false;
            Fpspread1.CommandBar.Visible = false;
            Fpspread1.Sheets[0].AutoPostBack = false;
            Fpspread1.Sheets[0].RowCount = 0;
            Fpspread1.Sheets[0].ColumnHeader.RowCount = 1;
            Fpspread1.Sheets[0].ColumnCount = 4;

            FarPoint.Web.Spread.StyleInfo HeaderSt = new FarPoint.Web.Spread.StyleInfo();
            HeaderSt.BackColor = System.Drawing.ColorTranslator.FromHtml("#0CA6CA");
            HeaderSt.ForeColor = System.Drawing.Color.Black;
            HeaderSt.HorizontalAlign = HorizontalAlign.Center;
            // This default style covers every column header cell, including the dynamic ones added
            // after the query.
            Fpspread1.ActiveSheetView.ColumnHeader.DefaultStyle = HeaderSt;

            string frmhrs = ddl_hour.SelectedItem.Text;
            string frmmin = ddl_minits.SelectedItem.Text;
            string frmamby = ddl_timeformate.SelectedItem.Text;
            string fs = frmhrs + ":" + frmmin + ":" + frmamby + "";

            string todhrs = ddl_endhour.SelectedItem.Text;
            string todmin = ddl_endminit.SelectedItem.Text;
            string todamby = ddl_endformate.SelectedItem.Text;
            string fe = todhrs + ":" + todmin + ":" + todamby + "";

            // Both date boxes are read as day/month/year text. Splitting on '/' and rebuilding as
            // parts 1/0/2 gives Convert.ToDateTime month/day/year, so parts d, m, y become m/d/y.
            // Fewer than three parts throws IndexOutOfRangeException, and the catch block handles
            // it.
            string[] spl = txt_fromdate.Text.Split(new Char[] { '/' });
            string[] spl1 = txt_todate.Text.Split(new Char[] { '/' });
            // role is fixed at 1. Every query form compares it with MemType, and the first two
            // forms also use it in their lettertbl statement.
            int role = 1;
            DateTime dtin = new DateTime();
            DateTime dtout = new DateTime();
            dtin = Convert.ToDateTime(spl[1] + "/" + spl[0] + "/" + spl[2]);
            dtout = Convert.ToDateTime(spl1[1] + "/" + spl1[0] + "/" + spl1[2]);

            // The direction radio decides the value compared with the type column in every query
            // form: 0 when rdo_in is checked, 1 otherwise.
            if (rdo_in.Checked == true)
            {
                tt = 0;
            }
            else
            {
                tt = 1;
            }

            // priorty is "0" for rdo_req and "1" for rdo_approve and is compared with
            // ReqAppStatus. It also chooses which popup controls an approver sees, and it decides
            // whether the non-approver branch builds a query at all.
            string priorty = string.Empty;
            if (rdo_req.Checked == true)
            {
                priorty = "0";
            }
            if (rdo_approve.Checked == true)
            {
                priorty = "1";
            }
            string _SelectQ_Student = "";
            // A priority value of "0" means no priority filter. Any other value adds an equality
            // test on Priority.
            string isdocpri = ddl_stf_docpri.SelectedItem.Value;
            string isstatus = "";
            // isstatus stays empty when the status list has no items or none is checked.
            if (cbl_status.Items.Count > 0)
            {
                isstatus = SelectedValueList(cbl_status);
            }

            // Three cases follow: an approver row was found, the user is logged in without an
            // approver row, or there is no staff session.
            if (Session["Staff_Code"] != null && Session["Staff_Code"] != "")
            {
                if (reqstaffappno != "" && reqstaffappno != "0")
                {
                    // The hierarchy row ties a letter to this approver: ToDeptCode must equal
                    // ReqStaffAppNo while ReqAppStaffAppNo is this staff member's id. The left
                    // join keeps letters that have no forwarding row. Their null ActionStatus
                    // becomes 0 through ISNULL, so they count as pending in the status filter.
                    // Both dates go in as MM/dd/yyyy literals for the between test.
                    _SelectQ_Student = "select distinct ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,ViewStatus,r.Stud_Name,r.Roll_No,MoveTo,t.App_No,MemType,ViewStatus,TapalCode,ActionDesc,fd.ActionStatus,ForwardPerson,agreestatus,finalcompletioncheck,ToDeptCode,PaymentType,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,DDNo,Paymentamount,BankCode,BranchName,TapalMovementsID,ToCCDeptCode,CONVERT(VARCHAR(11),TapalInwardTime,108) as TapalInwardTime,individual_code,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,ccindividual_code,RefNo,TapalSubject,type,Priority,TapalType from RQ_RequestHierarchy rh, TapalInward t left join letterForwardDetails fd on fd.tapalmovementid=t.tapalmovementsid,Registration r where rh.ReqStaffAppNo=t.ToDeptCode and T.App_No =r.App_No and TapalInwardDate between '" + dtin.ToString("MM/dd/yyyy") + "' and '" + dtout.ToString("MM/dd/yyyy") + "'  and MemType ='" + role + "' and type='" + tt + "'  and rh.ReqAppStaffAppNo='" + SqlText(staffappno) + "' and rh.ReqStaffAppNo=t.ToDeptCode and rh.RequestType='12'and isnull(t.ReqAppStatus,0)=" + priorty + " and t.ToDeptCode=rh.ReqStaffAppNo";

                    if (rdo_req.Checked == true)
                    {
                        // At the request stage, only letters one step below the approver's own
                        // stage are listed. An approver at hierarchy stage 2 sees letters whose
                        // ReqApproveStage is 1, and a null stage counts as 0 on both sides.
                        _SelectQ_Student = _SelectQ_Student + "  and isnull(t.ReqApproveStage,0)=isnull(rh.ReqApproveStage,0)-1";
                    }
                    // The priority value goes through SqlText before it is placed in quotes, like
                    // the staff values above.
                    if (isdocpri != "0")
                    {
                        _SelectQ_Student = _SelectQ_Student + " and Priority ='" + SqlText(isdocpri) + "'";
                    }

                    // Checked statuses narrow the forwarding status. With none checked, the
                    // default below admits pending (0) and completed (1).
                    if (isstatus != "")
                    {
                        _SelectQ_Student = _SelectQ_Student + " and ISNULL(fd.ActionStatus,0) in('" + isstatus + "')";
                    }
                    else
                    {
                        _SelectQ_Student = _SelectQ_Student + " and ISNULL(fd.ActionStatus,0) in('0','1')";
                    }
                    // The final-completion checkbox filters on finalcompletioncheck, a column that
                    // only this query form selects.
                    if (cb_finallyCom.Checked == true)
                    {
                        _SelectQ_Student = _SelectQ_Student + " and finalcompletioncheck='1'";
                    }
                    _SelectQ_Student = _SelectQ_Student + " order by TapalInwardDate";
                    // The lettertbl statement follows ORDER BY after a single space, so the batch
                    // holds two statements and the attachment rows come back as table 1.
                    _SelectQ_Student = _SelectQ_Student + " select * from lettertbl where Memtype='" + role + "'";
                    // At the approved stage the approver gets the list without the popup's add,
                    // remove, remarks, receive-person, question, view date and time, exit and go
                    // controls.
                    if (priorty == "1")
                    {
                        txt_viewdetails3.Visible = false;
                        btn_add1.Visible = false;
                        btn_ad.Visible = false;
                        ddl_viewdetails1.Visible = false;
                        btn_min.Visible = false;
                        ddl_viewdetails2.Visible = false;
                        btn_min1.Visible = false;

                        lbl_doc_state.Visible = false;
                        lbl_remarks.Visible = false;
                        lbl_remrks.Visible = false;
                        txt_viewdetails4.Visible = false;
                        txt_receiveperson.Visible = false;
                        btn_question.Visible = false;
                        btn_received_question.Visible = false;
                        lbl_receiveperson.Visible = false;
                        lbl_persnname.Visible = false;
                        lbl_popviewdate.Visible = false;
                        txt_popviewdate.Visible = false;
                        lbl_view_time.Visible = false;
                        txt_viewtime.Visible = false;
                        btn_popexit.Visible = false;
                        btn_pop1go.Visible = false;
                    }
                    // At the request stage the receive-person and question controls are shown, and
                    // the popup's go button is relabelled Forward.
                    if (priorty == "0")
                    {
                        txt_viewdetails4.Visible = true;
                        txt_receiveperson.Visible = true;
                        btn_question.Visible = true;
                        btn_received_question.Visible = true;
                        lbl_receiveperson.Visible = true;
                        lbl_persnname.Visible = true;
                        btn_pop1go.Text = "Forward";
                    }

                    // At either stage, the view-details inputs, the add and remove buttons and the
                    // remark labels stay hidden for an approver.
                    txt_viewdetails3.Visible = false;
                    btn_add1.Visible = false;
                    btn_ad.Visible = false;
                    ddl_viewdetails1.Visible = false;
                    btn_min.Visible = false;
                    ddl_viewdetails2.Visible = false;
                    btn_min1.Visible = false;

                    lbl_doc_state.Visible = false;
                    lbl_remarks.Visible = false;
                    lbl_remrks.Visible = false;
                }
                else
                {
                    // A logged-in user without an approver row gets a query only at the approved
                    // stage. At any other stage _SelectQ_Student stays empty, and the empty-query
                    // branch below shows its message.
                    if (priorty == "1")
                    {
                        // This query uses an inner join on letterForwardDetails, so only letters
                        // that have a forwarding row appear. Unlike the approver query, it selects
                        // FromName and the approval stage columns, but it leaves out
                        // finalcompletioncheck.
                        _SelectQ_Student = "select distinct ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,ViewStatus,r.Stud_Name,r.Roll_No,MoveTo,t.App_No,MemType,ViewStatus,TapalCode,FromName,ActionDesc,fd.ActionStatus,ForwardPerson,agreestatus,ToDeptCode,PaymentType,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,DDNo,Paymentamount,t.BankCode,BranchName,TapalMovementsID,ToCCDeptCode,CONVERT(VARCHAR(11),TapalInwardTime,108) as TapalInwardTime,individual_code,ccindividual_code,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,RefNo,TapalSubject,type,Priority,TapalType,isnull(t.ReqApproveStage,0)ReqApproveStage ,isnull(t.ReqAppStatus,0)ReqAppStatus , isnull(t.ReqApprovedStaffAppNo,0)ReqApprovedStaffAppNo from hr_privilege hr, TapalInward t, letterForwardDetails fd,Registration r where fd.tapalmovementid=t.tapalmovementsid and T.App_No =r.App_No and TapalInwardDate between '" + dtin.ToString("MM/dd/yyyy") + "' and '" + dtout.ToString("MM/dd/yyyy") + "'  and MemType ='" + role + "' and type='" + tt + "' and hr.dept_code=t.ToDeptCode and isnull(t.ReqAppStatus,0)=1 and fd.forwardperson in('" + SqlText(staffcodesession) + "')";
                        if (isdocpri != "0")
                        {
                            _SelectQ_Student = _SelectQ_Student + " and Priority ='" + SqlText(isdocpri) + "'";
                        }

                        // This form uses the same status default of 0 and 1 as the approver form.
                        if (isstatus != "")
                        {
                            _SelectQ_Student = _SelectQ_Student + " and ISNULL(fd.ActionStatus,0) in('" + isstatus + "')";
                        }
                        else
                        {
                            _SelectQ_Student = _SelectQ_Student + " and ISNULL(fd.ActionStatus,0) in('0','1')";
                        }
                        _SelectQ_Student = _SelectQ_Student + " order by TapalInwardDate";
                        _SelectQ_Student = _SelectQ_Student + " select * from lettertbl where Memtype='" + role + "'";

                        // This user does not get the receive-person and question controls.
                        txt_viewdetails4.Visible = false;
                        txt_receiveperson.Visible = false;
                        btn_question.Visible = false;
                        btn_received_question.Visible = false;
                        lbl_receiveperson.Visible = false;
                        lbl_persnname.Visible = false;
                    }
                }
            }
            else
            {
                // With no staff session, the status filter runs on t.ActionStatus rather than the
                // forwarding table; the forwarding row is joined only for the ForwardPerson and
                // agreestatus that the row loop reads.
                _SelectQ_Student = "select ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,ViewStatus,r.Stud_Name,r.Roll_No,MoveTo,t.App_No,MemType,ViewStatus,TapalCode,ActionDesc,t.ActionStatus,fd.ForwardPerson,fd.agreestatus,ToDeptCode,PaymentType,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,DDNo,Paymentamount,TapalMovementsID,BankCode,BranchName,ToCCDeptCode,CONVERT(VARCHAR(11),TapalInwardTime,108) as TapalInwardTime,individual_code,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,ccindividual_code,RefNo,TapalSubject,type,Priority,TapalType from TapalInward t left join letterForwardDetails fd on fd.tapalmovementid=t.tapalmovementsid,Registration r where T.App_No =r.App_No and TapalInwardDate between '" + dtin.ToString("MM/dd/yyyy") + "' and '" + dtout.ToString("MM/dd/yyyy") + "'  and MemType ='" + role + "' and type='" + tt + "' and ISNULL(t.ActionStatus,0) in('" + isstatus + "') order by TapalInwardDate";
                // The second statement compares Memtype with the literal '1', which is the same
                // value role holds in the other forms.
                _SelectQ_Student = _SelectQ_Student + " select * from lettertbl where Memtype='1'";
            }
            // The query is empty only when a logged-in user without an approver row has not chosen
            // the approved stage, because every other path assigns one.
            if (_SelectQ_Student == "")
            {
                Fpspread1.Sheets[0].Visible = false;
                lbl_err_stud.Visible = true;
                lbl_err_stud.Text = "Kindly Select All List ";
                lbl_pending_studClr.Visible = false;
                lbl_pending_stud.Visible = false;
                lbl_accept_studClr.Visible = false;
                lbl_accept_stud.Visible = false;
                lbl_reject_studClr.Visible = false;
                lbl_reject_stud.Visible = false;
                div_report.Visible = false;
                btn_del_stud.Visible = false;
            }
            else if (_SelectQ_Student != "")
            {
                ds = d2.select_method(_SelectQ_Student, hat, "Text");
                // Only table 0 decides between the empty view and the filled view. Table 1 is read
                // for each row, and only when it has rows.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    // With no letters, the grid, the status legend, the report area, the
                    // column-order panels and the delete button are hidden, and the message takes
                    // their place.
                    Fpspread1.Sheets[0].Visible = false;
                    Fpspread1.Visible = false;
                    lbl_err_stud.Visible = true;
                    lbl_err_stud.Text = "No Records Found";
                    lbl_pending_studClr.Visible = false;
                    lbl_pending_stud.Visible = false;
                    lbl_accept_studClr.Visible = false;
                    lbl_accept_stud.Visible = false;
                    lbl_reject_studClr.Visible = false;
                    lbl_reject_stud.Visible = false;
                    div_report.Visible = false;
                    pheaderfilter0.Visible = false;
                    pcolumnorder0.Visible = false;
                    btn_del_stud.Visible = false;
                }
                else if (ds.Tables[0].Rows.Count > 0)
                {
                    // The legend labels for the pending, accepted and rejected colours are shown
                    // beside the grid.
                    lbl_err_stud.Visible = false;
                    lbl_pending_studClr.Visible = true;
                    lbl_pending_stud.Visible = true;
                    lbl_accept_studClr.Visible = true;
                    lbl_accept_stud.Visible = true;
                    lbl_reject_studClr.Visible = true;
                    lbl_reject_stud.Visible = true;
                    ///////////To display  number of selected columnsorder
                    for (int column = 0; column < cblcolumnorder0.Items.Count; column++)
                    {
                        if (cblcolumnorder0.Items[column].Selected == true)
                        {
                            hat1.Add(cblcolumnorder0.Items[column].Text, cblcolumnorder0.Items[column].Value);

                            string itemname = Convert.ToString(cblcolumnorder0.Items[column].Text);
                            // The Contains check keeps a header from being listed twice if
                            // ItemList_stud already holds it.
                            if (!ItemList_stud.Contains(itemname))
                            {
                                ItemList_stud.Add(cblcolumnorder0.Items[column].Text);
                            }
                            tborder0.Text = "";
                            for (int i = 0; i < ItemList_stud.Count; i++)
                            {
                                tborder0.Text = tborder0.Text + ItemList_stud[i].ToString();
                                tborder0.Text = tborder0.Text + "(" + (i + 1).ToString() + ")" + "  ";
                            }
                        }
                        // Disabling item 0 keeps the user from unchecking the first column-order
                        // entry.
                        cblcolumnorder0.Items[0].Enabled = false;

                    }

                    // If nothing is selected, the first three items are used by default.
                    if (ItemList_stud.Count == 0)
                    {
                        // This default needs at least three items in cblcolumnorder0. Each item is
                        // also checked in the list, so the list shows them as chosen.
                        for (int tp = 0; tp < 3; tp++)
                        {
                            cblcolumnorder0.Items[tp].Selected = true;
                            hat1.Add(cblcolumnorder0.Items[tp].Text, cblcolumnorder0.Items[tp].Value);

                            string itemname = Convert.ToString(cblcolumnorder0.Items[tp].Text);
                            if (!ItemList_stud.Contains(itemname))
                            {
                                ItemList_stud.Add(cblcolumnorder0.Items[tp].Text);
                            }
                            tborder0.Text = "";
                            for (int i = 0; i < ItemList_stud.Count; i++)
                            {
                                tborder0.Text = tborder0.Text + ItemList_stud[i].ToString();
                                tborder0.Text = tborder0.Text + "(" + (i + 1).ToString() + ")" + "  ";
                            }
                        }
                    }
                    #region headerstyle
                    // Columns 0 to 3 are fixed: serial number, selection checkbox, attachment
                    // button and View button.
                    Fpspread1.Sheets[0].ColumnHeader.Cells[0, 0].Text = "S.No";
                    Fpspread1.Sheets[0].ColumnHeader.Cells[0, 0].Font.Bold = true;
                    Fpspread1.Sheets[0].ColumnHeader.Cells[0, 0].Font.Name = "Book Antiqua";
                    Fpspread1.Sheets[0].ColumnHeader.Cells[0, 0].Font.Size = FontUnit.Medium;
                    Fpspread1.Sheets[0].ColumnHeader.Cells[0, 0].HorizontalAlign = HorizontalAlign.Center;

                    Fpspread1.Sheets[0].ColumnHeader.Cells[0, 1].Text = "Select";
                    Fpspread1.Sheets[0].ColumnHeader.Cells[0, 1].Font.Bold = true;
                    Fpspread1.Sheets[0].ColumnHeader.Cells[0, 1].Font.Name = "Book Antiqua";
                    Fpspread1.Sheets[0].ColumnHeader.Cells[0, 1].Font.Size = FontUnit.Medium;
                    Fpspread1.Sheets[0].ColumnHeader.Cells[0, 1].HorizontalAlign = HorizontalAlign.Center;

                    Fpspread1.Sheets[0].ColumnHeader.Cells[0, 2].Text = "Attachment";
                    Fpspread1.Sheets[0].ColumnHeader.Cells[0, 2].Font.Bold = true;
                    Fpspread1.Sheets[0].ColumnHeader.Cells[0, 2].Font.Name = "Book Antiqua";
                    Fpspread1.Sheets[0].ColumnHeader.Cells[0, 2].Font.Size = FontUnit.Medium;
                    Fpspread1.Sheets[0].ColumnHeader.Cells[0, 2].HorizontalAlign = HorizontalAlign.Center;
                    Fpspread1.Sheets[0].ColumnHeader.Columns[2].Width = 200;

                    Fpspread1.Sheets[0].ColumnHeader.Cells[0, 3].Text = "View Details";
                    Fpspread1.Sheets[0].ColumnHeader.Cells[0, 3].Font.Bold = true;
                    Fpspread1.Sheets[0].ColumnHeader.Cells[0, 3].Font.Name = "Book Antiqua";
                    Fpspread1.Sheets[0].ColumnHeader.Cells[0, 3].Font.Size = FontUnit.Medium;
                    Fpspread1.Sheets[0].ColumnHeader.Cells[0, 3].HorizontalAlign = HorizontalAlign.Center;
                    #endregion
                    #region cells
                    StyleInfo scc = new StyleInfo();
                    scc.Font.Size = 14;
                    scc.Font.Name = "Book Antiqua";
                    scc.Font.Bold = true;
                    scc.HorizontalAlign = HorizontalAlign.Center;
                    scc.ForeColor = Color.Black;
                    scc.BackColor = Color.AliceBlue;
                    Fpspread1.Sheets[0].PageSize = Fpspread1.Sheets[0].RowCount;
                    // Each entry of ItemList_stud adds one column after the fixed four, in list
                    // order. Its header text goes in row RowCount - 1, which is row 0 because the
                    // header has one row.
                    for (int itemheadercol = 0; itemheadercol < ItemList_stud.Count; itemheadercol++)
                    {
                        Fpspread1.Sheets[0].ColumnCount++;
                        Fpspread1.Sheets[0].ColumnHeader.Cells[Fpspread1.Sheets[0].ColumnHeader.RowCount - 1, Fpspread1.Sheets[0].ColumnCount - 1].Text = ItemList_stud[itemheadercol].ToString();
                        Fpspread1.Sheets[0].ColumnHeader.Cells[Fpspread1.Sheets[0].ColumnHeader.RowCount - 1, Fpspread1.Sheets[0].ColumnCount - 1].Font.Name = "Book Antiqua";
                        Fpspread1.Sheets[0].ColumnHeader.Cells[Fpspread1.Sheets[0].ColumnHeader.RowCount - 1, Fpspread1.Sheets[0].ColumnCount - 1].Font.Bold = true;
                        Fpspread1.Sheets[0].ColumnHeader.Cells[Fpspread1.Sheets[0].ColumnHeader.RowCount - 1, Fpspread1.Sheets[0].ColumnCount - 1].Font.Size = FontUnit.Medium;
                    }
                    // One ButtonCellType instance serves the View cell of every row, so the View
                    // text set inside the loop applies to all of them.
                    ButtonCellType btn_type = new ButtonCellType();
                    Fpspread1.Sheets[0].RowCount = 0;
                    DataView dvv = new DataView();
                    // Builds one grid row for each table 0 row, in the TapalInwardDate order the
                    // query returns.
                    for (int tapalrep_row = 0; tapalrep_row < ds.Tables[0].Rows.Count; tapalrep_row++)
                    {
                        // ViewStatus, agreestatus and ForwardPerson are read as text. A null value
                        // gives an empty string through Convert.ToString, and an empty string
                        // matches none of the colour tests.
                        string viewstatus = Convert.ToString(ds.Tables[0].Rows[tapalrep_row]["ViewStatus"]);
                        string agreestatus = Convert.ToString(ds.Tables[0].Rows[tapalrep_row]["agreestatus"]);
                        string to = string.Empty;
                        to = Convert.ToString(ds.Tables[0].Rows[tapalrep_row]["ForwardPerson"]);
                        Fpspread1.Sheets[0].RowCount++;
                        // The serial number comes from count, which rises by one per row. Column
                        // 0's Tag holds the row's TapalMovementsID.
                        count++;
                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, 0].Text = count.ToString();
                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, 0].Tag = Convert.ToString(ds.Tables[0].Rows[tapalrep_row]["TapalMovementsID"]);
                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, 0].Font.Name = "Book Antiqua";
                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, 0].Font.Size = FontUnit.Medium;

                        // ViewStatus True paints the four fixed cells pink. agreestatus 1 then
                        // paints cells 0 to 2 aquamarine, and 2 paints them red. These replace the
                        // pink because they run later, while cell 3 keeps the pink either way.
                        if (viewstatus == "True")
                        {
                            Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, 0].BackColor = System.Drawing.ColorTranslator.FromHtml("#F0A3CC");
                            Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, 1].BackColor = System.Drawing.ColorTranslator.FromHtml("#F0A3CC");
                            Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, 2].BackColor = System.Drawing.ColorTranslator.FromHtml("#F0A3CC");
                            Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, 3].BackColor = System.Drawing.ColorTranslator.FromHtml("#F0A3CC");
                        }
                        if (agreestatus == "1")
                        {
                            Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, 0].BackColor = System.Drawing.ColorTranslator.FromHtml("#7FFFD4");
                            Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, 1].BackColor = System.Drawing.ColorTranslator.FromHtml("#7FFFD4");
                            Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, 2].BackColor = System.Drawing.ColorTranslator.FromHtml("#7FFFD4");
                        }
                        if (agreestatus == "2")
                        {
                            Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, 0].BackColor = System.Drawing.ColorTranslator.FromHtml("#CD5C5C");
                            Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, 1].BackColor = System.Drawing.ColorTranslator.FromHtml("#CD5C5C");
                            Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, 2].BackColor = System.Drawing.ColorTranslator.FromHtml("#CD5C5C");
                        }
                        // Each row gets a new checkbox type with AutoPostBack, so ticking it posts
                        // back. The cell's Tag keeps the ForwardPerson code.
                        FarPoint.Web.Spread.CheckBoxCellType chktype = new FarPoint.Web.Spread.CheckBoxCellType();
                        chktype.AutoPostBack = true;
                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, 1].CellType = chktype;
                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, 1].Tag = to;
                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, 1].HorizontalAlign = HorizontalAlign.Center;
                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, 1].Font.Name = "Book Antiqua";
                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, 1].Font.Size = FontUnit.Medium;

                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, 3].CellType = btn_type;
                        btn_type.Text = "View";
                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, 3].HorizontalAlign = HorizontalAlign.Center;
                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, 3].Font.Name = "Book Antiqua";
                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, 3].Font.Size = FontUnit.Medium;

                        // Looks up the row's roll number in Registration with a separate query for
                        // each row. The app_no found here, not the row's App_No column, is what
                        // attachment rows are matched on.
                        string tapall_roll = d2.GetFunction("select app_no  from Registration  where roll_No='" + SqlText(Convert.ToString(ds.Tables[0].Rows[tapalrep_row]["Roll_No"])) + "'");
                        // TapalInwardDate arrives as dd/mm/yyyy text from CONVERT style 103.
                        // Swapping the first two parts lets Convert.ToDateTime read it, and the
                        // date is then written as MM/dd/yyyy for the lettertbl date test.
                        string tapal_date = Convert.ToString(ds.Tables[0].Rows[tapalrep_row]["TapalInwardDate"]);
                        string tapal_inwardpk = Convert.ToString(ds.Tables[0].Rows[tapalrep_row]["TapalMovementsID"]);
                        string[] fsplit = tapal_date.Split(new Char[] { '/' });
                        DateTime tt_new = Convert.ToDateTime(fsplit[1] + "/" + fsplit[0] + "/" + fsplit[2]);
                        // With no lettertbl rows at all, the attachment cell is left as it is.
                        // When rows exist but none match this letter, the cell is locked.
                        if (ds.Tables[1].Rows.Count > 0)
                        {
                            // The RowFilter replaces the previous row's filter, because it is set
                            // on table 1's shared DefaultView. A match needs the file id, the
                            // inward key and the date all to agree.
                            ds.Tables[1].DefaultView.RowFilter = "fileid='" + tapall_roll + "' and TapalInwardFk='" + tapal_inwardpk + "' and date='" + tt_new.ToString("MM/dd/yyyy") + "'";

                            dvv = ds.Tables[1].DefaultView;
                            if (dvv.Count > 0)
                            {
                                string itemview = string.Empty;
                                // With several attachments, each pass replaces the cell's button
                                // type, text and Tag, so the cell offers the last row's file.
                                for (int tapfile = 0; tapfile < dvv.Count; tapfile++)
                                {
                                    string filename = Convert.ToString(dvv[tapfile]["filename"]);
                                    if (itemview == "")
                                    {
                                        itemview = filename;
                                    }
                                    else
                                    {
                                        itemview = itemview + "," + filename;
                                    }
                                    // The push button carries the command name OneCommand with the
                                    // file name as its text, and the cell's Tag keeps the
                                    // attachment's fileid.
                                    FarPoint.Web.Spread.ButtonCellType btntype = new FarPoint.Web.Spread.ButtonCellType("OneCommand", FarPoint.Web.Spread.ButtonType.PushButton, filename);
                                    Fpspread1.ActiveSheetView.Cells[Fpspread1.Sheets[0].RowCount - 1, 2].CellType = btntype;
                                    Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, 2].Text = filename;
                                    Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, 2].Tag = Convert.ToString(dvv[tapfile]["fileid"]);
                                }
                            }
                            else
                            {
                                Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, 2].Locked = true;
                            }
                        }
                        // Dynamic columns start at index 4, because itemcolumn begins at 3 and is
                        // raised before each use. The text holders below start empty for every
                        // row.
                        int itemcolumn = 3;
                        string movementtocell = "";
                        string deptname = "";
                        string ccdeptname = "";
                        string staffname = "";
                        string ccstaffname = "";
                        string prioritytext = "";
                        string doctypetext = "";
                        string viewdetailsgettext = "";
                        string bankgettext = "";
                        string statusgettext = "";
                         string responsegettext = "";
                        string forwardtext = "";
                        string ctype = "";
                        string paycode = "";
                        if (ItemList_stud.Count > 0)
                        {
                            // hat1 and ItemList_stud were filled together above, so each header in
                            // the list has a column name in hat1.
                            if (hat1.Count > 0)
                            {
                                for (int colgg = 0; colgg < ItemList_stud.Count; colgg++)
                                {
                                    string itemheader = ItemList_stud[colgg].ToString();
                                    // value is the table 0 column named by the list item behind
                                    // this header. Reading a column that the current query form
                                    // does not select throws, and the catch block then ends the
                                    // search.
                                    string value = hat1[itemheader].ToString();
                                    itemcolumn++;
                                    string getval = ds.Tables[0].Rows[tapalrep_row][value].ToString();
                                    // Each known column name turns its raw code into display text
                                    // here, and the second block below places that text in the
                                    // cell.
                                    if (value == "BankCode")
                                    {
                                        if (getval !="")
                                        {
                                            bankgettext = gettextbank(getval);
                                        }
                                        else
                                        {
                                            bankgettext = "";
                                        }
                                    }
                                    // ActionDesc 0 or blank shows nothing, and any other code goes
                                    // through getactiondesc.
                                    if (value == "ActionDesc")
                                    {
                                        if (getval == "" || getval=="0")
                                        {
                                            viewdetailsgettext = "";
                                        }
                                        else
                                        {
                                            viewdetailsgettext = getactiondesc(getval);
                                        }
                                    }
                                    // ActionStatus 0 or blank reads Pending and 1 reads Completed.
                                    // Any other code leaves the text empty.
                                    if (value == "ActionStatus")
                                    {
                                        if (getval == "0" || getval == "")
                                        {
                                            statusgettext = "Pending";
                                        }
                                        if (getval == "1")
                                        {
                                            statusgettext = "Completed";
                                        }
                                    }
                                    // ForwardPerson and the ResponseStaff block below both hold
                                    // staff codes resolved by getstaffname, with 0 or blank shown
                                    // as nothing.
                                    if (value == "ForwardPerson")
                                    {
                                        if (getval == "0" || getval == "")
                                        {
                                            forwardtext = "";
                                        }
                                        else
                                        {
                                            forwardtext = getstaffname(getval);
                                        }
                                    }
                                    if (value == "ResponseStaff")
                                    {
                                        if (getval == "0" || getval == "")
                                        {
                                            responsegettext = "";
                                        }
                                        else
                                        {
                                            responsegettext = getstaffname(getval);
                                        }
                                    }
                                    // MoveTo 1, 2 and 3 read Department, Individual, and
                                    // Department and Individual. Other codes leave the text empty.
                                    if (value == "MoveTo")
                                    {
                                        if (getval == "1")
                                        {
                                            movementtocell = "Department";
                                        }
                                        if (getval == "2")
                                        {
                                            movementtocell = "Individual";
                                        }
                                        if (getval == "3")
                                        {
                                            movementtocell = "Department and Individual";
                                        }
                                    }
                                    // A trimmed 0 or blank means no department is shown.
                                    if (value == "ToDeptCode")
                                    {
                                        if (getval.Trim() == "0" || getval.Trim() == "")
                                        {
                                            deptname = "";
                                        }
                                        else
                                        {

                                            // Code fields may hold a comma-separated list. Every
                                            // entry is resolved, so "a,b,c" shows three names.
                                            string[] splitpos = getval.Split(new Char[] { ',' });
                                            // A code with no comma splits into one element, so it
                                            // takes the single-lookup path.
                                            if (splitpos.Length == 1)
                                            {
                                                deptname = getdepartment(getval);
                                            }
                                            else
                                            {
                                                deptname = getnames(splitpos, getdepartment);
                                            }
                                        }

                                    }
                                    // The CC department column follows the same rules as
                                    // ToDeptCode.
                                    if (value == "ToCCDeptCode")
                                    {
                                        if (getval.Trim() == "0" || getval.Trim() == "")
                                        {
                                            ccdeptname = "";
                                        }
                                        else
                                        {
                                            string[] splitpos = getval.Split(new Char[] { ',' });
                                            if (splitpos.Length == 1)
                                            {
                                                ccdeptname = getdepartment(getval);
                                            }
                                            else
                                            {
                                                ccdeptname = getnames(splitpos, getdepartment);
                                            }
                                        }
                                    }
                                    // individual_code, and ccindividual_code below it, hold staff
                                    // codes resolved the same way through getstaffname.
                                    if (value == "individual_code")
                                    {
                                        if (getval.Trim() == "0" || getval.Trim() == "")
                                        {
                                            staffname = "";
                                        }
                                        else
                                        {
                                            string[] splitpos = getval.Split(new Char[] { ',' });
                                            if (splitpos.Length == 1)
                                            {
                                                staffname = getstaffname(getval);
                                            }
                                            else
                                            {
                                                staffname = getnames(splitpos, getstaffname);
                                            }
                                        }
                                    }
                                    if (value == "ccindividual_code")
                                    {
                                        if (getval.Trim() == "0" || getval.Trim() == "")
                                        {
                                            ccstaffname = "";
                                        }
                                        else
                                        {
                                            string[] splitpos = getval.Split(new Char[] { ',' });
                                            if (splitpos.Length == 1)
                                            {
                                                ccstaffname = getstaffname(getval);
                                            }
                                            else
                                            {
                                                ccstaffname = getnames(splitpos, getstaffname);
                                            }
                                        }
                                    }
                                    // Priority "0" shows as blank, and any other code is resolved
                                    // through getpriority. TapalType below follows the same pattern
                                    // with gettapaltype.
                                    if (value == "Priority")
                                    {
                                        if (getval.Trim() == "0")
                                        {
                                            prioritytext = "";
                                        }
                                        else
                                        {
                                            prioritytext = getpriority(getval);
                                        }
                                    }
                                    // PaymentType 0 shows Cheque and 1 shows DD. Anything else,
                                    // blank included, shows nothing.
                                    if (value == "PaymentType")
                                    {
                                        if (getval.Trim() == "0")
                                        {
                                            paycode = "Cheque";
                                        }
                                        else if (getval.Trim() == "1")
                                        {
                                            paycode = "DD";
                                        }
                                        else
                                        {
                                            paycode = "";
                                        }
                                    }
                                    if (value == "TapalType")
                                    {
                                        if (getval.Trim() == "0")
                                        {
                                            doctypetext = "";
                                        }
                                        else
                                        {
                                            doctypetext = gettapaltype(getval);
                                        }
                                    }
                                    // In the type column, False shows IN and True shows OUT.
                                    if (value == "type" && getval == "False")
                                    {
                                        ctype = "IN";
                                    }
                                    if (getval == "True")
                                    {
                                        ctype = "OUT";
                                    }
                                    #region Add cell
                                    FarPoint.Web.Spread.TextCellType txt9 = new FarPoint.Web.Spread.TextCellType();
                                    Fpspread1.Sheets[0].Columns[2].CellType = txt9;
                                    // Each column name gets its own width. Code columns show the
                                    // resolved text rather than the raw value.
                                    if (value == "MoveTo")
                                    {
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Text = movementtocell;
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Column.Width = 200;
                                    }
                                    else if (value == "ResponseStaff")
                                    {
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Text = responsegettext;

                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Column.Width = 200;

                                    }
                                    else if (value == "ActionDesc")
                                    {
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Text = viewdetailsgettext;
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Column.Width = 100;

                                    }
                                    else if (value == "BankCode")
                                    {
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Text = bankgettext;
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Column.Width = 150;
                                    }
                                    else if (value == "PaymentType")
                                    {
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Text = paycode;
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Column.Width = 100;
                                    }
                                    else if (value == "ActionStatus")
                                    {
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Text = statusgettext;
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Column.Width = 100;

                                    }
                                    else if (value == "ToDeptCode")
                                    {

                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Text = deptname;
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Column.Width = 350;

                                    }
                                    else if (value == "ToCCDeptCode")
                                    {
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Text = ccdeptname;
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Column.Width = 350;

                                    }
                                    else if (value == "individual_code")
                                    {
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Text = staffname;
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Column.Width = 350;

                                    }
                                    else if (value == "ccindividual_code")
                                    {
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Text = ccstaffname;
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Column.Width = 350;

                                    }
                                    else if (value == "Priority")
                                    {
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Text = prioritytext;
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Column.Width = 150;
                                    }
                                    else if (value == "TapalType")
                                    {
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Text = doctypetext;
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Column.Width = 150;
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Column.Locked = true;
                                    }
                                    else if (value == "type")
                                    {
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Text = ctype;
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Column.Width = 50;
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].HorizontalAlign = HorizontalAlign.Center;
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Column.Locked = true;
                                    }
                                    else if (value == "ForwardPerson")
                                    {
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Text = forwardtext;
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Column.Width = 200;
                                    }
                                    else if (value == "TapalCode")
                                    {
                                        // TapalCode is shown as stored, in a 200-wide column.
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Text = ds.Tables[0].Rows[tapalrep_row][value].ToString();
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Column.Width = 200;

                                    }
                                    else
                                    {
                                        // Every other column shows the raw table 0 value.
                                        // Stud_Name is 200 wide and the rest 150; RefNo is centred
                                        // and the others are left-aligned.
                                        if (value == "Stud_Name")
                                        {
                                            Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Column.Width = 200;
                                            Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Tag = Convert.ToString(ds.Tables[0].Rows[tapalrep_row]["MemType"]);
                                        }
                                        else
                                        {
                                            Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Column.Width = 150;
                                        }
                                        if (value == "RefNo")
                                        {
                                            Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].HorizontalAlign = HorizontalAlign.Center;
                                        }
                                        else
                                        {
                                            Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].HorizontalAlign = HorizontalAlign.Left;
                                        }
                                        if (value == "TapalSubject")
                                        {
                                            Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Text = ds.Tables[0].Rows[tapalrep_row][value].ToString();
                                            Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Tag = Convert.ToString(ds.Tables[0].Rows[tapalrep_row]["ViewStatus"]);
                                        }
                                        // The generic cell ends up with the raw value as its text
                                        // and the row's App_No as its Tag, since this line sets
                                        // them last.
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Text = ds.Tables[0].Rows[tapalrep_row][value].ToString();
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Tag = Convert.ToString(ds.Tables[0].Rows[tapalrep_row]["App_No"]);
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Column.Locked = true;
                                    }
                                    Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Font.Name = "Book Antiqua";
                                    Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Font.Size = FontUnit.Medium;
                                    // Every dynamic column is locked, so its cells cannot be
                                    // edited in the grid.
                                    Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].Column.Locked = true;

                                    // The dynamic cells follow the same colour rules as the fixed
                                    // cells, with the agreement colour winning over pink.
                                    string viewstatus1 = Convert.ToString(ds.Tables[0].Rows[tapalrep_row]["ViewStatus"]);
                                    string agreestatus1 = Convert.ToString(ds.Tables[0].Rows[tapalrep_row]["agreestatus"]);

                                    if (viewstatus1 == "True")
                                    {
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].BackColor = System.Drawing.ColorTranslator.FromHtml("#F0A3CC");
                                    }
                                    if (agreestatus1 == "1")
                                    {
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].BackColor = System.Drawing.ColorTranslator.FromHtml("#7FFFD4");

                                    }
                                    if (agreestatus1 == "2")
                                    {
                                        Fpspread1.Sheets[0].Cells[Fpspread1.Sheets[0].RowCount - 1, itemcolumn].BackColor = System.Drawing.ColorTranslator.FromHtml("#CD5C5C");

                                    }

                                    #endregion
                                }
                            }
                        }
                    }
                    // Once all rows are added, setting PageSize to RowCount puts every row on a
                    // single page.
                    Fpspread1.Sheets[0].PageSize = Fpspread1.Sheets[0].RowCount;

                    // CheckBox_column0 widens the grid to 900 pixels, otherwise it is 830. The
                    // height stays 420 either way.
                    if (CheckBox_column0.Checked == true)
                    {
                        Fpspread1.Width = 900;
                        Fpspread1.Height = 420;
                    }
                    else
                    {
                        Fpspread1.Width = 830;
                        Fpspread1.Height = 420;
                    }
                    pheaderfilter0.Visible = true;
                    pcolumnorder0.Visible = true;
                    Fpspread1.Visible = true;
                    btn_del_stud.Visible = true;
                    div_report.Visible = true;
                    #endregion
                }
            }
            // Both the empty and the filled outcomes reach this point, so the student panel shows
            // and every other panel hides. An exception skips it.
            div_student.Visible = true;
            div_staff.Visible = false;
            div_parent.Visible = false;
            div_individual.Visible = false;
            div_company.Visible = false;
            div_mag.Visible = false;
            div_others.Visible = false;
            div_all.Visible = false;
        }
        catch (Exception ex)
        {
            // Any exception from the date parsing, the queries, the lookups or the grid building
            // ends here, and the student panel, the grid and the student error label are passed on
            // with it.
            showsearcherror(ex, div_student, Fpspread1, lbl_err_stud);
        }
    }
}
