/*
 * Runs the search for the "others" letter category and fills the Fpspread7 grid with the matching
 * inward letters. othr_search reads the filters from the page: date range, time window, priority,
 * action status, direction and approval radios. From these it picks one of several SQL texts,
 * depending on whether the search is time based, whether the session holds a staff code and
 * whether that staff member appears as approver in a request hierarchy. Each text is sent together
 * with a second statement that reads attachment rows. The first result table becomes grid rows and
 * the second supplies attachment buttons. Columns after the four fixed ones follow the order the
 * user ticked in cblcolumnorder5, kept in the shared ItemList_othr and hat6, which this method
 * adds to but never clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.OleDb;
using System.Data;
using System.Data.SqlClient;
using DravanoDataAccess;
using FarPoint.Web.Spread;
using System.Drawing;

public partial class LetterInwardReport : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Searches for letters whose MemType is 7 and renders them; nothing is returned and every
    /// result ends up in page controls. It reads and changes state shared with the rest of the page
    /// class: staffcodesession, ItemList_othr, hat6, count, hat and the two result holders. Calling
    /// it again in the same request calls Add on hat6 again for the same ticked texts and keeps
    /// raising count. Any exception, from malformed date text to a missing list item, ends in the
    /// catch at the bottom.
    /// </summary>
    public void othr_search()
    {
        try
        {
            // The completion box is hidden for this category. It is unticked first so a tick left
            // from another tab does not stay set while it cannot be seen.
            Iscompleted.Checked = false;
            Iscompleted.Visible = false;
            // The 7 stored here matches the letter value used as MemType in every query below and
            // the Memtype='7' attachment statement.
            ViewState["staff"] = 7;
            loaddesc();
            string staffappno = string.Empty;
            string reqappno1 = string.Empty;
            // staffappno is read for the code in staffcodesession and then used to look up
            // hierarchy rows with RequestType 12 that name it as approver. The value returned into
            // reqappno1 picks the query further down: anything other than empty or "0" sends the
            // search through the hierarchy query, otherwise the plain approved-letter query or no
            // query at all.
            staffappno = d2.GetFunction("select appl_id  from staff_appl_master a, staffmaster s where a.appl_no=s.appl_no and staff_code='" + staffcodesession + "'");
            reqappno1 = d2.GetFunction("select ReqStaffAppNo  from RQ_RequestHierarchy where RequestType=12 and ReqAppStaffAppNo in('" + staffappno + "')");

            // The category tab cells are recoloured so that only the others tab is grey, marking
            // it as the active category.
            td_stud.BgColor = "white";
            td_staff.BgColor = "white";
            td_par.BgColor = "white";
            td_comp.BgColor = "white";
            td_indi.BgColor = "white";
            td_mag.BgColor = "white";
            td_othr.BgColor = "#c4c4c4";
            td_search.BgColor = "white";
            lbl_norec.Visible = false;
            Fpspread7.Sheets[0].Visible = true;
            // Start and end times are built from three dropdowns each as hour:minute:format. For
            // example "10", "30" and "AM" give "10:30:AM". Quotes are doubled because the text is
            // placed directly inside SQL literals. These values are only used when cbtimebased is
            // ticked.
            string hourt = ddl_hour.SelectedItem.Text;
            string minit = ddl_minits.SelectedItem.Text;
            string time = ddl_timeformate.SelectedItem.Text;
            string endt = ddl_endhour.SelectedItem.Text;
            string endm = ddl_endminit.SelectedItem.Text;
            string endt2 = ddl_endformate.SelectedItem.Text;
            string starttime = (hourt + ":" + minit + ":" + time).Replace("'", "''");
            string endtime = (endt + ":" + endm + ":" + endt2).Replace("'", "''");
            // The grid is reset to zero rows and the four fixed columns (S.No, Select, Attachment,
            // View Details) before each search. Rows and extra columns from an earlier search are
            // dropped, so the column loop below can append columns from index 4 again.
            Fpspread7.Sheets[0].RowHeader.Visible = false;
            Fpspread7.CommandBar.Visible = false;
            Fpspread7.Sheets[0].AutoPostBack = false;
            Fpspread7.Sheets[0].RowCount = 0;
            Fpspread7.Sheets[0].ColumnHeader.RowCount = 1;
            Fpspread7.Sheets[0].ColumnCount = 4;

            // Header cells take this style by default; the explicit header formatting below is
            // layered on top of it.
            StyleInfo style = new StyleInfo();
            style.BackColor = System.Drawing.ColorTranslator.FromHtml("#0CA6CA");
            style.ForeColor = System.Drawing.Color.Black;
            style.HorizontalAlign = HorizontalAlign.Center;
            Fpspread7.ActiveSheetView.ColumnHeader.DefaultStyle = style;

            // The date boxes are read as day/month/year. Each text is split on '/' and rebuilt
            // month first before Convert.ToDateTime, which parses with the current culture, so the
            // rebuilt text relies on a culture that reads month first. Text with fewer than three
            // parts throws at the index and is reported through the catch.
            string fromdate = txt_fromdate.Text;
            string[] fromsplit = fromdate.Split('/');
            string todate = txt_todate.Text;
            string[] tosplit = todate.Split('/');
            // letter is the MemType value compared in every query below.
            int letter = 7;

            DateTime dt1;
            DateTime dt2;

            dt1 = Convert.ToDateTime(fromsplit[1] + '/' + fromsplit[0] + '/' + fromsplit[2]);
            dt2 = Convert.ToDateTime(tosplit[1] + '/' + tosplit[0] + '/' + tosplit[2]);

            // tt becomes 0 when the inward radio is checked and 1 otherwise. It is compared with
            // the type column in every query, so the direction filter always applies.
            if (rdo_in.Checked)
            {
                tt = 0;
            }
            else
            {
                tt = 1;
            }

            string select_query = "";
            // A priority value of "0" means no priority filter. Any other value is added as
            // Priority='value' in the non-time-based queries, or picks the time-based variant that
            // carries the priority condition.
            string letterprioritystatus = ddl_stf_docpri.SelectedItem.Value.Replace("'", "''");

            // reqappstatus stays empty when neither radio is checked. If both were checked,
            // rdo_approve wins because it is tested last. The value is compared with ReqAppStatus
            // in the hierarchy query and also decides which popup controls are shown.
            string reqappstatus = string.Empty;
            if (rdo_req.Checked)
            {
                reqappstatus = "0";
            }
            if (rdo_approve.Checked)
            {
                reqappstatus = "1";
            }
                // The selected status values come back joined by "','". Splitting on that
                // separator, doubling quotes in each value and joining again gives text that fits
                // inside in('...'). For example, selected values 0 and 1 give "0','1", so in('" +
                // Actionstatus + "') becomes in('0','1'). When cbl_status has no items the text
                // stays empty.
                string Actionstatus = "";
                if (cbl_status.Items.Count > 0)
                {
                    Actionstatus = string.Join("','", Convert.ToString(SelectedValueList(cbl_status)).Split(new string[] { "','" }, StringSplitOptions.None).Select(s => s.Replace("'", "''")).ToArray());
                }

                // Without the time filter there are two paths for a session with a staff code
                // (hierarchy approver, or forwarded approved letters) and one for a session
                // without one. When a staff code exists, reqappno1 is empty or "0" and
                // reqappstatus is not "1", no query is built and the "Kindly Select All List"
                // message appears below.
                if (cbtimebased.Checked == false)
                {
                    // A staff code in the session selects the staff-specific queries. Without one,
                    // the search covers every letter of this type and direction in the range.
                    if (Session["Staff_Code"] != null && Session["Staff_Code"] != "")
                    {
                        if (reqappno1 != "" && reqappno1 != "0")
                        {
                            // Hierarchy query: TapalInward rows whose ToDeptCode equals the text
                            // form of ReqStaffAppNo on a hierarchy row where staffappno is
                            // approver for RequestType 12. Rows must also fall inside the date
                            // range, which is passed month first, and match MemType, type and
                            // approval status. The left join keeps letters that have no forward
                            // details yet, with their fd columns null.
                            select_query = "select distinct ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,t.BankCode,BranchName,ViewStatus,DDNo,FromName,MoveTo,ToDeptCode,TapalMovementsID,t.TapalCode,ActionDesc,fd.ActionStatus,ForwardPerson,agreestatus,finalcompletioncheck,ToCCDeptCode,individual_code,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,CONVERT(varchar(10),TapalInwardTime,108)as TapalInwardTime,ccindividual_code,RefNo,type,Priority,PaymentType,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,Paymentamount,TapalType,TapalSubject,datetime from staffmaster s,RQ_RequestHierarchy rh,TapalInward t left join letterForwardDetails fd on fd.tapalmovementid=t.tapalmovementsid  where CONVERT(VARCHAR(11),rh.ReqStaffAppNo)=t.ToDeptCode and TapalInwardDate between '" + dt1.ToString("MM/dd/yyyy") + "' and '" + dt2.ToString("MM/dd/yyyy") + "'  and  MemType ='" + letter + "' and type='" + tt + "' and rh.ReqAppStaffAppNo='" + staffappno + "' and  rh.RequestType='12' and isnull(t.ReqAppStatus,0)=" + reqappstatus + "";
                            // Pending requests only return letters one stage behind the hierarchy
                            // row, with null stages read as 0. For example, a hierarchy row at
                            // stage 2 matches letters whose ReqApproveStage is 1.
                            if (rdo_req.Checked)
                            {
                                select_query = select_query + "  and isnull(t.ReqApproveStage,0)=isnull(rh.ReqApproveStage,0)-1";
                            }

                            // The priority filter is added only when a specific priority was
                            // chosen; "0" leaves all priorities in.
                            if (letterprioritystatus != "0")
                            {
                                select_query = select_query + " and Priority ='" + letterprioritystatus + "'";
                            }
                            // An empty status list falls back to action status 0 or 1, so this
                            // branch never sends an empty in list. A null fd.ActionStatus, as
                            // produced by the left join, counts as 0 and is therefore included by
                            // the fallback.
                            if (Actionstatus != "")
                            {
                                select_query = select_query + " and ISNULL(fd.ActionStatus,0) in('" + Actionstatus + "')";
                            }

                            else
                            {
                                select_query = select_query + " and ISNULL(fd.ActionStatus,0) in('0','1')";
                            }

                            // Only the hierarchy branch reads cb_finallyCom; every other query
                            // ignores it.
                            if (cb_finallyCom.Checked == true)
                            {
                                select_query = select_query + " and finalcompletioncheck='1'";
                            }


                            // Ordering applies to the first statement only. The appended statement
                            // runs in the same batch and becomes the second result table, which
                            // the attachment lookup filters row by row.
                            select_query = select_query + " order by TapalInwardDate";
                            select_query = select_query + " select * from lettertbl where Memtype='7'";

                            // For approved letters every popup control for details, remarks,
                            // receiver, view date and time is hidden, together with the popup's go
                            // and exit buttons.
                            if (reqappstatus == "1")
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
                            // For pending requests the receiver and question controls are shown
                            // and the popup's go button is relabelled Forward.
                            if (reqappstatus == "0")
                            {
                                txt_viewdetails4.Visible = true;
                                txt_receiveperson.Visible = true;
                                btn_question.Visible = true;
                                btn_received_question.Visible = true;
                                lbl_receiveperson.Visible = true;
                                lbl_persnname.Visible = true;
                                btn_pop1go.Text = "Forward";
                            }
                            // Whatever the status, the detail, add/remove and remarks controls end
                            // up hidden in the hierarchy branch. This repeats part of the approved
                            // case, so those controls stay hidden in both modes.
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
                            // Outside the hierarchy, only approved letters are searched. The inner
                            // join with letterForwardDetails keeps only letters forwarded to
                            // staffcodesession, so letters without a forward row never appear. The
                            // hr_privilege table is joined on hr.dept_code matching the letter's
                            // ToDeptCode.
                            if (reqappstatus == "1")
                            {
                                select_query = " select distinct  ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,ViewStatus,t.BankCode,BranchName,MoveTo,ActionDesc,fd.ActionStatus,ForwardPerson,agreestatus,DDNo,FromName,TapalMovementsID,ToDeptCode,CONVERT(VARCHAR(11),TapalInwardTime,108) as TapalInwardTime,t.TapalCode,ToCCDeptCode,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,individual_code,ccindividual_code,RefNo,TapalSubject,type,PaymentType,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,Paymentamount,Priority,TapalType,TapalType,isnull(t.ReqApproveStage,0)ReqApproveStage ,isnull(t.ReqAppStatus,0)ReqAppStatus , isnull(t.ReqApprovedStaffAppNo,0)ReqApprovedStaffAppNo from TapalInward t,staffmaster s,hr_privilege hr,letterForwardDetails fd where fd.tapalmovementid=t.tapalmovementsid and TapalInwardDate between '" + dt1.ToString("MM/dd/yyyy") + "' and '" + dt2.ToString("MM/dd/yyyy") + "' and MemType ='" + letter + "' and type='" + tt + "' and hr.dept_code=t.ToDeptCode and isnull(t.ReqAppStatus,0)=1 and fd.forwardperson in('" + staffcodesession + "')";
                                if (letterprioritystatus != "0")
                                {
                                    select_query = select_query + " and Priority ='" + letterprioritystatus + "'";
                                }
                                if (Actionstatus != "")
                                {
                                    select_query = select_query + " and ISNULL(fd.ActionStatus,0) in('" + Actionstatus + "')";
                                }
                                else
                                {
                                    select_query = select_query + " and ISNULL(fd.ActionStatus,0) in('0','1')";
                                }

                                // The attachment statement is appended exactly as in the hierarchy
                                // branch, so the second result table has the same shape whichever
                                // query ran.
                                select_query = select_query + " order by TapalInwardDate";
                                select_query = select_query + " select * from lettertbl where Memtype='7'";
                                // The receiver and question popup controls are hidden for this
                                // approved view.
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
                        // Without a session staff code, the query lists every letter of this
                        // MemType and direction in the range. It filters on t.ActionStatus, not
                        // the forward-detail status. It has no priority condition and no fallback
                        // for an empty status list.
                        select_query = "select distinct ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,t.BankCode,BranchName,ViewStatus,DDNo,FromName,MoveTo,ToDeptCode,TapalMovementsID,ActionDesc,t.ActionStatus,fd.ForwardPerson,fd.agreestatus,ToCCDeptCode,individual_code,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,t.TapalCode,CONVERT(varchar(10),TapalInwardTime,108)as TapalInwardTime,ccindividual_code,RefNo,type,Priority,TapalType,PaymentType,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,Paymentamount,TapalSubject from TapalInward t left join letterForwardDetails fd on fd.tapalmovementid=t.tapalmovementsid,Registration r,staffmaster s where TapalInwardDate between '" + dt1.ToString("MM/dd/yyyy") + "' and '" + dt2.ToString("MM/dd/yyyy") + "'  and  MemType ='" + letter + "' and type='" + tt + "' and ISNULL(t.ActionStatus,0) in('" + Actionstatus + "') order by TapalInwardDate";
                        select_query = select_query + " select * from lettertbl where Memtype='7'";
                    }
                }
                // Time-based search: the inward time must lie between starttime and endtime as
                // well as inside the date range. Four query texts cover the combinations of a
                // priority filter and a session staff code. All of them read status from
                // t.ActionStatus and place Actionstatus in the in list unchanged, and none of them
                // consults the hierarchy or the approval radios.
                if (cbtimebased.Checked == true)
                {
                    if (letterprioritystatus != "0")
                    {
                        if (Session["Staff_Code"] != null && Session["Staff_Code"] != "")
                        {

                            // With a staff code, the letter must name that staff member either as
                            // individual_code or as ccindividual_code. staffcodematch is called
                            // once per column and the two results are joined with or inside
                            // parentheses.
                            select_query = "select distinct ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,Convert(varchar(11),TapalInwardTime,103) as Tapaltime,t.BankCode,BranchName,ViewStatus,DDNo,FromName,MoveTo,ToDeptCode,TapalMovementsID,t.TapalCode,ActionDesc,t.ActionStatus,fd.ForwardPerson,fd.agreestatus,ToCCDeptCode,individual_code,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,CONVERT(varchar(10),TapalInwardTime,108)as TapalInwardTime,ccindividual_code,RefNo,type,Priority,PaymentType,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,Paymentamount,TapalType,TapalSubject from TapalInward t left join letterForwardDetails fd on fd.tapalmovementid=t.tapalmovementsid,Registration r,staffmaster s where TapalInwardDate between '" + dt1.ToString("MM/dd/yyyy") + "' and '" + dt2.ToString("MM/dd/yyyy") + "' and TapalInwardTime between '" + starttime + "' and '" + endtime + "' and  MemType ='" + letter + "' and type='" + tt + "' and Priority='" + letterprioritystatus + "' and (" + staffcodematch("individual_code", Session["Staff_Code"].ToString()) + " or " + staffcodematch("ccindividual_code", Session["Staff_Code"].ToString()) + ") and ISNULL(t.ActionStatus,0) in('" + Actionstatus + "') order by TapalInwardDate";
                            select_query = select_query + " select * from lettertbl where Memtype='7'";

                        }
                        else
                        {
                            // Same time-based query with the priority condition but no staff
                            // condition, used when the session holds no staff code.
                            select_query = "select distinct ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,Convert(varchar(11),TapalInwardTime,103) as Tapaltime,t.BankCode,BranchName,ViewStatus,DDNo,FromName,MoveTo,ToDeptCode,t.TapalCode,TapalMovementsID,ActionDesc,t.ActionStatus,fd.ForwardPerson,fd.agreestatus,ToCCDeptCode,individual_code,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,CONVERT(varchar(10),TapalInwardTime,108)as TapalInwardTime,ccindividual_code,RefNo,type,Priority,TapalType,PaymentType,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,Paymentamount,TapalSubject from TapalInward t left join letterForwardDetails fd on fd.tapalmovementid=t.tapalmovementsid,Registration r,staffmaster s where TapalInwardDate between '" + dt1.ToString("MM/dd/yyyy") + "' and '" + dt2.ToString("MM/dd/yyyy") + "' and TapalInwardTime between '" + starttime + "' and '" + endtime + "' and  MemType ='" + letter + "' and type='" + tt + "' and Priority='" + letterprioritystatus + "' and ISNULL(t.ActionStatus,0) in('" + Actionstatus + "') order by TapalInwardDate";
                            select_query = select_query + " select * from lettertbl where Memtype='7'";
                        }
                    }
                    else
                    {
                        if (Session["Staff_Code"] != null && Session["Staff_Code"] != "")
                        {
                            // Time-based query with the staff condition but no priority condition,
                            // used when priority "0" was chosen.
                            select_query = "select distinct ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,Convert(varchar(11),TapalInwardTime,103) as Tapaltime,t.BankCode,BranchName,ViewStatus,DDNo,FromName,MoveTo,ToDeptCode,t.TapalCode,TapalMovementsID,ActionDesc,t.ActionStatus,fd.ForwardPerson,fd.agreestatus,ToCCDeptCode,individual_code,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,CONVERT(varchar(10),TapalInwardTime,108)as TapalInwardTime,ccindividual_code,RefNo,type,Priority,PaymentType,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,Paymentamount,TapalType,TapalSubject from TapalInward t left join letterForwardDetails fd on fd.tapalmovementid=t.tapalmovementsid,Registration r,staffmaster s where TapalInwardDate between '" + dt1.ToString("MM/dd/yyyy") + "' and '" + dt2.ToString("MM/dd/yyyy") + "' and TapalInwardTime between '" + starttime + "' and '" + endtime + "' and  MemType ='" + letter + "' and type='" + tt + "' and (" + staffcodematch("individual_code", Session["Staff_Code"].ToString()) + " or " + staffcodematch("ccindividual_code", Session["Staff_Code"].ToString()) + ") and ISNULL(t.ActionStatus,0) in('" + Actionstatus + "') order by TapalInwardDate";

                            select_query = select_query + " select * from lettertbl where Memtype='7'";

                        }
                        else
                        {
                            // Time-based query with neither priority nor staff condition; the
                            // widest of the four variants.
                            select_query = "select distinct ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,Convert(varchar(11),TapalInwardTime,103) as Tapaltime,t.BankCode,BranchName,ViewStatus,DDNo,FromName,MoveTo,ToDeptCode,t.TapalCode,TapalMovementsID,ActionDesc,t.ActionStatus,fd.ForwardPerson,fd.agreestatus,ToCCDeptCode,individual_code,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,CONVERT(varchar(10),TapalInwardTime,108)as TapalInwardTime,ccindividual_code,RefNo,type,Priority,TapalType,PaymentType,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,Paymentamount,TapalSubject from TapalInward t left join letterForwardDetails fd on fd.tapalmovementid=t.tapalmovementsid,Registration r,staffmaster s where TapalInwardDate between '" + dt1.ToString("MM/dd/yyyy") + "' and '" + dt2.ToString("MM/dd/yyyy") + "' and TapalInwardTime between '" + starttime + "' and '" + endtime + "'  and  MemType ='" + letter + "' and type='" + tt + "' and ISNULL(t.ActionStatus,0) in('" + Actionstatus + "') order by TapalInwardDate";
                            select_query = select_query + " select * from lettertbl where Memtype='7'";
                        }
                    }

                }


            // select_query can only be empty in the logged-in, non-hierarchy, non-approved case.
            // The grid and report area are hidden and the user is asked to complete the filters.
            if (select_query == "")
            {
                Fpspread7.Sheets[0].Visible = false;
                lbl_err_other.Visible = true;
                lbl_err_other.Text = "Kindly Select All List ";
                div_report.Visible = false;
                btn_del_stud.Visible = false;
            }

            if (select_query != "")
            {

                // The same batch is run twice. Grid rows and columns come from the first table of
                // ds, and attachment lookups use the second table of ds1. Both are assigned to
                // names declared outside this method.
                ds = d2.select_method(select_query, hat, "Text");
                ds1 = d2.select_method(select_query, hat, "Text");
                // With no rows, the grid, report area, column-order panels and delete button are
                // hidden and "No Records Found" is shown.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    Fpspread7.Sheets[0].Visible = false;

                    Fpspread7.Visible = false;
                    lbl_err_other.Visible = true;
                    lbl_err_other.Text = "No Records Found";
                    div_report.Visible = false;
                    pheaderfilter5.Visible = false;
                    pcolumnorder5.Visible = false;
                    btn_del_stud.Visible = false;

                }
                if (ds.Tables[0].Rows.Count > 0)
                {
                    lbl_err_other.Visible = false;
                    // Each ticked entry of the column-order list is recorded twice. hat6 maps the
                    // shown text to the item value, which is later used as a result column name.
                    // ItemList_othr keeps the texts in the order first ticked, without repeats.
                    // tborder5 is rebuilt after each tick to show that order, for example
                    // "Subject(1)  Priority(2)  ".
                    for (int i = 0; i < cblcolumnorder5.Items.Count; i++)
                    {
                        if (cblcolumnorder5.Items[i].Selected == true)
                        {
                            hat6.Add(cblcolumnorder5.Items[i].Text, cblcolumnorder5.Items[i].Value);
                            string value = cblcolumnorder5.Items[i].Text;
                            if (!ItemList_othr.Contains(value))
                            {
                                ItemList_othr.Add(cblcolumnorder5.Items[i].Text);
                            }
                            tborder5.Text = "";
                            for (int j = 0; j < ItemList_othr.Count; j++)
                            {
                                tborder5.Text = tborder5.Text + ItemList_othr[j].ToString();
                                tborder5.Text = tborder5.Text + "(" + (j + 1).ToString() + ")  ";
                            }
                        }
                        // The first entry of the list is disabled so the user cannot change its
                        // tick.
                        cblcolumnorder5.Items[0].Enabled = false;
                    }
                    // If nothing has been ticked so far, the first three entries are ticked and
                    // used as default columns. This needs at least three items in cblcolumnorder5,
                    // otherwise the index throws and the catch reports it.
                    if (ItemList_othr.Count == 0)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            cblcolumnorder5.Items[i].Selected = true;
                            hat6.Add(cblcolumnorder5.Items[i].Text, cblcolumnorder5.Items[i].Value);
                            string value = cblcolumnorder5.Items[i].Text;
                            if (!ItemList_othr.Contains(value))
                            {
                                ItemList_othr.Add(cblcolumnorder5.Items[i].Text);
                            }
                            tborder5.Text = "";
                            for (int j = 0; j < ItemList_othr.Count; j++)
                            {
                                tborder5.Text = tborder5.Text + ItemList_othr[j].ToString();
                                tborder5.Text = tborder5.Text + "(" + (j + 1).ToString() + ")  ";
                            }
                        }
                    }

                    // Header cells 0 to 3 label the fixed columns. Data for the user-chosen
                    // columns starts at index 4.
                    Fpspread7.Sheets[0].ColumnHeader.Cells[0, 0].Text = "S.No";
                    Fpspread7.Sheets[0].ColumnHeader.Cells[0, 0].Font.Bold = true;
                    Fpspread7.Sheets[0].ColumnHeader.Cells[0, 0].Font.Name = "Book Antiqua";
                    Fpspread7.Sheets[0].ColumnHeader.Cells[0, 0].Font.Size = FontUnit.Medium;
                    Fpspread7.Sheets[0].ColumnHeader.Cells[0, 0].HorizontalAlign = HorizontalAlign.Center;

                    Fpspread7.Sheets[0].ColumnHeader.Cells[0, 1].Text = "Select";
                    Fpspread7.Sheets[0].ColumnHeader.Cells[0, 1].Font.Bold = true;
                    Fpspread7.Sheets[0].ColumnHeader.Cells[0, 1].Font.Name = "Book Antiqua";
                    Fpspread7.Sheets[0].ColumnHeader.Cells[0, 1].Font.Size = FontUnit.Medium;
                    Fpspread7.Sheets[0].ColumnHeader.Cells[0, 1].HorizontalAlign = HorizontalAlign.Center;

                    Fpspread7.Sheets[0].ColumnHeader.Cells[0, 2].Text = "Attachment";
                    Fpspread7.Sheets[0].ColumnHeader.Cells[0, 2].Font.Bold = true;
                    Fpspread7.Sheets[0].ColumnHeader.Cells[0, 2].Font.Name = "Book Antiqua";
                    Fpspread7.Sheets[0].ColumnHeader.Cells[0, 2].Font.Size = FontUnit.Medium;
                    Fpspread7.Sheets[0].ColumnHeader.Cells[0, 2].HorizontalAlign = HorizontalAlign.Center;

                    Fpspread7.Sheets[0].ColumnHeader.Cells[0, 3].Text = "View Details";
                    Fpspread7.Sheets[0].ColumnHeader.Cells[0, 3].Font.Bold = true;
                    Fpspread7.Sheets[0].ColumnHeader.Cells[0, 3].Font.Name = "Book Antiqua";
                    Fpspread7.Sheets[0].ColumnHeader.Cells[0, 3].Font.Size = FontUnit.Medium;
                    Fpspread7.Sheets[0].ColumnHeader.Cells[0, 3].HorizontalAlign = HorizontalAlign.Center;

                    StyleInfo sty = new StyleInfo();
                    sty.Font.Size = 16;
                    sty.Font.Name = "Book Antiqua";
                    sty.Font.Bold = true;
                    sty.HorizontalAlign = HorizontalAlign.Center;
                    sty.ForeColor = System.Drawing.Color.Black;
                    sty.BackColor = System.Drawing.Color.AliceBlue;
                    Fpspread7.Sheets[0].PageSize = Fpspread7.Sheets[0].RowCount;
                    // One column per entry of ItemList_othr is appended after the fixed four, in
                    // list order, and titled with the entry text. The data loop fills them through
                    // cnt, which starts at 3 and is raised before each use, so the indexes line up
                    // with these headers.
                    for (int item_header = 0; item_header < ItemList_othr.Count; item_header++)
                    {
                        Fpspread7.Sheets[0].ColumnCount++;
                        Fpspread7.Sheets[0].ColumnHeader.Cells[Fpspread7.Sheets[0].ColumnHeader.RowCount - 1, Fpspread7.Sheets[0].ColumnCount - 1].Text = ItemList_othr[item_header].ToString();
                        Fpspread7.Sheets[0].ColumnHeader.Cells[Fpspread7.Sheets[0].ColumnHeader.RowCount - 1, Fpspread7.Sheets[0].ColumnCount - 1].Font.Name = "Book Antiqua";
                        Fpspread7.Sheets[0].ColumnHeader.Cells[Fpspread7.Sheets[0].ColumnHeader.RowCount - 1, Fpspread7.Sheets[0].ColumnCount - 1].Font.Bold = true;
                        Fpspread7.Sheets[0].ColumnHeader.Cells[Fpspread7.Sheets[0].ColumnHeader.RowCount - 1, Fpspread7.Sheets[0].ColumnCount - 1].Font.Size = FontUnit.Medium;
                    }

                    Fpspread7.Sheets[0].RowCount = 0;
                    DataView dv = new DataView();
                    // Each row of the first result table becomes one grid row. Cells are always
                    // addressed through RowCount - 1, which is the row just added.
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        Fpspread7.Sheets[0].RowCount++;
                        // count is not reset in this method, so S.No continues from whatever value
                        // it held before this search.
                        count++;
                        string frompersoncode = string.Empty;
                        frompersoncode = Convert.ToString(ds.Tables[0].Rows[i]["ForwardPerson"]);

                        Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 0].Text = count.ToString();
                        // The S.No cell's Tag holds the row's TapalMovementsID, linking the grid
                        // row to its letter.
                        Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 0].Tag = Convert.ToString(ds.Tables[0].Rows[i]["TapalMovementsID"]);
                        Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
                        Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 0].Font.Name = "Book Antiqua";
                        Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 0].Font.Size = FontUnit.Medium;

                        string viewstatus = Convert.ToString(ds.Tables[0].Rows[i]["ViewStatus"]);
                        string agreestatus = Convert.ToString(ds.Tables[0].Rows[i]["agreestatus"]);


                        // The fixed cells are coloured by state. A viewed letter turns pink, but
                        // the agree checks run afterwards, so agreestatus 1 or 2 replaces the pink
                        // with its own colour.
                        if (viewstatus == "True")
                        {
                            Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 0].BackColor = System.Drawing.ColorTranslator.FromHtml("#F0A3CC");
                            Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 1].BackColor = System.Drawing.ColorTranslator.FromHtml("#F0A3CC");
                            Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 2].BackColor = System.Drawing.ColorTranslator.FromHtml("#F0A3CC");
                            Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 3].BackColor = System.Drawing.ColorTranslator.FromHtml("#F0A3CC");
                        }
                        if (agreestatus == "1") //if the letter is agreed then the color shoukd be Aquamarine
                        {
                            Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 0].BackColor = System.Drawing.ColorTranslator.FromHtml("#7FFFD4");
                            Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 1].BackColor = System.Drawing.ColorTranslator.FromHtml("#7FFFD4");
                            Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 2].BackColor = System.Drawing.ColorTranslator.FromHtml("#7FFFD4");
                            Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 3].BackColor = System.Drawing.ColorTranslator.FromHtml("#7FFFD4");
                        }
                        if (agreestatus == "2") //if the letter is disagreed then the color shoukd be IndianRed
                        {
                            Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 0].BackColor = System.Drawing.ColorTranslator.FromHtml("#CD5C5C");
                            Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 1].BackColor = System.Drawing.ColorTranslator.FromHtml("#CD5C5C");
                            Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 2].BackColor = System.Drawing.ColorTranslator.FromHtml("#CD5C5C");
                            Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 3].BackColor = System.Drawing.ColorTranslator.FromHtml("#CD5C5C");
                        }

                        // The Select column gets a checkbox that posts back. Its Tag carries the
                        // row's ForwardPerson code.
                        FarPoint.Web.Spread.CheckBoxCellType check_check = new FarPoint.Web.Spread.CheckBoxCellType();
                        check_check.AutoPostBack = true;
                        Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 1].CellType = check_check;
                        Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 1].Tag = frompersoncode;
                        Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 1].HorizontalAlign = HorizontalAlign.Center;


                        // The View Details column gets a button labelled View in every row.
                        FarPoint.Web.Spread.ButtonCellType btn2 = new FarPoint.Web.Spread.ButtonCellType();
                        btn2.Text = "View";
                        Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 3].CellType = btn2;
                        Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 3].HorizontalAlign = HorizontalAlign.Center;
                        Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 3].Font.Name = "Book Antiqua";
                        Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 3].Font.Size = FontUnit.Medium;
                        string tapalsup = d2.GetFunction("select FromName  from TapalInward  where FromName='" + Convert.ToString(ds.Tables[0].Rows[i]["FromName"]).Replace("'", "''") + "'");

                        // The inward date arrives as dd/mm/yyyy text (CONVERT style 103) and is
                        // reordered month first so it can be compared with the attachment rows'
                        // date in MM/dd/yyyy form.
                        string date = Convert.ToString(ds.Tables[0].Rows[i]["TapalInwardDate"]);
                        string tapalinfk = Convert.ToString(ds.Tables[0].Rows[i]["TapalMovementsID"]);
                        string[] splitdate = date.Split('/');
                        DateTime date1 = Convert.ToDateTime(splitdate[1] + '/' + splitdate[0] + '/' + splitdate[2]);

                        #region filenot
                        // The attachment view is filtered to rows whose TapalInwardFk equals this
                        // letter's TapalMovementsID and whose date equals its inward date. The
                        // first match turns the Attachment cell into a push button showing the
                        // file name, with fileid in its Tag. With no match the cell is locked. The
                        // filter is replaced for every row, so only the current letter's rows
                        // count.
                        if (ds1.Tables[1].Rows.Count > 0)
                        {
                            ds1.Tables[1].DefaultView.RowFilter = "TapalInwardFk='" + tapalinfk + "' and date='" + date1.ToString("MM/dd/yyyy") + "'";
                            dv = ds1.Tables[1].DefaultView;
                            if (dv.Count > 0)
                            {
                                string value = Convert.ToString(dv[0]["filename"]);
                                Fpspread7.ActiveSheetView.Cells[Fpspread7.Sheets[0].RowCount - 1, 2].CellType = new FarPoint.Web.Spread.ButtonCellType("OneCommand", FarPoint.Web.Spread.ButtonType.PushButton, value);
                                Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 2].Text = value;
                                Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 2].Tag = Convert.ToString(dv[0]["fileid"]);
                            }
                            else
                            {
                                Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, 2].Locked = true;
                            }
                        }

                        #endregion
                        #region Mergeng
                        // cnt starts at 3 so the first user-chosen column lands at index 4. The
                        // display holders are reset for each result row but keep their values
                        // across the columns of that row.
                        int cnt = 3;
                        string inout = "";
                        string moveto = "";
                        string staffname = "";
                        string ccstaffname = "";
                        string Priority_ID1 = "";
                        string forwardperson = "";
                        string respstaffperson = "";
                        string actiondesc = "";
                        string actionstatus = "";
                        string deptname = "";
                        string ccdeptname = "";
                        string tapaltype1 = "";
                        string PaymentType1 = "";
                        string banktext = "";
                        // Both the ordered texts and the text-to-column map must be non-empty.
                        // Each entry's text leads through hat6 to the result column whose value
                        // becomes BindName.
                        if (ItemList_othr.Count > 0 && hat6.Count > 0)
                        {
                            for (int Column_PK = 0; Column_PK < ItemList_othr.Count; Column_PK++)
                            {
                                cnt++;
                                string Header_Name = ItemList_othr[Column_PK].ToString();
                                string Header_PK = hat6[Header_Name].ToString();
                                // A ticked item whose text is missing from hat6, or whose value is
                                // not a column of the first result table, throws here and the
                                // whole search goes to the catch.
                                string BindName = ds.Tables[0].Rows[i][Header_PK].ToString();
                                // A response staff code of "0" or empty gives a blank name; any
                                // other code is turned into a name by getstaffname.
                                if (Header_PK == "ResponseStaff")
                                {
                                    if (BindName == "0" || BindName == "")
                                    {
                                        respstaffperson = "";
                                    }
                                    else
                                    {
                                        respstaffperson = getstaffname(BindName);
                                    }
                                }

                                // PaymentType 0 shows Cheque, 1 shows DD and anything else shows
                                // blank. Values are trimmed before comparing.
                                if (Header_PK == "PaymentType")
                                {
                                    if (BindName.Trim() == "0")
                                        PaymentType1 = "Cheque";
                                    else if (BindName.Trim() == "1")
                                        PaymentType1 = "DD";
                                    else
                                        PaymentType1 = "";
                                }
                                // MoveTo 1, 2 and 3 give Department, Individual, and Department
                                // and Individual. Any other value leaves moveto empty, as set for
                                // the row.
                                if (Header_PK == "MoveTo")
                                {
                                    if (BindName == "1")
                                    {
                                        moveto = "Department";
                                    }
                                    if (BindName == "2")
                                    {
                                        moveto = "Individual";
                                    }
                                    if (BindName == "3")
                                    {
                                        moveto = "Department and Individual";
                                    }
                                }
                                // Department codes may be a comma list. A single code is looked up
                                // directly; several go through getnames with getdepartment as the
                                // lookup. For example "4,9" splits into "4" and "9". "0" or blank
                                // shows nothing.
                                if (Header_PK == "ToDeptCode")
                                {
                                    if (BindName.Trim() == "0" || BindName.Trim() == "")
                                    {
                                        deptname = "";
                                    }
                                    else
                                    {
                                        string[] codes = BindName.Split(',');
                                        if (codes.Length == 1)
                                        {
                                            deptname = getdepartment(BindName);
                                        }
                                        else
                                        {
                                            deptname = getnames(codes, getdepartment);
                                        }
                                    }
                                }
                                // Copy-to departments follow the same rule as ToDeptCode: blank or
                                // "0" shows nothing, one code is looked up directly, a comma list
                                // goes through getnames.
                                if (Header_PK == "ToCCDeptCode")
                                {
                                    if (BindName.Trim() == "0" || BindName.Trim() == "")
                                    {
                                        ccdeptname = "";
                                    }
                                    else
                                    {
                                        string[] codes = BindName.Split(',');
                                        if (codes.Length == 1)
                                        {
                                            ccdeptname = getdepartment(BindName);
                                        }
                                        else
                                        {
                                            ccdeptname = getnames(codes, getdepartment);
                                        }
                                    }
                                }

                                // Individual codes are resolved like departments but with
                                // getstaffname as the lookup, so a comma list yields several staff
                                // names through getnames.
                                if (Header_PK == "individual_code")
                                {
                                    if (BindName.Trim() == "0" || BindName.Trim() == "")
                                    {
                                        staffname = "";
                                    }
                                    else
                                    {
                                        string[] codes = BindName.Split(',');
                                        if (codes.Length == 1)
                                        {
                                            staffname = getstaffname(BindName);
                                        }
                                        else
                                        {
                                            staffname = getnames(codes, getstaffname);
                                        }
                                    }
                                }

                                // Copy-to individuals use the same staff-name rule as
                                // individual_code.
                                if (Header_PK == "ccindividual_code")
                                {
                                    if (BindName.Trim() == "0" || BindName.Trim() == "")
                                    {
                                        ccstaffname = "";
                                    }
                                    else
                                    {
                                        string[] codes = BindName.Split(',');
                                        if (codes.Length == 1)
                                        {
                                            ccstaffname = getstaffname(BindName);
                                        }
                                        else
                                        {
                                            ccstaffname = getnames(codes, getstaffname);
                                        }
                                    }
                                }
                                // An action description of blank or "0" shows nothing; any other
                                // value is resolved by getactiondesc.
                                if (Header_PK == "ActionDesc")
                                {

                                    if (BindName == "" || BindName == "0")
                                    {
                                        actiondesc = "";
                                    }
                                    else
                                    {
                                        actiondesc = getactiondesc(BindName);
                                    }
                                }

                                // Action status 0 or blank reads Pending and 1 reads Completed.
                                // Any other value leaves the text empty for this row.
                                if (Header_PK == "ActionStatus")
                                {
                                    if (BindName == "0" || BindName == "")
                                    {
                                        actionstatus = "Pending";
                                    }
                                    if (BindName == "1")
                                    {
                                        actionstatus = "Completed";
                                    }
                                }


                                // Only "0" counts as no priority. An empty value is still passed
                                // to getpriority.
                                if (Header_PK == "Priority")
                                {
                                    if (BindName.Trim() == "0")
                                    {
                                        Priority_ID1 = "";
                                    }
                                    else
                                    {
                                        Priority_ID1 = getpriority(BindName);
                                    }
                                }

                                // Only "0" counts as no letter type. Every other value, including
                                // blank, is passed to gettapaltype.
                                if (Header_PK == "TapalType")
                                {
                                    if (BindName.Trim() == "0")
                                    {
                                        tapaltype1 = "";
                                    }
                                    else
                                    {
                                        tapaltype1 = gettapaltype(BindName);
                                    }
                                }

                                // A type value of False shows IN.
                                if (Header_PK == "type")
                                {

                                    if (BindName == "False")
                                    {
                                        inout = "IN";
                                    }
                                }

                                if (BindName == "True")
                                {
                                    inout = "OUT";
                                }

                                // A forward person code of "0" or empty shows blank; any other
                                // code is resolved by getstaffname.
                                if (Header_PK == "ForwardPerson")
                                {
                                    if (BindName == "0" || BindName == "")
                                    {
                                        forwardperson = "";
                                    }
                                    else
                                    {
                                        forwardperson = getstaffname(BindName); ;

                                    }
                                }

                                // Only an empty bank code shows blank. "0" and every other value
                                // go to gettextbank.
                                if (Header_PK == "BankCode")
                                {
                                    if (BindName != "")
                                        banktext = gettextbank(BindName);
                                    else
                                        banktext = "";
                                }


                                FarPoint.Web.Spread.TextCellType txtt = new FarPoint.Web.Spread.TextCellType();
                                Fpspread7.Sheets[0].Columns[2].CellType = txtt;
                                // Each column name picks its display. Coded columns show the names
                                // resolved above; TapalCode and DateTime show the raw value; every
                                // other column shows the raw value with its own alignment and
                                // width. Widths are set through the cell's Column, so each
                                // assignment sets the width of the whole column.
                                if (Header_PK == "MoveTo")
                                {
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Text = moveto;
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Column.Width = 200;
                                }
                                else if (Header_PK == "ResponseStaff")
                                {
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Text = respstaffperson;
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Column.Width = 200;

                                }
                                else if (Header_PK == "BankCode")
                                {
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Text = banktext;
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Column.Width = 200;
                                }
                                else if (Header_PK == "ActionDesc")
                                {
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Text = actiondesc;
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Column.Width = 100;
                                }
                                else if (Header_PK == "ActionStatus")
                                {
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Text = actionstatus;
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Column.Width = 100;
                                }

                                else if (Header_PK == "ToDeptCode")
                                {
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Text = deptname;
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Column.Width = 350;
                                }
                                else if (Header_PK == "ToCCDeptCode")
                                {
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Text = ccdeptname;
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Column.Width = 350;
                                }
                                else if (Header_PK == "individual_code")
                                {
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Text = staffname;
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Column.Width = 350;
                                }
                                else if (Header_PK == "PaymentType")
                                {
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Text = PaymentType1;
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Column.Width = 100;
                                }
                                else if (Header_PK == "ccindividual_code")
                                {
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Text = ccstaffname;
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Column.Width = 350;
                                }
                                else if (Header_PK == "Priority")
                                {
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Text = Priority_ID1;
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Column.Width = 150;

                                }
                                else if (Header_PK == "TapalType")
                                {
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Text = tapaltype1;
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Column.Width = 150;

                                }
                                else if (Header_PK == "type")
                                {
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Text = inout;
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].HorizontalAlign = HorizontalAlign.Center;
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Column.Width = 50;

                                }


                                else if (Header_PK == "ForwardPerson")
                                {
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Text = forwardperson;
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Column.Width = 200;

                                }
                                else if (Header_PK == "TapalCode")
                                {
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Text = ds.Tables[0].Rows[i][Header_PK].ToString();
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Column.Width = 200;

                                }
                                else if (Header_PK == "DateTime")
                                {
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Text = ds.Tables[0].Rows[i][Header_PK].ToString();
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Column.Width = 200;

                                }
                                else
                                {
                                    // RefNo is centred and other plain columns are left aligned.
                                    // Widths are 100 for the inward date, 80 for the inward time
                                    // and 200 otherwise.
                                    if (Header_PK == "RefNo")
                                    {
                                        Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].HorizontalAlign = HorizontalAlign.Center;
                                    }
                                    else
                                    {
                                        Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].HorizontalAlign = HorizontalAlign.Left;

                                    }
                                    if (Header_PK == "TapalInwardDate")
                                    {
                                        Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Column.Width = 100;
                                    }
                                    else if (Header_PK == "TapalInwardTime")
                                    {
                                        Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Column.Width = 80;
                                    }
                                    else
                                    {
                                        Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Column.Width = 200;
                                    }
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Text = ds.Tables[0].Rows[i][Header_PK].ToString();
                                }
                                // The user-chosen columns share the data font with the fixed
                                // cells. Each one is locked as a whole column, so its cells cannot
                                // be edited in the grid.
                                Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Font.Name = "Book Antiqua";
                                Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Font.Size = FontUnit.Medium;
                                Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].Column.Locked = true;

                                // The user-chosen cells repeat the state colouring of the fixed
                                // cells, with the same order of checks, so the whole row ends up
                                // one colour.
                                string viewstatus1 = Convert.ToString(ds.Tables[0].Rows[i]["ViewStatus"]);
                                string agreestatus1 = Convert.ToString(ds.Tables[0].Rows[i]["agreestatus"]);
                                if (viewstatus1 == "True")
                                {
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].BackColor = System.Drawing.ColorTranslator.FromHtml("#F0A3CC");
                                }
                                if (agreestatus1 == "1") //if the letter is agreed then the color shoukd be Aquamarine
                                {
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].BackColor = System.Drawing.ColorTranslator.FromHtml("#7FFFD4");

                                }
                                if (agreestatus1 == "2") //if the letter is disagreed then the color shoukd be IndianRed
                                {
                                    Fpspread7.Sheets[0].Cells[Fpspread7.Sheets[0].RowCount - 1, cnt].BackColor = System.Drawing.ColorTranslator.FromHtml("#CD5C5C");
                                }
                            }
                        }
                        #endregion
                    }
                    // Page size is set to the final row count so every row shows on one page.
                    Fpspread7.Sheets[0].PageSize = Fpspread7.Sheets[0].RowCount;
                    // The grid is 900 wide when CheckBox_column5 is ticked and 750 otherwise; the
                    // height stays 420 in both cases.
                    if (CheckBox_column5.Checked == true)
                    {
                        Fpspread7.Width = 900;
                        Fpspread7.Height = 420;
                    }
                    else
                    {
                        Fpspread7.Width = 750;
                        Fpspread7.Height = 420;
                    }
                    // With rows present, the column-order panels, grid, delete button and report
                    // area are shown again, reversing the hiding done for empty results.
                    pheaderfilter5.Visible = true;
                    pcolumnorder5.Visible = true;
                    Fpspread7.Visible = true;
                    btn_del_stud.Visible = true;
                    div_report.Visible = true;
                }
            }
            // Only the others panel stays visible, whether rows were found, none matched or no
            // query was built.
            div_others.Visible = true;
            div_student.Visible = false;
            div_staff.Visible = false;
            div_individual.Visible = false;
            div_company.Visible = false;
            div_mag.Visible = false;
            div_parent.Visible = false;
            div_all.Visible = false;
        }
        catch (Exception ex)
        {
            // showsearcherror receives the exception together with the others panel, grid and
            // error label, so failures are reported within this category's area.
            showsearcherror(ex, div_others, Fpspread7, lbl_err_other);
        }
    }
}
