/*
 * Runs a letter search and shows the results in the Fpspread4 grid under the div_company panel.
 * The filter controls are read first: date range, optional time window, in/out direction, request
 * or approval mode, priority and status. One of several SQL batches is then built, chosen by the
 * time-based checkbox, the session staff code and a hierarchy lookup for the logged-in staff. The
 * batch runs through d2; its first result set gives the letters and its second gives attachment
 * rows. The grid always has three fixed columns, followed by the columns ticked in cblcolumnorder2
 * in the order they were ticked, with stored codes turned into names by lookup helpers. The method
 * works through shared page fields such as ds, hat, hat3, ItemList_comp, count and tt, and any
 * exception is passed to showsearcherror.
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
using DravanoDataAccess;
using System.Data.SqlClient;
using System.Drawing;
using System.Web.Services;
using FarPoint.Web.Spread;
using System.Drawing.Imaging;


public partial class LetterInwardReport : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    #region company
    /// <summary>
    /// Expects txt_fromdate and txt_todate to hold dd/MM/yyyy text with slashes, and every time
    /// dropdown to have a selection. If no column is ticked, cblcolumnorder2 needs at least three
    /// items. The search only fills the grid; nothing is written back to the database here, apart
    /// from reads done through d2.
    /// </summary>
    public void company_search()
    {
        try
        {
            // The Iscompleted checkbox is hidden and cleared on every company search, so it never
            // carries a value over from another tab.
            Iscompleted.Visible = false;
            Iscompleted.Checked = false;
            // The value 4 is kept in ViewState so that later postbacks can tell which member type
            // was last searched; it matches the mem value used in every query below.
            ViewState["staff"] = 4;
            string DeptCode = string.Empty;
            string deptcdee   = string.Empty;
            // GetFunction returns a single value. This first lookup turns the session staff code
            // into that staff member's appl_id by joining staff_appl_master to staffmaster.
            DeptCode = d2.GetFunction("select appl_id  from staff_appl_master a, staffmaster s where a.appl_no=s.appl_no and staff_code='" + staffcodesession + "'");
            // This second lookup looks for a RequestType 12 hierarchy row in which that appl_id is
            // the approver. A result that is neither "0" nor empty sends the search into the
            // hierarchy branch at the first query below.
            deptcdee =  d2.GetFunction("select ReqStaffAppNo  from RQ_RequestHierarchy where RequestType=12 and ReqAppStaffAppNo in('" + DeptCode + "')"); 
            // Only td_comp gets the grey background, which marks this tab as active; every other
            // tab cell is reset to white.
            td_stud.BgColor = "white";
            td_staff.BgColor = "white";
            td_par.BgColor = "white";
            td_comp.BgColor = "#c4c4c4";
            td_indi.BgColor = "white";
            td_mag.BgColor = "white";
            td_othr.BgColor = "white";
            td_search.BgColor = "white";
            lbl_norec.Visible = false;
            // The grid is prepared before any query runs. Setting RowCount to 0 removes the rows
            // left from the previous search, so a failed or empty search never shows stale data.
            Fpspread4.Sheets[0].Visible = true;
            StyleInfo style = new StyleInfo();
            style.BackColor = System.Drawing.ColorTranslator.FromHtml("#0CA6CA");
            style.ForeColor = Color.Black;
            style.HorizontalAlign = HorizontalAlign.Center;

            Fpspread4.ActiveSheetView.ColumnHeader.DefaultStyle = style;
            Fpspread4.Sheets[0].RowHeader.Visible = false;
            Fpspread4.CommandBar.Visible = false;
            Fpspread4.Sheets[0].AutoPostBack = false;
            Fpspread4.Sheets[0].RowCount = 0;
            // Each time is built from three dropdowns joined by colons, for example "10", "30" and
            // "AM" give "10:30:AM". These strings are only used by the time-based queries.
            string fromtime = ddl_hour.SelectedItem.Text + ":" + ddl_minits.SelectedItem.Text + ":" + ddl_timeformate.SelectedItem.Text;
            string totime = ddl_endhour.SelectedItem.Text + ":" + ddl_endminit.SelectedItem.Text + ":" + ddl_endformate.SelectedItem.Text;
            // Both dates are split on '/' and must have three parts; fewer parts make the indexing
            // below throw, and the catch block then reports the error.
            string[] fromdate = txt_fromdate.Text.Split('/');
            string[] todate = txt_todate.Text.Split('/');
            // mem is put into every query as MemType = '4', so only rows of that member type are
            // listed.
            int mem = 4;
            DateTime dt1 = new DateTime();
            DateTime dt2 = new DateTime();
            // The parts are reordered from day/month/year to month/day/year before
            // Convert.ToDateTime parses them. The dates are later sent to SQL in MM/dd/yyyy form.
            dt1 = Convert.ToDateTime(fromdate[1] + '/' + fromdate[0] + '/' + fromdate[2]);
            dt2 = Convert.ToDateTime(todate[1] + '/' + todate[0] + '/' + todate[2]);
            // The page field tt is compared with the type column in every query: 0 when rdo_in is
            // checked, 1 otherwise.
            if (rdo_in.Checked == true)
            {
                tt = 0;
            }
            else
            {
                tt = 1;
            }
            // inout becomes "0" in request mode and "1" in approval mode. It decides which query
            // branch runs and which popup controls are shown.
            string inout = string.Empty;
            if (rdo_req.Checked == true)
            {
                inout = "0";
            }
            if (rdo_approve.Checked == true)
            {
                inout = "1"; 
            }
            string query = "";
            string prio = ddl_stf_docpri.SelectedItem.Value; //prio 0 all

            string statusbased = "";
            // The text from SelectedValueList is placed between single quotes inside an SQL IN
            // list. An empty list of status items leaves statusbased empty, and the hierarchy and
            // forwarded branches then fall back to statuses 0 and 1.
            if (cbl_status.Items.Count > 0)
            {
                statusbased = Convert.ToString(SelectedValueList(cbl_status));
            }


            // Without the time filter there are three cases: staff who approve in the hierarchy,
            // staff with a forwarded letter in approval mode, and no session staff at all.
            if (cbtimebased.Checked == false)
            {
                if (Session["Staff_Code"] != null && Session["Staff_Code"] != "")
                {
                    // Hierarchy branch. Letters are joined to RQ_RequestHierarchy on ToDeptCode,
                    // limited to RequestType 12 rows where the session staff is the approver, and
                    // their ReqAppStatus must equal inout. Forward details are left-joined, so
                    // letters that were never forwarded still appear.
                    if (deptcdee != "0"  && deptcdee != "")
                    {
                        query = "select distinct ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,ViewStatus,t.BankCode,BranchName,DDNo,TapalCode,FromName,MoveTo,ToDeptCode,PaymentType,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,Paymentamount,TapalMovementsID,ActionDesc,fd.ActionStatus,ForwardPerson,agreestatus,finalcompletioncheck,CONVERT(VARCHAR(11),TapalInwardTime,108) as TapalInwardTime,ToCCDeptCode,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,individual_code,ccindividual_code,RefNo,type,TapalSubject,Priority,TapalType from staffmaster s,RQ_RequestHierarchy rh,TapalInward t left join letterForwardDetails fd on fd.tapalmovementid=t.tapalmovementsid where rh.ReqStaffAppNo=t.ToDeptCode and TapalInwardDate between '" + dt1.ToString("MM/dd/yyyy") + "' and '" + dt2.ToString("MM/dd/yyyy") + "'  and  MemType ='" + mem + "' and type='" + tt + "' and rh.ReqAppStaffAppNo='" + DeptCode + "' and rh.ReqStaffAppNo=t.ToDeptCode and rh.RequestType='12' and isnull(t.ReqAppStatus,0)=" + inout + " and t.ToDeptCode=rh.ReqStaffAppNo";

                        // In request mode a letter is listed only when its stage is exactly one
                        // below the hierarchy row's stage. For example, a hierarchy stage of 2
                        // shows only letters still at stage 1.
                        if (rdo_req.Checked == true)  
                        {
                            query += "  and isnull(t.ReqApproveStage,0)=isnull(rh.ReqApproveStage,0)-1";
                        }
                        
                        // A priority of "0" adds no condition; any other value must match the
                        // Priority column exactly.
                        if (prio != "0")
                        {
                            query = query + " and Priority ='" + prio + "'";
                        }
                        // The status filter reads the forward record's ActionStatus, with a
                        // missing record counted as 0. Without a selection, statuses 0 and 1 are
                        // both allowed.
                        if (statusbased != "")
                        {
                            query = query + " and ISNULL(fd.ActionStatus,0) in('" + statusbased + "')";
                        }
                        else
                        {
                            query += " and ISNULL(fd.ActionStatus,0) in('0','1')";
                        }
                        // When cb_finallyCom is ticked, only letters whose finalcompletioncheck is
                        // '1' are kept.
                        if (cb_finallyCom.Checked == true)
                        {
                            query += " and finalcompletioncheck='1'";
                        }
                        query += " order by TapalInwardDate";
                        // A second SELECT is appended to form a two-statement batch. Its rows
                        // become ds.Tables[1], which the row loop filters to find each letter's
                        // attachment.
                        query = query + " select * from lettertbl where Memtype='4'";
                        // These popup controls are hidden for hierarchy results, whichever mode is
                        // active; the two blocks below then adjust them by mode.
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
                        // In approval mode the receive-person, view date and time, and go/exit
                        // controls are hidden as well, so the popup offers no action.
                        if (inout == "1")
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
                        // In request mode the receive-person and question controls are shown, and
                        // the popup's go button is relabelled "Forward".
                        if (inout == "0")
                        {
                            txt_viewdetails4.Visible = true;
                            txt_receiveperson.Visible = true;
                            btn_question.Visible = true;
                            btn_received_question.Visible = true;
                            lbl_receiveperson.Visible = true;
                            lbl_persnname.Visible = true;
                            btn_pop1go.Text = "Forward";
                        }
                    }
                    else if (inout == "1")
                    {
                        // Staff with no hierarchy entry in approval mode see only letters already
                        // approved (ReqAppStatus 1) that have a forward record naming them. The
                        // forward details are inner-joined here, so letters without such a record
                        // are left out. This select also returns stage, status, approver and
                        // datetime columns that the other queries lack.
                        query = " select distinct  ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,ViewStatus,t.BankCode,BranchName,MoveTo,ActionDesc,TapalCode,fd.ActionStatus,ForwardPerson,agreestatus,DDNo,FromName,TapalMovementsID,ToDeptCode,CONVERT(VARCHAR(11),TapalInwardTime,108) as TapalInwardTime,ToCCDeptCode,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,individual_code,ccindividual_code,RefNo,TapalSubject,type,PaymentType,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,Paymentamount,Priority,TapalType,TapalType,isnull(t.ReqApproveStage,0)ReqApproveStage ,isnull(t.ReqAppStatus,0)ReqAppStatus , isnull(t.ReqApprovedStaffAppNo,0)ReqApprovedStaffAppNo,datetime from TapalInward t,staffmaster s,hr_privilege hr,letterForwardDetails fd where fd.tapalmovementid=t.tapalmovementsid and TapalInwardDate between '" + dt1.ToString("MM/dd/yyyy") + "' and '" + dt2.ToString("MM/dd/yyyy") + "' and MemType ='" + mem + "' and type='" + tt + "' and hr.dept_code=t.ToDeptCode and isnull(t.ReqAppStatus,0)=1 and fd.forwardperson in('" + staffcodesession + "')";
                        if (prio != "0")
                        {
                            query = query + " and Priority ='" + prio + "'";
                        }
                        if (statusbased != "")
                        {
                            query = query + " and ISNULL(fd.ActionStatus,0) in('" + statusbased + "')";
                        }
                        else
                        {
                            query += " and ISNULL(fd.ActionStatus,0) in('0','1')";
                        }
                        query += " order by TapalInwardDate";
                        query = query + " select * from lettertbl where Memtype='4'";
                        // In this branch the receive-person and question controls are hidden,
                        // because the listed letters are already approved.
                        txt_viewdetails4.Visible = false;
                        txt_receiveperson.Visible = false;
                        btn_question.Visible = false;
                        btn_received_question.Visible = false;
                        lbl_receiveperson.Visible = false;
                        lbl_persnname.Visible = false;
                    }
                }
                else
                {
                    // Without a session staff code, no staff or hierarchy condition is added. The
                    // status filter reads the letter's own ActionStatus, and statusbased is used
                    // as it stands, even when empty.
                    query = "select distinct ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,ViewStatus,DDNo,FromName,MoveTo,t.BankCode,BranchName,ToDeptCode,TapalCode,PaymentType,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,Paymentamount,TapalMovementsID,ActionDesc,t.ActionStatus,fd.ForwardPerson,fd.agreestatus,CONVERT(VARCHAR(11),TapalInwardTime,108) as TapalInwardTime,ToCCDeptCode,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,individual_code,ccindividual_code,RefNo,type,TapalSubject,Priority,TapalType from TapalInward t left join letterForwardDetails fd on fd.tapalmovementid=t.tapalmovementsid,Registration r,staffmaster s where TapalInwardDate between '" + dt1.ToString("MM/dd/yyyy") + "' and '" + dt2.ToString("MM/dd/yyyy") + "'  and  MemType ='" + mem + "' and type='" + tt + "'  and ISNULL(t.ActionStatus,0) in('" + statusbased + "') order by TapalInwardDate";
                    query = query + " select * from lettertbl where Memtype='4'";
                }
            }
            // The time-based search is a separate block, but only one of the two blocks can run.
            // Each of its four queries adds TapalInwardTime between fromtime and totime to the
            // date range.
            if (cbtimebased.Checked == true)
            {
                // With a priority chosen, that priority is matched exactly; the else block below
                // builds the same queries without the priority condition.
                if (prio != "0")
                {
                    if (Session["Staff_Code"] != null && Session["Staff_Code"] != "")
                    {
                        // staffcodematch builds one condition for individual_code and one for
                        // ccindividual_code, using the session Staff_Code. A letter is kept when
                        // the staff member is either a direct or a copied recipient.
                        query = "select distinct ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,Convert(varchar(11),TapalInwardTime,103) as Tapaltime,ViewStatus,t.BankCode,BranchName,DDNo,FromName,MoveTo,TapalCode,ToDeptCode,PaymentType,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,Paymentamount,TapalMovementsID,ActionDesc,t.ActionStatus,fd.ForwardPerson,fd.agreestatus,CONVERT(VARCHAR(11),TapalInwardTime,108) as TapalInwardTime,ToCCDeptCode,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,individual_code,ccindividual_code,RefNo,type,TapalSubject,Priority,TapalType from TapalInward t left join letterForwardDetails fd on fd.tapalmovementid=t.tapalmovementsid,Registration r,staffmaster s where TapalInwardDate between '" + dt1.ToString("MM/dd/yyyy") + "' and '" + dt2.ToString("MM/dd/yyyy") + "' and TapalInwardTime between '" + fromtime + "' and '" + totime + "' and  MemType ='" + mem + "' and type='" + tt + "' and Priority='" + prio + "' and (" + staffcodematch("individual_code", Convert.ToString(Session["Staff_Code"])) + " or " + staffcodematch("ccindividual_code", Convert.ToString(Session["Staff_Code"])) + ") and ISNULL(t.ActionStatus,0) in('" + statusbased + "') order by TapalInwardDate";
                        query = query + " select * from lettertbl where Memtype='4'";
                    }
                    else
                    {
                        // Without a session staff code the time-based query drops the recipient
                        // condition and keeps the date, time, type, priority and status filters.
                        query = "select distinct ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,Convert(varchar(11),TapalInwardTime,103) as Tapaltime,ViewStatus,DDNo,FromName,MoveTo,t.BankCode,BranchName,TapalCode,ToDeptCode,PaymentType,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,Paymentamount,TapalMovementsID,ActionDesc,t.ActionStatus,fd.ForwardPerson,fd.agreestatus,CONVERT(VARCHAR(11),TapalInwardTime,108) as TapalInwardTime,ToCCDeptCode,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,individual_code,ccindividual_code,RefNo,type,TapalSubject,Priority,TapalType from TapalInward t left join letterForwardDetails fd on fd.tapalmovementid=t.tapalmovementsid,Registration r,staffmaster s where TapalInwardDate between '" + dt1.ToString("MM/dd/yyyy") + "' and '" + dt2.ToString("MM/dd/yyyy") + "' and TapalInwardTime between '" + fromtime + "' and '" + totime + "' and  MemType ='" + mem + "' and type='" + tt + "' and Priority='" + prio + "' and ISNULL(t.ActionStatus,0) in('" + statusbased + "') order by TapalInwardDate";
                        query = query + " select * from lettertbl where Memtype='4'";
                    }
                }
                else
                {
                    if (Session["Staff_Code"] != null && Session["Staff_Code"] != "")
                    {
                        // This is the same recipient-limited, time-based query as above, but with
                        // no priority condition, for when the priority dropdown is "0".
                        query = "select distinct ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,Convert(varchar(11),TapalInwardTime,103) as Tapaltime,ViewStatus,t.BankCode,BranchName,DDNo,FromName,MoveTo,TapalCode,ToDeptCode,PaymentType,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,Paymentamount,TapalMovementsID,ActionDesc,t.ActionStatus,fd.ForwardPerson,fd.agreestatus,CONVERT(VARCHAR(11),TapalInwardTime,108) as TapalInwardTime,ToCCDeptCode,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,individual_code,ccindividual_code,RefNo,type,TapalSubject,Priority,TapalType from TapalInward t left join letterForwardDetails fd on fd.tapalmovementid=t.tapalmovementsid,Registration r,staffmaster s where TapalInwardDate between '" + dt1.ToString("MM/dd/yyyy") + "' and '" + dt2.ToString("MM/dd/yyyy") + "' and TapalInwardTime between '" + fromtime + "' and '" + totime + "' and  MemType ='" + mem + "' and type='" + tt + "' and (" + staffcodematch("individual_code", Convert.ToString(Session["Staff_Code"])) + " or " + staffcodematch("ccindividual_code", Convert.ToString(Session["Staff_Code"])) + ") and ISNULL(t.ActionStatus,0) in('" + statusbased + "') order by TapalInwardDate";
                        query = query + " select * from lettertbl where Memtype='4'";
                    }
                    else
                    {
                        // This is the widest time-based query: no priority and no recipient
                        // condition, only the date, time, member type, direction and status
                        // filters.
                        query = "select distinct ResponseStaff,CONVERT(VARCHAR(11),ActionDate,103) as ActionDate,Convert(varchar(11),TapalInwardTime,103) as Tapaltime,ViewStatus,DDNo,FromName,MoveTo,t.BankCode,BranchName,TapalCode,ToDeptCode,PaymentType,DDName,CONVERT(VARCHAR(11),DDDate,103) as DDDate,Paymentamount,TapalMovementsID,ActionDesc,t.ActionStatus,fd.ForwardPerson,fd.agreestatus,CONVERT(VARCHAR(11),TapalInwardTime,108) as TapalInwardTime,ToCCDeptCode,CONVERT(VARCHAR(11),TapalInwardDate,103) as TapalInwardDate,individual_code,ccindividual_code,RefNo,type,TapalSubject,Priority,TapalType from TapalInward t left join letterForwardDetails fd on fd.tapalmovementid=t.tapalmovementsid,Registration r,staffmaster s where TapalInwardDate between '" + dt1.ToString("MM/dd/yyyy") + "' and '" + dt2.ToString("MM/dd/yyyy") + "' and TapalInwardTime between '" + fromtime + "' and '" + totime + "' and  MemType ='" + mem + "' and type='" + tt + "'  and ISNULL(t.ActionStatus,0) in('" + statusbased + "') order by TapalInwardDate"; 
                        query = query + " select * from lettertbl where Memtype='4'";
                    }
                }
            }
            // query stays empty in one case only: no time filter, a session staff code, no
            // hierarchy entry, and request mode. The user then sees the "Kindly Select All List"
            // message instead of a grid.
            if (query == "")
            {
                Fpspread4.Sheets[0].Visible = false;
                lbl_err_comp.Visible = true;
                lbl_err_comp.Text = "Kindly Select All List ";
                div_report.Visible = false;
                btn_del_stud.Visible = false;
            }

            else if (query != "")
            {
                // select_method runs the whole batch as text with the shared parameter table hat.
                // The resulting DataSet is kept in the page field ds, which other handlers of this
                // page can read.
                ds = d2.select_method(query, hat, "Text");
                // An empty first result set hides the grid, the report panel, the header filter
                // and column order panels, and the delete button. The no-records text goes in
                // lbl_err_comp.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    Fpspread4.Sheets[0].Visible = false;
                    Fpspread4.Visible = false;
                    lbl_err_comp.Visible = true;
                    lbl_err_comp.Text = "No Records Found";
                    div_report.Visible = false;
                    pheaderfilter2.Visible = false;
                    pcolumnorder2.Visible = false;
                    btn_del_stud.Visible = false;
                }
                else if (ds.Tables[0].Rows.Count > 0)
                {
                    lbl_err_comp.Visible = false;
                    // Each ticked item adds a header-text to column-name entry to hat3, and its
                    // text is appended to ItemList_comp once. The list therefore keeps the order
                    // in which headers are met, and that order becomes the order of the grid
                    // columns.
                    for (int j = 0; j < cblcolumnorder2.Items.Count; j++)
                    {
                        if (cblcolumnorder2.Items[j].Selected == true)
                        {
                            hat3.Add(cblcolumnorder2.Items[j].Text, cblcolumnorder2.Items[j].Value);
                            string value1 = cblcolumnorder2.Items[j].Text;
                            if (!ItemList_comp.Contains(value1))
                            {
                                ItemList_comp.Add(cblcolumnorder2.Items[j].Text);
                            }
                            // tborder2 is rebuilt from the whole list each time and numbers every
                            // entry. For example, the list A, B gives the text "A(1)  B(2)  ".
                            tborder2.Text = "";
                            for (int i = 0; i < ItemList_comp.Count; i++)
                            {
                                tborder2.Text = tborder2.Text + ItemList_comp[i].ToString();
                                tborder2.Text = tborder2.Text + "(" + (i + 1).ToString() + ")  ";
                            }
                        }
                        // The first column-order item is disabled on every pass, so the user
                        // cannot untick it in later searches.
                        cblcolumnorder2.Items[0].Enabled = false;
                    }
                    // When no column was ticked, the first three items are ticked and handled as
                    // if the user had chosen them, so the grid always has some data columns.
                    if (ItemList_comp.Count == 0)
                    {
                         for (int j = 0;  j < 3; j++)
                    {
                        cblcolumnorder2.Items[j].Selected = true;
                        hat3.Add(cblcolumnorder2.Items[j].Text, cblcolumnorder2.Items[j].Value);
                            string value1 = cblcolumnorder2.Items[j].Text;
                            if (!ItemList_comp.Contains(value1))
                            {
                                ItemList_comp.Add(cblcolumnorder2.Items[j].Text);
                            }
                            tborder2.Text = "";
                            for (int i = 0; i < ItemList_comp.Count; i++)
                            {
                                tborder2.Text = tborder2.Text + ItemList_comp[i].ToString();
                                tborder2.Text = tborder2.Text + "(" + (i + 1).ToString() + ")  ";
                            }
                    }
                    }
                    // Columns 0 to 2 are fixed as S.No, Attachment and View Details. Chosen data
                    // columns start at index 3, which is why header1 below starts at 2 and is
                    // increased before each write.
                    Fpspread4.Sheets[0].ColumnHeader.RowCount = 1;
                    Fpspread4.Sheets[0].ColumnCount = 3;
                    Fpspread4.Sheets[0].ColumnHeader.Cells[0, 0].Text = "S.No";
                    Fpspread4.Sheets[0].ColumnHeader.Cells[0, 0].Font.Bold = true;
                    Fpspread4.Sheets[0].ColumnHeader.Cells[0, 0].Font.Name = "Book Antiqua";
                    Fpspread4.Sheets[0].ColumnHeader.Cells[0, 0].Font.Size = FontUnit.Medium;
                    Fpspread4.Sheets[0].ColumnHeader.Cells[0, 0].HorizontalAlign = HorizontalAlign.Center;
                    Fpspread4.Sheets[0].ColumnHeader.Cells[0, 1].Text = "Attachment";
                    Fpspread4.Sheets[0].ColumnHeader.Cells[0, 1].Font.Bold = true;
                    Fpspread4.Sheets[0].ColumnHeader.Cells[0, 1].Font.Name = "Book Antiqua";
                    Fpspread4.Sheets[0].ColumnHeader.Cells[0, 1].Font.Size = FontUnit.Medium;
                    Fpspread4.Sheets[0].ColumnHeader.Cells[0, 1].HorizontalAlign = HorizontalAlign.Center;
                    Fpspread4.Sheets[0].ColumnHeader.Cells[0, 2].Text = "View Details";
                    Fpspread4.Sheets[0].ColumnHeader.Cells[0, 2].Font.Bold = true;
                    Fpspread4.Sheets[0].ColumnHeader.Cells[0, 2].Font.Name = "Book Antiqua";
                    Fpspread4.Sheets[0].ColumnHeader.Cells[0, 2].Font.Size = FontUnit.Medium;
                    Fpspread4.Sheets[0].ColumnHeader.Cells[0, 2].HorizontalAlign = HorizontalAlign.Center;
                    StyleInfo darkstyle = new StyleInfo();
                    darkstyle.Font.Size = 13;
                    darkstyle.Font.Name = "Book Antiqua";
                    darkstyle.Font.Bold = true;
                    darkstyle.HorizontalAlign = HorizontalAlign.Center;
                    darkstyle.ForeColor = Color.Black;
                    darkstyle.BackColor = Color.AliceBlue;
                    Fpspread4.Sheets[0].PageSize = Fpspread4.Sheets[0].RowCount;
                    // Each chosen header adds one column at the end and writes the header text
                    // into the single column-header row. The grid column order therefore follows
                    // ItemList_comp.
                    for (int r = 0; r < ItemList_comp.Count; r++)
                    {
                        Fpspread4.Sheets[0].ColumnCount++;
                    Fpspread4.Sheets[0].ColumnHeader.Cells[Fpspread4.Sheets[0].ColumnHeader.RowCount - 1, Fpspread4.Sheets[0].ColumnCount - 1].Text = ItemList_comp[r].ToString();
                    Fpspread4.Sheets[0].ColumnHeader.Cells[Fpspread4.Sheets[0].ColumnHeader.RowCount - 1, Fpspread4.Sheets[0].ColumnCount - 1].Font.Name = "Book Antiqua";
                    Fpspread4.Sheets[0].ColumnHeader.Cells[Fpspread4.Sheets[0].ColumnHeader.RowCount - 1, Fpspread4.Sheets[0].ColumnCount - 1].Font.Bold = true;
                    Fpspread4.Sheets[0].ColumnHeader.Cells[Fpspread4.Sheets[0].ColumnHeader.RowCount - 1, Fpspread4.Sheets[0].ColumnCount - 1].Font.Size = System.Web.UI.WebControls.FontUnit.Medium;
                    }
                    // Rows are cleared again before filling, so the body always matches the
                    // current result set.
                    Fpspread4.Sheets[0].RowCount = 0;
                    DataView dv = new DataView();
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // The serial number comes from the page field count, which is increased
                        // for each row. The TapalMovementsID is kept in the serial cell's Tag so
                        // the letter can be found from the grid row.
                        Fpspread4.Sheets[0].RowCount++;
                        count = count + 1;
                        string ActionDesc = string.Empty;
                        // The local named ActionDesc is filled from the ForwardPerson column. It
                        // is stored in the Attachment cell's Tag, and replaced there by a file id
                        // when an attachment row is found.
                        ActionDesc = Convert.ToString(ds.Tables[0].Rows[i]["ForwardPerson"]);
                        Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, 0].Text = count.ToString();
                        Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, 0].Tag = Convert.ToString(ds.Tables[0].Rows[i]["TapalMovementsID"]);
                        Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
                        Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, 0].Font.Name = "Book Antiqua";
                        Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, 0].Font.Size = FontUnit.Medium;

                        // ViewStatus colours the three fixed cells first; agreestatus 1 or 2 is
                        // checked afterwards, so its colour wins when both apply.
                        string viewstatus = Convert.ToString(ds.Tables[0].Rows[i]["ViewStatus"]);
                        string agreestatus = Convert.ToString(ds.Tables[0].Rows[i]["agreestatus"]);
                        //>>>>>>>>loading colur
                        if (viewstatus == "True")
                        {
                            Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, 0].BackColor = System.Drawing.ColorTranslator.FromHtml("#F0A3CC");
                            Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, 1].BackColor = System.Drawing.ColorTranslator.FromHtml("#F0A3CC");
                            Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, 2].BackColor = System.Drawing.ColorTranslator.FromHtml("#F0A3CC");
                        }
                        if (agreestatus == "1")
                        {
                            Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, 0].BackColor = System.Drawing.ColorTranslator.FromHtml("#7FFFD4");
                            Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, 1].BackColor = System.Drawing.ColorTranslator.FromHtml("#7FFFD4");
                            Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, 2].BackColor = System.Drawing.ColorTranslator.FromHtml("#7FFFD4");
                        }
                        if (agreestatus == "2")
                        {
                            Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, 0].BackColor = System.Drawing.ColorTranslator.FromHtml("#CD5C5C");
                            Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, 1].BackColor = System.Drawing.ColorTranslator.FromHtml("#CD5C5C");
                            Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, 2].BackColor = System.Drawing.ColorTranslator.FromHtml("#CD5C5C");

                        }

                        // Every row gets a "View" push button in column 2, whatever its data.
                        FarPoint.Web.Spread.ButtonCellType btn = new FarPoint.Web.Spread.ButtonCellType();

                        btn.Text = "View";
                        Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, 2].CellType = btn;
                        Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, 1].Tag = ActionDesc;
                        Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, 2].HorizontalAlign = HorizontalAlign.Center;
                        Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, 2].Font.Name = "Book Antiqua";
                        Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, 2].Font.Size = FontUnit.Medium;
                        string hh = d2.GetFunction("select FromName  from TapalInward  where FromName='" + Convert.ToString(ds.Tables[0].Rows[i]["FromName"]).Replace("'", "''") + "'");
                        // TapalInwardDate was returned with SQL style 103 (dd/mm/yyyy). It is
                        // reordered and parsed here, then formatted as MM/dd/yyyy so it can be
                        // compared with the date column of the attachment table.
                        string recipentdate = Convert.ToString(ds.Tables[0].Rows[i]["TapalInwardDate"]);
                        string tapalmovementid = Convert.ToString(ds.Tables[0].Rows[i]["TapalMovementsID"]);
                        string[] fromdate1 = recipentdate.Split('/');
                        DateTime dt12 = new DateTime();
                        dt12 = Convert.ToDateTime(fromdate1[1] + '/' + fromdate1[0] + '/' + fromdate1[2]);
                        // The attachment lookup runs only when the second result set has rows;
                        // otherwise the Attachment cell keeps the forward-person tag and stays an
                        // ordinary cell.
                        if (ds.Tables[1].Rows.Count > 0)
                        {
                            // The RowFilter is set on the table's DefaultView, and dv points at
                            // that same view, so dv sees only the rows of this letter on that
                            // date. A new filter on the next row replaces this one.
                            DataView dpv = ds.Tables[1].DefaultView;
                            dpv.RowFilter = "TapalInwardFk='" + tapalmovementid + "' and date='" + dt12.ToString("MM/dd/yyyy") + "'";
                            dv = ds.Tables[1].DefaultView;
                            if (dv.Count > 0)
                            {
                                // When a match exists, the first matching row's filename becomes
                                // the push-button text and its fileid goes into the Tag. When
                                // there is none, the Attachment cell is locked.
                                string deptcode = Convert.ToString(dv[0]["filename"]);
                                Fpspread4.ActiveSheetView.Cells[Fpspread4.Sheets[0].RowCount - 1, 1].CellType = new FarPoint.Web.Spread.ButtonCellType("OneCommand", FarPoint.Web.Spread.ButtonType.PushButton, deptcode);
                                Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, 1].Text = deptcode;
                                Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, 1].Tag = Convert.ToString(dv[0]["fileid"]);
                            }
                            else
                            {
                                Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, 1].Locked = true;
                            }
                        }
                        // The lookup results below are reset for each row. Each chosen column
                        // writes only the local that matches its own name, so one row's names do
                        // not carry over to the next.
                        int header1 = 2;
                        string inouttype = "";
                        string moveto = "";
                        string deptname = "";
                        string ccdeptname = "";
                        string staffname = "";
                        string ccstaffname = "";
                        string priority = "";
                        string doctype = "";
                        string actionstatus = "";
                        string actiondesc = "";
                        string responsestaff = "";
                        string paymentype = "";
                        string bankname = "";
                        string forwardperson = "";
                        // hat3 maps a header's text to a result column name. That column must
                        // exist in the select list of the query that ran, or the row lookup throws
                        // and the whole search ends in showsearcherror.
                        if (ItemList_comp.Count > 0 && hat3.Count > 0)
                        {
                            for (int hd = 0; hd < ItemList_comp.Count; hd++)
                            {


                                string value = ItemList_comp[hd].ToString();
                                string name = hat3[value].ToString();
                                string col_value = ds.Tables[0].Rows[i][name].ToString();

                                // For staff-code columns, "0" or an empty value gives an empty
                                // name; any other value is resolved through getstaffname.
                                if (name == "ResponseStaff")
                                {
                                    if (col_value == "0" || col_value == "")
                                    {
                                        responsestaff = "";
                                    }
                                    else
                                    {
                                        responsestaff = getstaffname(col_value);
                                    }
                                }

                                if (name == "ActionDesc")
                                {
                                    if (col_value == "" || col_value == "0")
                                    {
                                        actiondesc = "";
                                    }
                                    else
                                    {
                                        actiondesc = getactiondesc(col_value);
                                    }
                                }
                                // Any non-empty bank code is resolved with gettextbank; there is
                                // no special case for "0" here.
                                if (name == "BankCode")
                                {
                                    if (col_value != "")
                                    {
                                        bankname = gettextbank(col_value);
                                    }
                                    else
                                    {
                                        bankname = "";
                                    }
                                }
                                // Status text: "0" or empty shows Pending, "1" shows Completed,
                                // and any other code leaves the text empty.
                                if (name == "ActionStatus")
                                {
                                    if (col_value == "0" || col_value == "")
                                    {
                                        actionstatus = "Pending";
                                    }
                                    if (col_value == "1")
                                    {
                                        actionstatus = "Completed";
                                    }
                                }
                                if (name == "ForwardPerson")
                                {
                                    if (col_value == "0" || col_value == "")
                                    {
                                        forwardperson = "";
                                    }
                                    else
                                    {
                                        forwardperson = getstaffname(col_value);
                                    }
                                }

                                // Payment codes are trimmed first: "0" shows Cheque, "1" shows DD,
                                // and anything else is blank.
                                if (name == "PaymentType")
                                {
                                    if (col_value.Trim() == "0")
                                    {
                                        paymentype = "Cheque";
                                    }
                                    else if (col_value.Trim() == "1")
                                    {
                                        paymentype = "DD";
                                    }
                                    else
                                    {
                                        paymentype = "";
                                    }
                                }
                                // MoveTo codes 1, 2 and 3 show Department, Individual, or both.
                                // Other codes leave moveto empty.
                                if (name == "MoveTo")
                                {
                                    if (col_value == "1")
                                    {
                                        moveto = "Department";
                                    }
                                    if (col_value == "2")
                                    {
                                        moveto = "Individual";
                                    }
                                    if (col_value == "3")
                                    {
                                        moveto = "Department and Individual";
                                    }
                                }

                                // Department columns can hold comma-separated codes. One code is
                                // looked up directly; several are passed to getnames together with
                                // getdepartment. For example, "5,7" leads to one lookup for each
                                // code.
                                if (name == "ToDeptCode")
                                {
                                    if (col_value.Trim() == "0" || col_value.Trim() == "")
                                    {
                                        deptname = "";
                                    }
                                    else
                                    {
                                        string[] valuesplit = col_value.Split(',');
                                        if (valuesplit.Length == 1)
                                        {
                                            deptname = getdepartment(col_value);
                                        }
                                        else
                                        {
                                            deptname = getnames(valuesplit, getdepartment);
                                        }
                                    }
                                }
                                if (name == "ToCCDeptCode")
                                {
                                    if (col_value.Trim() == "0" || col_value.Trim() == "")
                                    {
                                        ccdeptname = "";
                                    }
                                    else
                                    {
                                        string[] valuesplit = col_value.Split(',');
                                        if (valuesplit.Length == 1)
                                        {
                                            ccdeptname = getdepartment(col_value);
                                        }
                                        else
                                        {
                                            ccdeptname = getnames(valuesplit, getdepartment);
                                        }
                                    }
                                }
                                // Recipient and copy-recipient codes follow the same
                                // single-or-list rule as departments, but use getstaffname as the
                                // lookup.
                                if (name == "individual_code")
                                {
                                    if (col_value.Trim() == "0" || col_value.Trim() == "")
                                    {
                                        staffname = "";
                                    }
                                    else
                                    {
                                        string[] valuesplit = col_value.Split(',');
                                        if (valuesplit.Length == 1)
                                        {
                                            staffname = getstaffname(col_value);
                                        }
                                        else
                                        {
                                            staffname = getnames(valuesplit, getstaffname);
                                        }
                                    }
                                }
                                if (name == "ccindividual_code")
                                {
                                    if (col_value.Trim() == "0" || col_value.Trim() == "")
                                    {
                                        ccstaffname = "";
                                    }
                                    else
                                    {
                                        string[] valuesplit = col_value.Split(',');
                                        if (valuesplit.Length == 1)
                                        {
                                            ccstaffname = getstaffname(col_value);
                                        }
                                        else
                                        {
                                            ccstaffname = getnames(valuesplit, getstaffname);
                                        }
                                    }
                                }

                                // A priority of "0" is shown blank; any other value, even an empty
                                // one, goes to getpriority.
                                if (name == "Priority")
                                {
                                    if (col_value.Trim() == "0")
                                    {
                                        priority = "";
                                    }
                                    else
                                    {
                                        priority = getpriority(col_value);
                                    }
                                }
                                // Document type "0" is shown blank; every other code is resolved
                                // through gettapaltype.
                                if (name == "TapalType")
                                {
                                    if (col_value.Trim() == "0")
                                    {
                                        doctype = "";
                                    }
                                    else
                                    {
                                        doctype = gettapaltype(col_value);
                                    }
                                }
                                // The type column arrives as a bit, so its text is "False" or
                                // "True"; "False" is shown as IN.
                                if (name == "type")
                                {
                                    if (col_value == "False")
                                    {
                                        inouttype = "IN";
                                    }
                                }
                                if (col_value == "True")
                                {
                                    inouttype = "OUT";
                                }
                                // header1 is increased before the write, so the first chosen
                                // column goes to index 3, just after the three fixed columns.
                                header1++;
                                FarPoint.Web.Spread.TextCellType textType = new FarPoint.Web.Spread.TextCellType();
                                Fpspread4.Sheets[0].Columns[2].CellType = textType;


                                // Columns that hold codes show the translated local from above.
                                // Each branch also sets the width of the whole column, so the last
                                // row written decides it.
                                if (name == "MoveTo")
                                {
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Text = moveto;
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Column.Width = 200;
                                }

                                else if (name == "ResponseStaff")
                                {
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Text = responsestaff;
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Column.Width = 200;
                                }
                                else if (name == "ActionDesc")
                                {
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Text = actiondesc;
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Column.Width = 100;

                                }

                                else if (name == "BankCode")
                                {
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Text = bankname;
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Column.Width = 200;
                                }
                                
                                else if (name == "PaymentType")
                                {
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Text = paymentype;
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Column.Width = 100;
                                }
                                else if (name == "ActionStatus")
                                {
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Text = actionstatus;
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Column.Width = 100;
                                }
                                else if (name == "ToDeptCode")
                                {
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Text = deptname;
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Column.Width = 350;
                                }
                                else if (name == "ToCCDeptCode")
                                {
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Text = ccdeptname;
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Column.Width = 350;
                                }
                                else if (name == "individual_code")
                                {
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Text = staffname;
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Column.Width = 350;
                                }
                                else if (name == "ccindividual_code")
                                {
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Text = ccstaffname;
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Column.Width = 350;
                                }
                                else if (name == "Priority")
                                {
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Text = priority;
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Column.Width = 150;
                                }
                                else if (name == "TapalType")
                                {
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Text = doctype;
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Column.Width = 150;
                                }
                                else if (name == "type")
                                {
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Text = inouttype;
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Column.Width = 50;
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].HorizontalAlign = HorizontalAlign.Center;
                                }
                                else if (name == "ForwardPerson")
                                {
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Text = forwardperson;
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Column.Width = 200;
                                }
                                else if (name == "TapalCode")
                                {
                                    // TapalCode is copied from the row unchanged, with no lookup.
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Text = ds.Tables[0].Rows[i][name].ToString();
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Column.Width = 200;
                                }
                                else if (name == "DateTime")
                                {
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Text = ds.Tables[0].Rows[i][name].ToString();
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Column.Width = 200;
                                }

                                else
                                {
                                    // Any column not handled by name is copied as raw text. RefNo
                                    // is centred and all others are left-aligned; dates get width
                                    // 100, times 70, and the rest 150.
                                    if (name == "RefNo")
                                    {
                                        Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].HorizontalAlign = HorizontalAlign.Center;
                                    }
                                    else
                                    {
                                        Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].HorizontalAlign = HorizontalAlign.Left;
                                    }
                                    if (name == "TapalInwardDate")
                                    {
                                        Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Column.Width = 100;
                                    }
                                    else if (name == "TapalInwardTime")
                                    {
                                        Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Column.Width = 70;
                                    }
                                    else
                                    {
                                        Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Column.Width = 150;
                                    }
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Text = ds.Tables[0].Rows[i][name].ToString();
                                }
                                // The font is set on each data cell, and the whole column is
                                // locked, so data cells cannot be edited in the grid.
                                Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Font.Name = "Book Antiqua";
                                Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Font.Size = FontUnit.Medium;
                                Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].Column.Locked = true;
                                //>>>>>>>>loading colur
                                string cellviewstatus = Convert.ToString(ds.Tables[0].Rows[i]["ViewStatus"]);
                                string cellagreestatus = Convert.ToString(ds.Tables[0].Rows[i]["agreestatus"]);
                                if (cellviewstatus == "True")
                                {
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].BackColor = System.Drawing.ColorTranslator.FromHtml("#F0A3CC");
                                }
                                if (cellagreestatus == "1")
                                {
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].BackColor = System.Drawing.ColorTranslator.FromHtml("#7FFFD4");
                                }
                                if (cellagreestatus == "2")
                                {
                                    Fpspread4.Sheets[0].Cells[Fpspread4.Sheets[0].RowCount - 1, header1].BackColor = System.Drawing.ColorTranslator.FromHtml("#CD5C5C");

                                }

                            }
                        }
                    }

                    // PageSize is set to the final row count, so all results show on one page
                    // without paging.
                    Fpspread4.Sheets[0].PageSize = Fpspread4.Sheets[0].RowCount;
                    Fpspread4.Visible = true;
                    btn_del_stud.Visible = true;
                    pheaderfilter2.Visible = true;
                    pcolumnorder2.Visible = true;
                    // The grid is 900 pixels wide when CheckBox_column2 is ticked and 600
                    // otherwise; the height is 400 either way.
                    if (CheckBox_column2.Checked == true)
                    {
                        Fpspread4.Width = 900;
                        Fpspread4.Height = 400;
                    }
                    else
                    {
                        Fpspread4.Width = 600;
                        Fpspread4.Height = 400;
                    }
                    Fpspread4.Visible = true;
                    div_report.Visible = true;
                }
            }

            // The company panel is shown and every other search panel is hidden. This runs whether
            // or not records were found, but not after an exception.
            div_company.Visible = true;
            div_student.Visible = false;
            div_staff.Visible = false;
            div_parent.Visible = false;
            div_individual.Visible = false;
            div_mag.Visible = false;
            div_others.Visible = false;
            div_all.Visible = false;

        }

        catch (Exception ex)
        {
            // showsearcherror receives the company panel, grid and error label, so a failure is
            // reported in the panel that was being filled.
            showsearcherror(ex, div_company, Fpspread4, lbl_err_comp);
        }
    }
    #endregion
};
