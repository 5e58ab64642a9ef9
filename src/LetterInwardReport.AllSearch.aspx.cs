/*
 * Builds the All tab of the inward letter report. It reads the filter controls and picks one of
 * several SQL batches, based on whether time filtering is on, whether a staff code is in session,
 * and whether the logged-in staff has an RQ_RequestHierarchy entry. The first result set fills
 * Fpspread9 with four fixed columns plus one column per entry chosen in cblcolumnorderall, turning
 * stored codes into names through the lookup helpers; the second result set supplies attachment
 * links. ItemList_all and hat7 carry the chosen columns from the column-order step to the row
 * loop, so that step must finish before any row is written. The other member-type panels are then
 * hidden and div_all shown, and any exception is handed to showsearcherror.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing;
using System.Data.SqlClient;
using FarPoint.Web.Spread;


public partial class LetterInwardReport : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Rebuilds the grid on every call: the row count goes back to zero and the column count back
    /// to four before the chosen columns are appended, so repeated searches do not stack extra
    /// columns. It depends on page fields such as ItemList_all, hat7, count, staffcodesession and
    /// tt, and on the from and to date boxes holding day/month/year text.
    /// </summary>
    public void all_search()
    {
        try
        {
            int u, w, x, z;
            string v, y;
            loaddesc();
            ViewState["staff"] = 9;
            string appstaffcode = string.Empty;
            string approvestaffcode = string.Empty;
            // The session staff code is turned into its application id by joining
            // staff_appl_master and staffmaster on appl_no; this id is the key compared with
            // ReqAppStaffAppNo in the hierarchy lookups below.
            appstaffcode = d2.GetFunction("select appl_id  from staff_appl_master a, staffmaster s where a.appl_no=s.appl_no and staff_code='" + staffcodesession + "'");
            // Reads ReqStaffAppNo from the request type 12 hierarchy row whose ReqAppStaffAppNo is
            // the id found above. A result that is neither empty nor "0" sends a staff-session
            // search down the hierarchy branch; anything else leaves only the forwarded-letters
            // query.
            approvestaffcode = d2.GetFunction("select ReqStaffAppNo  from RQ_RequestHierarchy where RequestType=12 and ReqAppStaffAppNo in('" + appstaffcode + "')");
            // Every search tab cell is painted white and td_all grey, so only the All tab stands
            // out after this search.
            td_stud.BgColor = "white";
            td_staff.BgColor = "white";
            td_par.BgColor = "white";
            td_comp.BgColor = "white";
            td_indi.BgColor = "white";
            td_mag.BgColor = "white";
            td_othr.BgColor = "white";
            td_search.BgColor = "white";
            td_all.BgColor = "#c4c4c4";

            // viewdetails is the value later compared with TapalInward.ReqAppStatus: "0" for the
            // request option, "1" for the approve option. The approve test runs second, so it wins
            // if both were checked; if neither is checked the string stays empty.
            string viewdetails = string.Empty;
            if (rdo_req.Checked == true)
            {
                viewdetails = "0";
            }
            if (rdo_approve.Checked == true)
            {
                viewdetails = "1";
            }
            // statuspub collects the selected status values joined by ',' so the whole string fits
            // inside in('...'). Selecting values 0 and 1 gives 0','1, which the query wraps as
            // in('0','1'). Each value passes through SqlText before it is joined.
            string statuspub = "";
            if (cbl_status.Items.Count > 0)
            {
                foreach (ListItem statusItem in cbl_status.Items)
                {
                    if (statusItem.Selected)
                    {
                        if (statuspub != "")
                        {
                            statuspub += "','";
                        }
                        statuspub += SqlText(Convert.ToString(statusItem.Value));
                    }
                }
            }

            // The sheet is reset to no rows, one header row and the four fixed columns. Column
            // headers share a style with a coloured background and centred black text.
            lbl_norec.Visible = false;
            Fpspread9.Sheets[0].Visible = true;
            Fpspread9.Sheets[0].RowHeader.Visible = false;
            Fpspread9.CommandBar.Visible = false;
            Fpspread9.Sheets[0].AutoPostBack = false;
            Fpspread9.Sheets[0].RowCount = 0;
            Fpspread9.Sheets[0].ColumnHeader.RowCount = 1;
            Fpspread9.Sheets[0].ColumnCount = 4;
            FarPoint.Web.Spread.StyleInfo darkstyle = new FarPoint.Web.Spread.StyleInfo();
            darkstyle.BackColor = System.Drawing.ColorTranslator.FromHtml("#0CA6CA");
            darkstyle.ForeColor = Color.Black;
            darkstyle.HorizontalAlign = HorizontalAlign.Center;
            Fpspread9.ActiveSheetView.ColumnHeader.DefaultStyle = darkstyle;
            // Start and end times are each built from three dropdown texts joined with colons;
            // hour 10, minute 30 and a format text X give 10:30:X. Only the time-based queries use
            // them.
            string hour = ddl_hour.SelectedItem.Text;
            string min = ddl_minits.SelectedItem.Text;
            string format = ddl_timeformate.SelectedItem.Text;
            string hour1 = ddl_endhour.SelectedItem.Text;
            string min1 = ddl_endminit.SelectedItem.Text;
            string format1 = ddl_endformate.SelectedItem.Text;
            string time = SqlText(hour + ":" + min + ":" + format);
            string time2 = SqlText(hour1 + ":" + min1 + ":" + format1);

            // type1 is the priority filter value; "0" means no priority condition is added to the
            // query.
            string type1 = SqlText(ddl_stf_docpri.SelectedItem.Value);
            // Both date boxes must hold day/month/year text. The parts are reordered to
            // month/day/year before Convert.ToDateTime, so the parse relies on the current culture
            // reading that order. Text with fewer than three slash-separated parts throws and ends
            // in the catch block.
            string[] fromdate = txt_fromdate.Text.Split('/');
            string[] todate = txt_todate.Text.Split('/');

            DateTime dtfromdate = new DateTime();
            DateTime dttot = new DateTime();
            dtfromdate = Convert.ToDateTime(fromdate[1] + '/' + fromdate[0] + '/' + fromdate[2]);
            dttot = Convert.ToDateTime(todate[1] + '/' + todate[0] + '/' + todate[2]);

            // tt becomes 0 for the inward option and 1 otherwise, and every query compares it with
            // the type column.
            if (rdo_in.Checked == true)
            {
                tt = 0;
            }
            else
            {
                tt = 1;
            }
            // details stays empty on one path only: no time filter, a staff code in session, no
            // usable hierarchy id, and viewdetails not "1". That empty string is caught below and
            // reported as an incomplete selection.
            string details = "";

            // Without time filtering, the query shape depends on whether a staff code is in
            // session and, if so, on the hierarchy lookup above.
            if (cbtimebased.Checked == false)
            {
                if (Session["Staff_Code"] != null && Session["Staff_Code"] != "")
                {
                    if (approvestaffcode != "" && approvestaffcode != "0")
                    {
                        // Hierarchy query. It selects letters whose ToDeptCode equals the
                        // ReqStaffAppNo of a request type 12 hierarchy row held by the current
                        // staff's application id, within the type and date range, with
                        // ReqAppStatus equal to viewdetails. The left join keeps letters that have
                        // no forward detail row.
                        details = "select distinct ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,fd.ActionStatus,ForwardPerson,agreestatus,t.BankCode,staff_code,TapalCode,ReqAppStatus,BranchName,DDNo,PaymentType,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,Priority,Paymentamount,ActionDesc,ViewStatus,App_No,MoveTo,case when MemType=1 then 'Student' when MemType=2 then 'Staff' when MemType=3 then 'Parent' when MemType=4 then 'Company' when MemType=5 then 'Individual' when MemType=6 then 'Magazine' when MemType=7 then 'Others'  end as MemType,ToDeptCode,TapalMovementsID,ToCCDeptCode,CONVERT(VARCHAR(11),TapalInwardTime,108) as TapalInwardTime,fromname,App_No,MagazineName,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,RefNo,TapalSubject,type,Priority,TapalType,isnull(t.ReqApproveStage,0)ReqApproveStage ,isnull(t.ReqAppStatus,0)ReqAppStatus , isnull(t.ReqApprovedStaffAppNo,0)ReqApprovedStaffAppNo,datetime from RQ_RequestHierarchy rh, TapalInward t left join letterForwardDetails fd on fd.tapalmovementid=t.tapalmovementsid where type='" + tt + "'" + "and TapalInwardDate between '" + dtfromdate.ToString("MM/dd/yyyy") + "' and '" + dttot.ToString("MM/dd/yyyy") + "' and rh.ReqAppStaffAppNo='" + appstaffcode + "' and rh.ReqStaffAppNo=t.ToDeptCode and rh.RequestType='12' and isnull(t.ReqAppStatus,0)=" + viewdetails + "  ";
                        // In request mode a letter shows only when its approval stage is one below
                        // the hierarchy row's stage. A hierarchy row at stage 2 matches letters
                        // still at stage 1, and missing stages count as 0 on both sides through
                        // isnull.
                        if (rdo_req.Checked == true)
                        {
                            details += "  and isnull(t.ReqApproveStage,0)=isnull(rh.ReqApproveStage,0)-1";
                        }
                        // A priority condition is added only when a specific priority is selected.
                        if (type1 != "0")
                        {
                            details = details + " and Priority ='" + type1 + "'";
                        }
                        // An empty status selection falls back to ActionStatus 0 or 1. ISNULL
                        // turns a letter without a forward row into 0, so such letters still pass
                        // this filter.
                        if (statuspub != "")
                        {

                            details = details + " and ISNULL(fd.ActionStatus,0) in('" + statuspub + "') ";

                        }
                        else
                        {
                            details += " and ISNULL(fd.ActionStatus,0) in('0','1')";
                        }

                        // The extra select belongs to the same batch, so the command returns two
                        // result sets. The second one, read later as Tables[1], supplies the
                        // attachment rows.
                        details += " order by TapalInwardDate";
                        details += " select * from lettertbl";

                        // In approve mode the popup's editing and receive controls are hidden and
                        // its action button is labelled Approve. In request mode the
                        // receive-person controls are shown and the button reads Forward.
                        if (viewdetails == "1")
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
                            btn_pop1go.Text = "Approve";
                        }
                        if (viewdetails == "0")
                        {
                            txt_viewdetails4.Visible = true;
                            txt_receiveperson.Visible = true;
                            btn_question.Visible = true;
                            btn_received_question.Visible = true;
                            lbl_receiveperson.Visible = true;
                            lbl_persnname.Visible = true;
                            btn_pop1go.Text = "Forward";
                        }

                        // These controls are hidden after either mode, so in the hierarchy branch
                        // they end up hidden whatever viewdetails holds.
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
                        // Without a hierarchy id, only approve mode builds a query: letters with
                        // ReqAppStatus 1 whose forward detail names the session staff code as
                        // ForwardPerson. The comma join with letterForwardDetails drops letters
                        // that have no forward row.
                        if (viewdetails == "1")
                        {
                            details = "select distinct ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,fd.ActionStatus,ForwardPerson,agreestatus,t.BankCode,staff_code,TapalCode,BranchName,DDNo,PaymentType,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,Priority,Paymentamount,ActionDesc,ViewStatus,App_No,MoveTo,case when MemType=1 then 'Student' when MemType=2 then 'Staff' when MemType=3 then 'Parent' when MemType=4 then 'Company' when MemType=5 then 'Individual' when MemType=6 then 'Magazine' when MemType=7 then 'Others'  end as MemType,ToDeptCode,TapalMovementsID,ToCCDeptCode,CONVERT(VARCHAR(11),TapalInwardTime,108) as TapalInwardTime,fromname,App_No,MagazineName,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,RefNo,TapalSubject,type,Priority,TapalType,isnull(t.ReqApproveStage,0)ReqApproveStage ,isnull(t.ReqAppStatus,0)ReqAppStatus , isnull(t.ReqApprovedStaffAppNo,0)ReqApprovedStaffAppNo,datetime from  TapalInward t,letterForwardDetails fd where fd.tapalmovementid=t.tapalmovementsid and TapalInwardDate between '" + dtfromdate.ToString("MM/dd/yyyy") + "' and '" + dttot.ToString("MM/dd/yyyy") + "' and type='" + tt + "' and isnull(t.ReqAppStatus,0)=1 and fd.forwardperson in('" + staffcodesession + "') ";
                            if (statuspub != "")
                            {
                                // The same status rule as the hierarchy branch applies, defaulting
                                // to ActionStatus 0 or 1 when nothing is selected.
                                details = details + " and ISNULL(fd.ActionStatus,0) in('" + statuspub + "')";
                            }
                            else
                            {
                                details += " and ISNULL(fd.ActionStatus,0) in('0','1')";
                            }
                            details += " order by TapalInwardDate";
                            details += " select * from lettertbl";
                            // The receive-person controls are hidden for this forwarded-letters
                            // view.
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
                    // With no staff code in session, every letter of the chosen type and date
                    // range is listed, with no status or approval filter. Only the priority
                    // condition is optional.
                    details = "select ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,fd.ActionStatus,ForwardPerson,agreestatus,DDNo,BankCode,TapalCode,BranchName,PaymentType,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,Paymentamount,ActionDesc,ViewStatus,App_No,staff_code,MoveTo,case when MemType=1 then 'Student' when MemType=2 then 'Staff' when MemType=3 then 'Parent' when MemType=4 then 'Company' when MemType=5 then 'Individual' when MemType=6 then 'Magazine' when MemType=7 then 'Others'  end as MemType,ToDeptCode,TapalMovementsID,ToCCDeptCode,CONVERT(VARCHAR(11),TapalInwardTime,108) as TapalInwardTime,fromname,staff_code,App_No,individual_code,MagazineName,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,ccindividual_code,RefNo,TapalSubject,type,Priority,TapalType,datetime from TapalInward t left join letterForwardDetails fd on fd.tapalmovementid=t.tapalmovementsid where type='" + tt + "' and TapalInwardDate between '" + dtfromdate.ToString("MM/dd/yyyy") + "' and '" + dttot.ToString("MM/dd/yyyy") + "' ";
                    if (type1 != "0")
                    {
                        details = details + " and Priority ='" + type1 + "'";
                    }
                    // The order by clause is appended straight after the priority condition or
                    // after the trailing space of the base text, before the attachment select.
                    details += "order by TapalInwardDate";
                    details += " select * from lettertbl";
                }
            }

            // Time-based search replaces whatever the block above built and always leaves details
            // non-empty. It adds a TapalInwardTime range from the two time strings, a priority
            // condition when one is chosen, and, for a staff session, a match of the session staff
            // code against individual_code or ccindividual_code.
            if (cbtimebased.Checked == true)
            {
                if (type1 != "0")
                {
                    if (Session["Staff_Code"] != null && Session["Staff_Code"] != "")
                    {
                        // Staff session with a priority: all filters apply. The two staffcodematch
                        // fragments are joined with or inside brackets, which keeps SQL from
                        // grouping the or with the surrounding and conditions.
                        details = "select ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,Convert(varchar(11),TapalInwardTime,103) as Tapaltime,TapalInward.ActionStatus,fd.ForwardPerson,fd.agreestatus,BankCode,BranchName,DDNo,PaymentType,TapalCode,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,Paymentamount,ActionDesc,ViewStatus,App_No,staff_code,MoveTo,case when MemType=1 then 'Student' when MemType=2 then 'Staff' when MemType=3 then 'Parent' when MemType=4 then 'Company' when MemType=5 then 'Individual' when MemType=6 then 'Magazine' when MemType=7 then 'Others'  end as MemType,ToDeptCode,TapalMovementsID,ToCCDeptCode,CONVERT(VARCHAR(11),TapalInwardTime,108) as TapalInwardTime,fromname,staff_code,App_No,individual_code,MagazineName,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,ccindividual_code,RefNo,TapalSubject,type,Priority,TapalType from TapalInward left join letterForwardDetails fd on fd.tapalmovementid=TapalInward.tapalmovementsid where type='" + tt + "' and Priority='" + type1 + "' and TapalInwardDate between '" + dtfromdate.ToString("MM/dd/yyyy") + "' and '" + dttot.ToString("MM/dd/yyyy") + "' and TapalInwardTime between '" + time + "' and '" + time2 + "' and (" + staffcodematch("individual_code", Session["Staff_Code"].ToString()) + " or " + staffcodematch("ccindividual_code", Session["Staff_Code"].ToString()) + ") order by TapalInwardDate ";
                        details += " select * from lettertbl";
                    }
                    else
                    {
                        // No staff session, with a priority: the same query without the staff
                        // match.
                        details = "select ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,Convert(varchar(11),TapalInwardTime,103) as Tapaltime,TapalInward.ActionStatus,fd.ForwardPerson,fd.agreestatus,DDNo,BankCode,BranchName,PaymentType,TapalCode,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,Paymentamount,ActionDesc,ViewStatus,App_No,staff_code,MoveTo,case when MemType=1 then 'Student' when MemType=2 then 'Staff' when MemType=3 then 'Parent' when MemType=4 then 'Company' when MemType=5 then 'Individual' when MemType=6 then 'Magazine' when MemType=7 then 'Others'  end as MemType,ToDeptCode,TapalMovementsID,ToCCDeptCode,CONVERT(VARCHAR(11),TapalInwardTime,108) as TapalInwardTime,fromname,staff_code,App_No,individual_code,MagazineName,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,ccindividual_code,RefNo,TapalSubject,type,Priority,TapalType from TapalInward left join letterForwardDetails fd on fd.tapalmovementid=TapalInward.tapalmovementsid where type='" + tt + "' and Priority='" + type1 + "' and TapalInwardDate between '" + dtfromdate.ToString("MM/dd/yyyy") + "' and '" + dttot.ToString("MM/dd/yyyy") + "' and TapalInwardTime between '" + time + "' and '" + time2 + "'  order by TapalInwardDate ";
                        details += " select * from lettertbl";
                    }
                }
                else
                {
                    if (Session["Staff_Code"] != null && Session["Staff_Code"] != "")
                    {
                        // Staff session without a priority: type, date range, time range and the
                        // bracketed staff match restrict the rows.
                        details = "select ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,Convert(varchar(11),TapalInwardTime,103) as Tapaltime,TapalInward.ActionStatus,fd.ForwardPerson,fd.agreestatus,BankCode,BranchName,DDNo,PaymentType,TapalCode,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,Paymentamount,ActionDesc,ViewStatus,App_No,staff_code,MoveTo,case when MemType=1 then 'Student' when MemType=2 then 'Staff' when MemType=3 then 'Parent' when MemType=4 then 'Company' when MemType=5 then 'Individual' when MemType=6 then 'Magazine' when MemType=7 then 'Others'  end as MemType,ToDeptCode,TapalMovementsID,ToCCDeptCode,CONVERT(VARCHAR(11),TapalInwardTime,108) as TapalInwardTime,fromname,staff_code,App_No,individual_code,MagazineName,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,ccindividual_code,RefNo,TapalSubject,type,Priority,TapalType from TapalInward left join letterForwardDetails fd on fd.tapalmovementid=TapalInward.tapalmovementsid where type='" + tt + "' and TapalInwardDate between '" + dtfromdate.ToString("MM/dd/yyyy") + "' and '" + dttot.ToString("MM/dd/yyyy") + "' and TapalInwardTime between '" + time + "' and '" + time2 + "' and (" + staffcodematch("individual_code", Session["Staff_Code"].ToString()) + " or " + staffcodematch("ccindividual_code", Session["Staff_Code"].ToString()) + ") order by TapalInwardDate ";
                        details += " select * from lettertbl";
                    }
                    else
                    {
                        // No staff session and no priority: only type, date range and time range
                        // restrict the rows.
                        details = "select ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,Convert(varchar(11),TapalInwardTime,103) as Tapaltime,TapalInward.ActionStatus,fd.ForwardPerson,fd.agreestatus,DDNo,BankCode,BranchName,PaymentType,TapalCode,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,Paymentamount,ActionDesc,ViewStatus,App_No,staff_code,MoveTo,case when MemType=1 then 'Student' when MemType=2 then 'Staff' when MemType=3 then 'Parent' when MemType=4 then 'Company' when MemType=5 then 'Individual' when MemType=6 then 'Magazine' when MemType=7 then 'Others'  end as MemType,ToDeptCode,TapalMovementsID,ToCCDeptCode,CONVERT(VARCHAR(11),TapalInwardTime,108) as TapalInwardTime,fromname,staff_code,App_No,individual_code,MagazineName,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,ccindividual_code,RefNo,TapalSubject,type,Priority,TapalType from TapalInward left join letterForwardDetails fd on fd.tapalmovementid=TapalInward.tapalmovementsid where type='" + tt + "' and TapalInwardDate between '" + dtfromdate.ToString("MM/dd/yyyy") + "' and '" + dttot.ToString("MM/dd/yyyy") + "' and TapalInwardTime between '" + time + "' and '" + time2 + "'  order by TapalInwardDate ";
                        details += " select * from lettertbl";
                    }
                }
            }

            // Reached only on the empty path described above. The grid, the report div and the
            // legend labels are hidden, and the user is asked to complete the selection.
            if (details == "")
            {
                Fpspread9.Sheets[0].Visible = false;
                lbl_all_err.Visible = true;
                lbl_all_err.Text = "Kindly Select All List ";
                div_report.Visible = false;
                btn_del_stud.Visible = false;
                lbl_pending_color.Visible = false;
                lbl_pending.Visible = false;
                lbl_ComAcc_color.Visible = false;
                lbl_ComAcc.Visible = false;
                lbl_ComRej_color.Visible = false;
                lbl_Rej.Visible = false;
            }
            else if (details != "")
            {
                // Both results come from the same batch text: ds is read for letter rows in
                // Tables[0], and ds1 for attachment rows in Tables[1].
                ds = d2.select_method(details, hat, "Text");
                ds1 = d2.select_method(details, hat, "Text");
                // An empty first result set hides the grid, the legend labels, and the filter and
                // column-order panels, and shows No Records Found.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    Fpspread9.Sheets[0].Visible = false;
                    lbl_all_err.Visible = true;
                    lbl_all_err.Text = "No Records Found";
                    lbl_pending_color.Visible = false;
                    lbl_pending.Visible = false;
                    div_report.Visible = false;
                    lbl_ComAcc_color.Visible = false;
                    lbl_ComAcc.Visible = false;
                    lbl_ComRej_color.Visible = false;
                    lbl_Rej.Visible = false;
                    pheaderfilterall.Visible = false;
                    pcolumnorderall.Visible = false;
                    btn_del_stud.Visible = false;
                }
                else if (ds.Tables[0].Rows.Count > 0)
                {

                    // With rows present, the error label is hidden and the three legend label
                    // pairs are shown above the grid.
                    lbl_all_err.Visible = false;
                    lbl_pending_color.Visible = true;
                    lbl_pending.Visible = true;
                    lbl_ComAcc_color.Visible = true;
                    lbl_ComAcc.Visible = true;
                    lbl_ComRej_color.Visible = true;
                    lbl_Rej.Visible = true;


                    // Each checked column-order item is recorded in hat7 as text to value; the
                    // value is the result-set column name later read as bindcol. Its text is added
                    // to ItemList_all unless already present. This loop only adds entries, so
                    // columns appear in the order they were first added.
                    for (u = 0; u < cblcolumnorderall.Items.Count; u++)
                    {
                        if (cblcolumnorderall.Items[u].Selected == true)
                        {
                            hat7.Add(cblcolumnorderall.Items[u].Text, cblcolumnorderall.Items[u].Value);
                            v = cblcolumnorderall.Items[u].Text;
                            if (!ItemList_all.Contains(v))
                            {
                                ItemList_all.Add(cblcolumnorderall.Items[u].Text);
                            }
                            // tborderall is rebuilt after each addition as a numbered list; items
                            // A then B give A(1)  B(2) followed by spaces.
                            tborderall.Text = "";
                            for (w = 0; w < ItemList_all.Count; w++)
                            {
                                tborderall.Text = tborderall.Text + ItemList_all[w].ToString();
                                tborderall.Text = tborderall.Text + "(" + (w + 1).ToString() + ")  ";
                            }

                        }
                        // The first item is disabled on every pass of the loop, so it cannot be
                        // toggled from the page.
                        cblcolumnorderall.Items[0].Enabled = false;
                    }
                    // If no column has been chosen, the first three items are checked and used as
                    // defaults. cblcolumnorderall must then hold at least three items, or the
                    // index throws into the catch block.
                    if (ItemList_all.Count == 0)
                    {
                        for (x = 0; x < 3; x++)
                        {
                            cblcolumnorderall.Items[x].Selected = true;
                            hat7.Add(cblcolumnorderall.Items[x].Text, cblcolumnorderall.Items[x].Value);
                            y = cblcolumnorderall.Items[x].Text;
                            if (!ItemList_all.Contains(y))
                            {
                                ItemList_all.Add(cblcolumnorderall.Items[x].Text);
                            }
                            tborderall.Text = "";
                            for (z = 0; z < ItemList_all.Count; z++)
                            {
                                tborderall.Text = tborderall.Text + ItemList_all[z].ToString();
                                tborderall.Text = tborderall.Text + "(" + (z + 1).ToString() + ")  ";
                            }
                        }
                    }
                    // Fixed header cells: column 0 holds the serial number, 1 the attachment link,
                    // 2 the View button and 3 the sender name.
                    Fpspread9.Sheets[0].ColumnHeader.Cells[0, 0].Text = "S.No";
                    Fpspread9.Sheets[0].ColumnHeader.Cells[0, 0].Font.Bold = true;
                    Fpspread9.Sheets[0].ColumnHeader.Cells[0, 0].Font.Name = "Book Antiqua";
                    Fpspread9.Sheets[0].ColumnHeader.Cells[0, 0].Font.Size = FontUnit.Medium;
                    Fpspread9.Sheets[0].ColumnHeader.Cells[0, 0].HorizontalAlign = HorizontalAlign.Center;
                    Fpspread9.Sheets[0].ColumnHeader.Cells[0, 1].Text = "Attachment";
                    Fpspread9.Sheets[0].ColumnHeader.Cells[0, 1].Font.Bold = true;
                    Fpspread9.Sheets[0].ColumnHeader.Cells[0, 1].Font.Name = "Book Antiqua";
                    Fpspread9.Sheets[0].ColumnHeader.Cells[0, 1].Font.Size = FontUnit.Medium;
                    Fpspread9.Sheets[0].ColumnHeader.Cells[0, 1].HorizontalAlign = HorizontalAlign.Center;
                    Fpspread9.Sheets[0].ColumnHeader.Cells[0, 2].Text = "View Details";
                    Fpspread9.Sheets[0].ColumnHeader.Cells[0, 2].HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
                    Fpspread9.Sheets[0].ColumnHeader.Cells[0, 2].Font.Bold = true;
                    Fpspread9.Sheets[0].ColumnHeader.Cells[0, 2].Font.Name = "Book Antiqua";
                    Fpspread9.Sheets[0].ColumnHeader.Cells[0, 2].Font.Size = FontUnit.Medium;
                    Fpspread9.Sheets[0].ColumnHeader.Cells[0, 3].HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
                    Fpspread9.Sheets[0].ColumnHeader.Cells[0, 3].Text = "Name";
                    Fpspread9.Sheets[0].ColumnHeader.Cells[0, 3].Font.Bold = true;
                    Fpspread9.Sheets[0].ColumnHeader.Cells[0, 3].Font.Name = "Book Antiqua";
                    Fpspread9.Sheets[0].ColumnHeader.Cells[0, 3].Font.Size = FontUnit.Medium;

                    StyleInfo ss = new StyleInfo();
                    ss.Font.Size = 16;
                    ss.Font.Name = "Book Antiqua";
                    ss.Font.Bold = true;
                    ss.HorizontalAlign = HorizontalAlign.Center;
                    ss.ForeColor = System.Drawing.Color.Black;
                    ss.BackColor = System.Drawing.Color.AliceBlue;
                    Fpspread9.Sheets[0].PageSize = Fpspread9.Sheets[0].RowCount;

                    // One header column is appended per chosen item, in ItemList_all order. With
                    // three items the sheet grows from columns 0 to 3 up to columns 0 to 6, and
                    // the row loop writes item p into column 4 + p.
                    for (int l = 0; l < ItemList_all.Count; l++)
                    {

                        Fpspread9.Sheets[0].ColumnCount++;
                        Fpspread9.Sheets[0].ColumnHeader.Cells[Fpspread9.Sheets[0].ColumnHeader.RowCount - 1, Fpspread9.Sheets[0].ColumnCount - 1].Text = ItemList_all[l].ToString();
                        Fpspread9.Sheets[0].ColumnHeader.Cells[Fpspread9.Sheets[0].ColumnHeader.RowCount - 1, Fpspread9.Sheets[0].ColumnCount - 1].Font.Name = "Book Antiqua";
                        Fpspread9.Sheets[0].ColumnHeader.Cells[Fpspread9.Sheets[0].ColumnHeader.RowCount - 1, Fpspread9.Sheets[0].ColumnCount - 1].Font.Bold = true;
                        Fpspread9.Sheets[0].ColumnHeader.Cells[Fpspread9.Sheets[0].ColumnHeader.RowCount - 1, Fpspread9.Sheets[0].ColumnCount - 1].Font.Size = FontUnit.Medium;
                    }
                    Fpspread9.Sheets[0].RowCount = 0;

                    DataView dv = new DataView();
                    string stafname = "";
                    // One grid row is written for each letter row in Tables[0].
                    for (int row_cnt = 0; row_cnt < ds.Tables[0].Rows.Count; row_cnt++)
                    {
                        Fpspread9.Sheets[0].RowCount++;
                        // count is not reset in this method, so the serial number continues from
                        // whatever value the field already holds.
                        count++;
                        Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 0].Text = count.ToString();
                        // The row's TapalMovementsID is stored in the Tag of column 0 rather than
                        // shown as text.
                        Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 0].Tag = Convert.ToString(ds.Tables[0].Rows[row_cnt]["TapalMovementsID"]);
                        Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
                        Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 0].Font.Name = "Book Antiqua";
                        Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 0].Font.Size = FontUnit.Medium;
                        // Row colour for the fixed cells: a viewed letter is painted #F0A3CC
                        // first. An agree status of 1 or 2 then overwrites that colour, so agree
                        // status takes precedence over viewed status.
                        string viewstatus = Convert.ToString(ds.Tables[0].Rows[row_cnt]["ViewStatus"]);
                        string agreestatus = Convert.ToString(ds.Tables[0].Rows[row_cnt]["agreestatus"]);
                        if (viewstatus == "True")
                        {
                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 0].BackColor = System.Drawing.ColorTranslator.FromHtml("#F0A3CC");
                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 1].BackColor = System.Drawing.ColorTranslator.FromHtml("#F0A3CC");
                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 2].BackColor = System.Drawing.ColorTranslator.FromHtml("#F0A3CC");
                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 3].BackColor = System.Drawing.ColorTranslator.FromHtml("#F0A3CC");
                        }
                        if (agreestatus == "1")
                        {
                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 0].BackColor = System.Drawing.ColorTranslator.FromHtml("#7FFFD4");
                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 1].BackColor = System.Drawing.ColorTranslator.FromHtml("#7FFFD4");
                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 2].BackColor = System.Drawing.ColorTranslator.FromHtml("#7FFFD4");
                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 3].BackColor = System.Drawing.ColorTranslator.FromHtml("#7FFFD4");
                        }
                        if (agreestatus == "2")
                        {
                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 0].BackColor = System.Drawing.ColorTranslator.FromHtml("#CD5C5C");
                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 1].BackColor = System.Drawing.ColorTranslator.FromHtml("#CD5C5C");
                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 2].BackColor = System.Drawing.ColorTranslator.FromHtml("#CD5C5C");
                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 3].BackColor = System.Drawing.ColorTranslator.FromHtml("#CD5C5C");
                        }

                        // Column 2 gets a View button in every row.
                        FarPoint.Web.Spread.ButtonCellType bt = new FarPoint.Web.Spread.ButtonCellType();
                        bt.Text = "View";
                        Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 2].CellType = bt;
                        Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 2].HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
                        Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 2].Font.Name = "Book Antiqua";
                        Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 2].Font.Size = FontUnit.Medium;

                        // The placeholder text is replaced by the sender name a few steps below.
                        Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 3].Text = "Sample";
                        Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 3].HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
                        Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 3].Font.Name = "Book Antiqua";
                        Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 3].Font.Size = FontUnit.Medium;
                        // Sender name fallback order: FromName if present, else the staff name for
                        // staff_code, else Stud_Name from Registration for App_No, else
                        // MagazineName. The last test is always true when it is reached, so
                        // stafname is set for every row.
                        string fromd = Convert.ToString(ds.Tables[0].Rows[row_cnt]["FromName"]);
                        string stud_rolno = Convert.ToString(ds.Tables[0].Rows[row_cnt]["App_No"]);
                        string staff_icode = Convert.ToString(ds.Tables[0].Rows[row_cnt]["staff_code"]);
                        string magazine = Convert.ToString(ds.Tables[0].Rows[row_cnt]["MagazineName"]);
                        if (fromd != "")
                        {
                            stafname = fromd;
                        }
                        else if (staff_icode != "")
                        {
                            stafname = getstaffname(staff_icode);
                        }
                        else if (stud_rolno != "")
                        {
                            string roll = d2.GetFunction("select Stud_Name from Registration where app_no='" + stud_rolno + "'");
                            stafname = roll;
                        }
                        else if (fromd == "" && stud_rolno == "" && staff_icode == "")
                        {
                            stafname = magazine;
                        }
                        Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 3].Text = stafname;
                        Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 3].HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Left;
                        Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 3].Font.Name = "Book Antiqua";
                        Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 3].Font.Size = FontUnit.Medium;
                        Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 3].Column.Width = 200;
                        // TapalInwardDate arrives as day/month/year text from CONVERT style 103,
                        // so it is split and reordered to month/day/year like the filter dates.
                        string inswarddate = Convert.ToString(ds.Tables[0].Rows[row_cnt]["TapalInwardDate"]);
                        string tapalcode = Convert.ToString(ds.Tables[0].Rows[row_cnt]["TapalMovementsID"]);
                        string[] la = inswarddate.Split('/');
                        DateTime ddate = Convert.ToDateTime(la[1] + '/' + la[0] + '/' + la[2]);
                        // Attachment lookup. The second result set is filtered by sender name,
                        // letter id and inward date; single quotes in the name are doubled so the
                        // RowFilter expression stays valid. daview and dv are the same DefaultView
                        // object, so the filter set through daview is what dv reads.
                        if (ds1.Tables[1].Rows.Count > 0)
                        {
                            DataView daview = ds1.Tables[1].DefaultView;
                            daview.RowFilter = "MemCode='" + stafname.Replace("'", "''") + "' and TapalInwardFk='" + tapalcode + "' and date='" + ddate.ToString("MM/dd/yyyy") + "'";
                            dv = ds1.Tables[1].DefaultView;
                            // On a match, the first matching row's filename becomes a link button
                            // with command name OneCommand, and its fileid goes into the cell Tag.
                            // With no match the attachment cell is locked instead.
                            if (dv.Count > 0)
                            {
                                string filenamecode = Convert.ToString(dv[0]["filename"]);
                                Fpspread9.ActiveSheetView.Cells[Fpspread9.Sheets[0].RowCount - 1, 1].CellType = new FarPoint.Web.Spread.ButtonCellType("OneCommand", FarPoint.Web.Spread.ButtonType.LinkButton, filenamecode);
                                Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 1].Text = filenamecode;
                                Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 1].Tag = Convert.ToString(dv[0]["fileid"]);

                            }
                            else
                            {
                                Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, 1].Locked = true;
                            }
                        }
                        // hatp tracks the grid column of the current chosen item. It starts at 3
                        // and is incremented before use, so the first chosen item lands in column
                        // 4, right after the fixed columns.
                        int hatp = 3;

                        // These display values are reset for each row, so a code matching none of
                        // the mapped values shows as empty text rather than the previous row's
                        // text.
                        string forwardperson = "";
                        string type = "";
                        string moveto = "";
                        string deptname = "";
                        string ccdeptname = "";
                        string staffname = "";
                        string ccstaffname = "";
                        string actionstatus = "";
                        string studentname = "";
                        string studrol = "";
                        string priority = "";
                        string tapaltype = "";
                        string actiondesc = "";
                        string responsestaff = "";
                        string staffcode = "";
                        string bankname = "";
                        string paymenttype = "";
                        // Chosen columns are written only when ItemList_all and hat7 are both
                        // non-empty. hat7 is indexed by item text, so every entry in ItemList_all
                        // needs a matching hat7 key.
                        if (ItemList_all.Count > 0)
                        {

                            if (ItemList_all.Count > 0)
                            {
                                if (hat7.Count > 0)
                                {
                                    for (int p = 0; p < ItemList_all.Count; p++)
                                    {
                                        string items = ItemList_all[p].ToString();
                                        // bindcol is the column name stored as the item's value,
                                        // and valuee is that column's raw text in the current row.
                                        // A value naming no column of Tables[0] makes the DataRow
                                        // indexer throw.
                                        string bindcol = hat7[items].ToString();
                                        hatp++;
                                        string valuee = ds.Tables[0].Rows[row_cnt][bindcol].ToString();
                                        // The code-to-text conversions follow. Each block acts
                                        // only when bindcol names its column, and the text it
                                        // builds is written by the matching branch further down.
                                        if (bindcol == "ActionDesc")
                                        {
                                            if (valuee == "" || valuee == "0")
                                            {
                                                actiondesc = "";
                                            }
                                            else
                                            {
                                                actiondesc = getactiondesc(valuee);
                                            }
                                        }
                                        // A bank code is passed to gettextbank; an empty code
                                        // shows as empty text.
                                        if (bindcol == "BankCode")
                                        {
                                            if (valuee != "")
                                            {
                                                bankname = gettextbank(valuee);
                                            }
                                            else
                                            {

                                                bankname = "";
                                            }
                                        }
                                        // ActionStatus 0 or empty reads as Pending and 1 as
                                        // Completed; any other value leaves the reset empty text.
                                        if (bindcol == "ActionStatus")
                                        {
                                            if (valuee == "0" || valuee == "")
                                            {
                                                actionstatus = "Pending";
                                            }
                                            if (valuee == "1")
                                            {
                                                actionstatus = "Completed";
                                            }
                                        }
                                        // ForwardPerson, ResponseStaff and staff_code all hold
                                        // staff codes. 0 or empty means none; any other value is
                                        // passed to getstaffname.
                                        if (bindcol == "ForwardPerson")
                                        {
                                            if (valuee == "0" || valuee == "")
                                            {
                                                forwardperson = "";
                                            }
                                            else
                                            {
                                                forwardperson = getstaffname(valuee);
                                            }
                                        }
                                        if (bindcol == "ResponseStaff")
                                        {
                                            if (valuee == "0" || valuee == "")
                                            {
                                                responsestaff = "";

                                            }
                                            else
                                            {
                                                responsestaff = getstaffname(valuee);
                                            }
                                        }
                                        if (bindcol == "staff_code")
                                        {
                                            if (valuee.Trim() == "" || valuee.Trim() == "0")
                                            {
                                                staffcode = "";
                                            }
                                            else
                                            {
                                                staffcode = getstaffname(valuee);
                                            }
                                        }
                                        // PaymentType 0 shows as Cheque and 1 as DD; anything else
                                        // shows as empty.
                                        if (bindcol == "PaymentType")
                                        {
                                            if (valuee.Trim() == "0")
                                            {
                                                paymenttype = "Cheque";
                                            }
                                            else if (valuee.Trim() == "1")
                                            {
                                                paymenttype = "DD";
                                            }

                                            else
                                            {
                                                paymenttype = "";
                                            }

                                        }
                                        // App_No needs two lookups: roll_no from Registration by
                                        // app_no, then Stud_Name by that roll number. A roll
                                        // number of "0" is treated as no student and leaves the
                                        // name empty.
                                        if (bindcol == "App_No")
                                        {
                                            if (valuee.Trim() == "" || valuee.Trim() == "0")
                                            {
                                                studentname = "";
                                            }
                                            else
                                            {
                                                studrol = d2.GetFunction("select roll_no  from Registration where app_no ='" + valuee + "'");
                                                if (studrol == "0")
                                                {
                                                    studentname = "";
                                                }
                                                else
                                                {
                                                    string studname1 = d2.GetFunction("select Stud_Name from Registration where Roll_No='" + studrol + "'");
                                                    studentname = studname1;
                                                }
                                            }
                                        }

                                        // MoveTo 1, 2 and 3 map to Department, Individual, and
                                        // Department and Individual; other values stay empty.
                                        if (bindcol == "MoveTo")
                                        {
                                            if (valuee == "1")
                                            {
                                                moveto = "Department";
                                            }
                                            if (valuee == "2")
                                            {
                                                moveto = "Individual";
                                            }
                                            if (valuee == "3")
                                            {
                                                moveto = "Department and Individual";
                                            }
                                        }

                                        // Department code fields may hold several comma-separated
                                        // codes. A single code goes straight to getdepartment;
                                        // several are passed with getdepartment to getnames, so
                                        // "5,7" splits into two parts handed to getnames.
                                        if (bindcol == "ToDeptCode")
                                        {
                                            if (valuee.Trim() == "0" || valuee.Trim() == "")
                                            {
                                                deptname = "";
                                            }
                                            else
                                            {
                                                string[] code = valuee.Split(',');
                                                if (code.Length == 1)
                                                {
                                                    deptname = getdepartment(valuee);
                                                }
                                                else
                                                {
                                                    deptname = getnames(code, getdepartment);
                                                }
                                            }
                                        }

                                        // The CC department field follows the same single-or-list
                                        // rule as ToDeptCode.
                                        if (bindcol == "ToCCDeptCode")
                                        {
                                            if (valuee.Trim() == "0" || valuee.Trim() == "")
                                            {
                                                ccdeptname = "";
                                            }
                                            else
                                            {
                                                string[] code = valuee.Split(',');
                                                if (code.Length == 1)
                                                {
                                                    ccdeptname = getdepartment(valuee);
                                                }
                                                else
                                                {
                                                    ccdeptname = getnames(code, getdepartment);
                                                }
                                            }
                                        }

                                        // individual_code and ccindividual_code follow the same
                                        // split rule, using getstaffname as the lookup.
                                        if (bindcol == "individual_code")
                                        {
                                            if (valuee.Trim() == "0" || valuee.Trim() == "")
                                            {
                                                staffname = "";
                                            }
                                            else
                                            {
                                                string[] code = valuee.Split(',');
                                                if (code.Length == 1)
                                                {
                                                    staffname = getstaffname(valuee);
                                                }
                                                else
                                                {
                                                    staffname = getnames(code, getstaffname);
                                                }
                                            }
                                        }

                                        if (bindcol == "ccindividual_code")
                                        {
                                            if (valuee.Trim() == "0" || valuee.Trim() == "")
                                            {
                                                ccstaffname = "";
                                            }
                                            else
                                            {
                                                string[] code = valuee.Split(',');
                                                if (code.Length == 1)
                                                {
                                                    ccstaffname = getstaffname(valuee);
                                                }
                                                else
                                                {
                                                    ccstaffname = getnames(code, getstaffname);
                                                }
                                            }
                                        }

                                        // Priority and TapalType codes of "0" show as empty; other
                                        // values go through getpriority or gettapaltype.
                                        if (bindcol == "Priority")
                                        {

                                            if (valuee.Trim() == "0")
                                            {
                                                priority = "";
                                            }
                                            else
                                            {
                                                priority = getpriority(valuee);
                                            }
                                        }
                                        if (bindcol == "TapalType")
                                        {
                                            if (valuee.Trim() == "0")
                                            {
                                                tapaltype = "";
                                            }
                                            else
                                            {
                                                tapaltype = gettapaltype(valuee);
                                            }
                                        }
                                        // The type column arrives as the text False or True; False
                                        // shows as IN.
                                        if (bindcol == "type")
                                        {
                                            if (valuee == "False")
                                            {
                                                type = "IN";
                                            }
                                        }
                                        if (valuee == "True")
                                        {
                                            type = "OUT";
                                        }

                                        FarPoint.Web.Spread.TextCellType tt_type = new FarPoint.Web.Spread.TextCellType();
                                        Fpspread9.Sheets[0].Columns[2].CellType = tt_type;
                                        // Each mapped column writes its converted text and sets a
                                        // width. Column.Width applies to the whole column, and
                                        // every row sets the same value for a given column, so
                                        // widths stay stable across rows.
                                        if (bindcol == "MoveTo")
                                        {
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Text = moveto;
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Column.Width = 200;
                                        }
                                        else if (bindcol == "PaymentType")
                                        {
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Text = paymenttype;
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Column.Width = 100;
                                        }
                                        else if (bindcol == "ActionDesc")
                                        {
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Text = actiondesc;
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Column.Width = 100;
                                        }
                                        else if (bindcol == "ActionStatus")
                                        {
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Text = actionstatus;
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Column.Width = 100;
                                        }
                                        else if (bindcol == "ResponseStaff")
                                        {
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Text = responsestaff;
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Column.Width = 200;
                                        }
                                        else if (bindcol == "BankCode")
                                        {
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Text = bankname;
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Column.Width = 200;
                                        }
                                        else if (bindcol == "staff_code")
                                        {
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Text = staffcode;
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Column.Width = 150;
                                        }
                                        else if (bindcol == "App_No")
                                        {
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Text = studentname;
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Column.Width = 150;
                                        }
                                        else if (bindcol == "ToDeptCode")
                                        {
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Text = deptname;
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Column.Width = 350;
                                        }
                                        else if (bindcol == "ToCCDeptCode")
                                        {
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Text = ccdeptname;
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Column.Width = 350;
                                        }
                                        else if (bindcol == "individual_code")
                                        {
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Text = staffname;
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Column.Width = 350;
                                        }
                                        else if (bindcol == "ccindividual_code")
                                        {
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Text = ccstaffname;
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Column.Width = 350;
                                        }
                                        else if (bindcol == "Priority")
                                        {
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Text = priority;
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Column.Width = 150;
                                        }
                                        else if (bindcol == "TapalType")
                                        {
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Text = tapaltype;
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Column.Width = 150;
                                        }
                                        else if (bindcol == "type")
                                        {
                                            // The IN or OUT type is centred in a narrow column 50
                                            // wide.
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Text = type;
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Column.Width = 50;
                                        }
                                        else if (bindcol == "ForwardPerson")
                                        {
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Text = forwardperson;
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Column.Width = 200;
                                        }
                                        else if (bindcol == "TapalCode")
                                        {
                                            // TapalCode and DateTime are written as raw text
                                            // without conversion.
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Text = ds.Tables[0].Rows[row_cnt][bindcol].ToString();
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Column.Width = 200;
                                        }
                                        else if (bindcol == "DateTime")
                                        {
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Text = ds.Tables[0].Rows[row_cnt][bindcol].ToString();
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Column.Width = 200;
                                        }
                                        else
                                        {
                                            // Any other chosen column shows its raw value: RefNo
                                            // is centred and everything else left-aligned. Inward
                                            // date and time get narrower widths (85 and 80) than
                                            // the default 200.
                                            if (bindcol == "RefNo")
                                            {
                                                Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].HorizontalAlign = HorizontalAlign.Center;
                                            }
                                            else
                                            {
                                                Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].HorizontalAlign = HorizontalAlign.Left;
                                            }
                                            if (bindcol == "TapalInwardDate")
                                            {
                                                Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Column.Width = 85;
                                            }
                                            else if (bindcol == "TapalInwardTime")
                                            {
                                                Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Column.Width = 80;
                                            }
                                            else
                                            {
                                                Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Column.Width = 200;
                                            }

                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Text = ds.Tables[0].Rows[row_cnt][bindcol].ToString();
                                        }
                                        // Every chosen column is locked, so its text cannot be
                                        // edited in the grid.
                                        Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Font.Name = "Book Antiqua";
                                        Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Font.Size = FontUnit.Medium;
                                        Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].Column.Locked = true;

                                        // The chosen cells repeat the fixed cells' colour rule,
                                        // with the same precedence of agree status over viewed
                                        // status.
                                        string viewstatus1 = Convert.ToString(ds.Tables[0].Rows[row_cnt]["ViewStatus"]);
                                        string agreestatus1 = Convert.ToString(ds.Tables[0].Rows[row_cnt]["agreestatus"]);
                                        if (viewstatus1 == "True")
                                        {
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].BackColor = System.Drawing.ColorTranslator.FromHtml("#F0A3CC");
                                        }
                                        if (agreestatus1 == "1")
                                        {
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].BackColor = System.Drawing.ColorTranslator.FromHtml("#7FFFD4");
                                        }
                                        if (agreestatus1 == "2")
                                        {
                                            Fpspread9.Sheets[0].Cells[Fpspread9.Sheets[0].RowCount - 1, hatp].BackColor = System.Drawing.ColorTranslator.FromHtml("#CD5C5C");
                                        }


                                    }

                                }
                            }


                        }

                    }


                    // PageSize equals the row count, so every letter appears on a single page.
                    Fpspread9.Sheets[0].PageSize = Fpspread9.Sheets[0].RowCount;
                    Fpspread9.Width = 900;
                    Fpspread9.Height = 300;
                    // The filter and column-order panels are shown alongside the grid and report
                    // div, while the delete button stays hidden in this view.
                    pheaderfilterall.Visible = true;
                    pcolumnorderall.Visible = true;
                    Fpspread9.Visible = true;
                    btn_del_stud.Visible = false;
                    div_report.Visible = true;

                }
            }
            // Of the member-type panels, only div_all stays visible, whichever branch ran above,
            // including the empty and no-records paths.
            div_others.Visible = false;
            div_student.Visible = false;
            div_staff.Visible = false;
            div_individual.Visible = false;
            div_company.Visible = false;
            div_mag.Visible = false;
            div_parent.Visible = false;
            div_all.Visible = true;
        }
        catch (Exception ex)
        {
            // Any exception in this method, such as a malformed date, a missing column or a failed
            // query, goes to showsearcherror together with this view's panel, grid and error
            // label.
            showsearcherror(ex, div_all, Fpspread9, lbl_all_err);
        }
    }
}
