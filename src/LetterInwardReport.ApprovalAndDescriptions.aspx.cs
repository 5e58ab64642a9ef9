/*
 * Records actions on inward letters and maintains the two status lists that the actions pick from.
 * Saving first takes the selected letter's movement id from the grid named by ViewState["staff"].
 * It then does one of two things. If the letter's department has an approver row in
 * RQ_RequestHierarchy for the next stage, the letter moves one stage along that chain. If it has
 * none, the save records the current staff member's reply on their letterForwardDetails row. The
 * other handlers add and remove the action-status and document-status values in CO_MasterValues,
 * rebind the two drop-downs through loaddesc and loaddesc1, and show or hide the popups. All of
 * them reach the database through d2 and share the page-level ds DataSet, which loaddesc and
 * loaddesc1 replace.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Web.Services;


public partial class LetterInwardReport : System.Web.UI.Page
{
    public void btn_popsave_Click(object sender, EventArgs e)
    {
       try
       {
            string forwardcode = string.Empty;
            string Receivedcode = string.Empty;
            string movementid = string.Empty;
            string valgrid1 = string.Empty;
            string dt = string.Empty;
            #region 
            // ViewState["staff"] picks the grid the user is working in. Column 0's tag holds the
            // TapalMovementsID, and column 1's tag holds the staff value later matched against
            // ForwardPerson. Any value other than 1, 2, 4, 7 or 9 leaves both strings empty.
            if (Convert.ToString(ViewState["staff"]) == "1")
            {
                string activerow = "";
                // ActiveRow is the row of the grid's current cell, so the tags are read from
                // whichever row the user last clicked.
                int row =Fpspread1.ActiveSheetView.ActiveRow;
                activerow = row.ToString();

                movementid = Convert.ToString(Fpspread1.Sheets[0].Cells[Convert.ToInt32(activerow), 0].Tag);
                valgrid1 = Convert.ToString(Fpspread1.Sheets[0].Cells[Convert.ToInt32(activerow), 1].Tag);
            }
            if (Convert.ToString(ViewState["staff"]) == "2")
            {
                string activerow = "";
                int row = Fpspread2.ActiveSheetView.ActiveRow;
                activerow = row.ToString();
                movementid = Convert.ToString(Fpspread2.Sheets[0].Cells[Convert.ToInt32(activerow), 0].Tag);
                valgrid1 = Convert.ToString(Fpspread2.Sheets[0].Cells[Convert.ToInt32(activerow), 1].Tag);
            }
            if (Convert.ToString(ViewState["staff"]) == "4")
            {
                string activerow = "";
                int row = Fpspread4.ActiveSheetView.ActiveRow;
                activerow = row.ToString();
                movementid = Convert.ToString(Fpspread4.Sheets[0].Cells[Convert.ToInt32(activerow), 0].Tag);
                valgrid1 = Convert.ToString(Fpspread4.Sheets[0].Cells[Convert.ToInt32(activerow), 1].Tag);
            }
            if (Convert.ToString(ViewState["staff"]) == "7")
            {
                string activerow = "";
                int row = Fpspread7.ActiveSheetView.ActiveRow;
                activerow = row.ToString();
                movementid = Convert.ToString(Fpspread7.Sheets[0].Cells[Convert.ToInt32(activerow), 0].Tag);
                valgrid1 = Convert.ToString(Fpspread7.Sheets[0].Cells[Convert.ToInt32(activerow), 1].Tag);
            }
            if (Convert.ToString(ViewState["staff"]) == "9")
            {
                string activerow = "";
                int row = Fpspread9.ActiveSheetView.ActiveRow;
                activerow = row.ToString();
                movementid = Convert.ToString(Fpspread9.Sheets[0].Cells[Convert.ToInt32(activerow), 0].Tag);
                valgrid1 = Convert.ToString(Fpspread9.Sheets[0].Cells[Convert.ToInt32(activerow), 1].Tag);
            }
            #endregion
            DataSet ds1 = new DataSet();
            string ToDeptCode=string.Empty;
            int ApproveStage = 0;
            int nextstage = 0;
            string senderapplid = string.Empty;
            // The two SELECTs go in one batch, so d2 returns two tables. Tables[0] holds the
            // letter's department and stored stage, and Tables[1] holds the appl_id of the
            // logged-in staff member.
            string qry = "select ToDeptCode,ReqApproveStage from TapalInward where TapalMovementsID='" + SqlText(movementid) + "'";
            qry  = qry + " select sm.appl_id from staff_appl_master sm,staffmaster s where sm.appl_no=s.appl_no and staff_code='" + SqlText(staffcodesession) + "'";
            ds1.Clear();
            ds1 = d2.select_method_wo_parameter(qry, "text");
            if (ds1.Tables[0].Rows.Count > 0)
            {
                // TryParse leaves ApproveStage at 0 when the stored stage is null or not numeric,
                // so such a letter is treated as not yet approved at any stage.
                int.TryParse( Convert.ToString(ds1.Tables[0].Rows[0]["ReqApproveStage"]),out ApproveStage);
                ToDeptCode = Convert.ToString(ds1.Tables[0].Rows[0]["ToDeptCode"]);
            }
            if (ds1.Tables[1].Rows.Count > 0)
            {
                senderapplid = Convert.ToString(ds1.Tables[1].Rows[0]["appl_id"]);
            }
            // Both branches come to ApproveStage + 1. For example, a stored 0 gives stage 1 and a
            // stored 2 gives stage 3.
            if (ApproveStage == 0)
                nextstage = 1;
            else
                nextstage = ApproveStage + 1;
            // Tables[0] lists the approvers set up for that stage of request type 12 under the
            // letter's department. That table decides the path below: the approval chain when it
            // has rows, the forwarded reply when it is empty.
            string qryhie = " select ReqApproveStage,RequestType, ReqAppStaffAppNo,ReqAppPriority from RQ_RequestHierarchy where ReqApproveStage='" + nextstage + "'and RequestType=12 and ReqStaffAppNo='" + SqlText(ToDeptCode) + "'" + " select ReqAppPriority from RQ_RequestHierarchy where ReqApproveStage='" + nextstage + "'";
            ds = d2.select_method_wo_parameter(qryhie, "Text");
            DataView dv = new DataView();
            if (ds1.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                string status = string.Empty;
                for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
                {
                    bool insertflag = false;
                    // The date box is read as day/month/year and rebuilt as month/day/year for
                    // ActionDate. Text with fewer than two slashes throws and ends in the catch
                    // block.
                    string[] split = txt_popviewdate.Text.Split(new Char[] { '/' });
                    dt = split[1] + "/" + split[0] + "/" + split[2];
                    string time = txt_viewtime.Text;
                    forwardcode = txt_viewdetails4.Text;
                    Receivedcode = txt_receiveperson.Text;
                    string popdesc1 = ddl_viewdetails1.SelectedItem.Value;
                    string popdesc2 = ddl_viewdetails2.SelectedItem.Value;
                    // Typed staff names become staff codes by exact name match against
                    // staffmaster.
                    string forwardcode1 = d2.GetFunction("select staff_code from staffmaster where staff_name='" + SqlText(forwardcode) + "'");
                    string receiveperson = d2.GetFunction("select staff_code from staffmaster where staff_name='" + SqlText(Receivedcode) + "'");
                    string repuse = d2.GetFunction("select TapalMovementsID from TapalInward where staff_code='" + SqlText(forwardcode1) + "'");
                    dv = ds.Tables[0].DefaultView;
                    // This keeps only the row whose approver is the logged-in staff member, so a
                    // user who is not an approver at this stage saves nothing on this path.
                    dv.RowFilter = "ReqApproveStage='" + nextstage + "' and RequestType=12 and ReqAppStaffAppNo='" + senderapplid + "'";  
                    dv = ds.Tables[0].DefaultView;

                    if (dv.Count > 0)
                    {
                        status = Convert.ToString(dv[0]["ReqAppStaffAppNo"]);

                        // This maps the approver's appl_id back to a staff code. The save goes
                        // ahead only when that code equals staffcodesession.
                        string approverCheck = d2.GetFunction("select staff_code  from staff_appl_master a, staffmaster s where a.appl_no=s.appl_no and appl_id='" + SqlText(status) + "'");
                        if (approverCheck == staffcodesession)
                        {
                            // This stores the chosen action and document status, sets ViewStatus
                            // and SendNote to 1, and moves ReqApproveStage to nextstage.
                            string updentry_1 = "update TapalInward set ActionDesc='" + SqlText(popdesc2) + "',ActionStatus='" + SqlText(popdesc1) + "',ActionDate='" + SqlText(dt) + "',ActionTime='" + SqlText(time) + "',ViewStatus='1',ResponseStaff='" + SqlText(forwardcode1) + "',ReceivedPerson='" + SqlText(receiveperson) + "',SendNote='1',ReqApproveStage='" + nextstage + "' where TapalMovementsID='" + SqlText(movementid) + "'";
                            int update_tapal = d2.update_method_wo_parameter(updentry_1, "Text");
                            if (update_tapal != 0)
                            {
                                insertflag = true;
                            }
                            if (insertflag == true)
                            {
                                imgdiv2.Visible = true;
                                Label1.Text = "Saved Successfully";
                            }
                            // After the update, the letter's stage is compared as text with the
                            // highest stage set up for the department. For example, with stages 1
                            // and 2 configured, a stage-2 approver's save makes both values "2".
                            // The letter is then marked approved (ReqAppStatus 1) and forwarded.
                            string revstage = d2.GetFunction("select ReqApproveStage from TapalInward where TapalMovementsID='" + SqlText(movementid) + "'");
                            string reqstage = d2.GetFunction("select max(ReqApproveStage) from RQ_RequestHierarchy where RequestType='12' and ReqStaffAppNo='" + SqlText(ToDeptCode) + "'");
                            if (revstage == reqstage)
                            {
                                string updentry_2 = "update TapalInward set ReqApproveStage='" + nextstage + "',ReqAppStatus='1',ReqApprovedStaffAppNo='" + SqlText(senderapplid) + "' where TapalMovementsID='" + SqlText(movementid) + "'";
                                int update_tapal2 = d2.update_method_wo_parameter(updentry_2, "Text");
                                if (update_tapal2 != 0)
                                {
                                    insertflag = true;
                                }
                                if (insertflag == true)
                                {
                                    imgdiv2.Visible = true;
                                    Label1.Text = "Saved Successfully";
                                }

                                string descr = txt_viewdetails3.Text;
                                string Times = txt_viewtime.Text;
                                string[] splitnew = txt_popviewdate.Text.Split(new Char[] { '/' });
                                // The rebuilt month/day/year date and the time text are parsed
                                // together with the current culture's rules.
                                DateTime dts = Convert.ToDateTime(splitnew[1] + "/" + splitnew[0] + "/" + splitnew[2] + " " + Times);
                                forwardcode = forwardcode1;
                                Receivedcode = receiveperson;
                                // forwardcode is the code already looked up from the typed
                                // staff name; codes are comma-separated. An empty code still
                                // runs the loop once, with an empty forward person.
                                string[] spl = forwardcode.Split(new Char[] { ',' });
                                for (int k = 0; k < spl.Count(); k++)
                                {
                                    string forwno = Convert.ToString(spl[k]);
                                    string staffname1 = d2.GetFunction("select staff_name from staffmaster where staff_code='" + SqlText(forwno) + "'");
                                    // If the looked-up code is empty but a name was typed, the
                                    // name is looked up once more, and that result becomes the
                                    // forward person.
                                    if (forwardcode == "" && txt_viewdetails4.Text != "")
                                    {
                                        string staffname = txt_viewdetails4.Text;
                                        forwno = d2.GetFunction("select staff_code from staffmaster where staff_name='" + SqlText(staffname) + "'");
                                    }
                                    // This writes one letterForwardDetails row per forward code,
                                    // with the received person as CCPerson. The time is written in
                                    // 12-hour form; for example, two in the afternoon becomes
                                    // 02:00:00 PM.
                                    string upd_details = "insert into letterForwardDetails(TapalMovementID,ForwardPerson,CCPerson,ActionStatus,DocumentStatus,Remarks,DateTime)values('" + SqlText(movementid) + "','" + SqlText(forwno) + "','" + SqlText(Receivedcode) + "','" + SqlText(popdesc1) + "','" + SqlText(popdesc2) + "','" + SqlText(descr) + "','" + dts.ToString("MM/dd/yyyy hh:mm:ss tt") + "')";
                                    int apply = d2.update_method_wo_parameter(upd_details, "Text");

                                }
                            }
                        }
                    }
                    // The filter above already finds the user's own row among all the rows of
                    // the stage, so one pass does the whole save.
                    break;
                }
            }
            // Tables[0] is empty when the department has no approver for nextstage. That includes
            // every save after the last stage has been reached, because the stored stage then
            // equals the maximum. In that case the save is treated as a forwarded staff member's
            // reply.
            if (ds.Tables[0].Rows.Count == 0)
            {

                int agreestatus = 0;
                // The user must make a real choice in both drop-downs before anything is written.
                if (ddl_viewdetails1.SelectedItem.Text != "Select" && ddl_viewdetails2.SelectedItem.Text != "Select")
                {
                    // agreestatus stays 0 when neither radio button is checked, 1 for accept and 2
                    // for reject.
                    if (Radio_accept.Checked == true)
                    {
                        agreestatus = 1;
                    }
                    if (Radio_reject.Checked == true)
                    {
                        agreestatus = 2;
                    }
                    string descr = txt_viewdetails3.Text;
                    string popdesc1 = ddl_viewdetails1.SelectedItem.Value;
                    string popdesc2 = ddl_viewdetails2.SelectedItem.Value;
                    string Times = txt_viewtime.Text;
                    string[] split = txt_popviewdate.Text.Split(new Char[] { '/' });
                    DateTime dts = Convert.ToDateTime(split[1] + "/" + split[0] + "/" + split[2] + " " + Times);
                    // This reads the status on the user's own forward row. Only a row still at
                    // "0", the value of Pending in loaddesc, is updated, so each forward person
                    // can reply once and later saves show "Already Approved".
                    string actionstatuscheck = d2.GetFunction("select ActionStatus from letterForwardDetails where TapalMovementID='" + SqlText(movementid) + "' and ForwardPerson='" + SqlText(staffcodesession) + "'");
                    if (actionstatuscheck == "0")
                    {
                        // Here dts is written in its default string form, unlike the fixed
                        // MM/dd/yyyy format used when the row is inserted.
                        string updatecheck = "update letterForwardDetails set ActionStatus='" + SqlText(popdesc1) + "',DocumentStatus='" + SqlText(popdesc2) + "',Remarks='" + SqlText(descr) + "',DateTime='" + dts + "', agreestatus='" + agreestatus + "' where TapalMovementID='" + SqlText(movementid) + "' and ForwardPerson='" + SqlText(staffcodesession) + "'";
                        int updateaction = d2.update_method_wo_parameter(updatecheck, "Text");
                        if (updateaction != 0)
                        {
                            imgdiv2.Visible = true;
                            Label1.Text = "Saved Successfully";
                        }
                        int final_comp_check = 0;
                        // With Iscompleted ticked, the row for the person in grid column 1
                        // (valgrid1) is also marked finally complete. This happens only when that
                        // row's ActionStatus is "1" (Completed) and its finalcompletioncheck is
                        // still empty; otherwise "Already Status Updated" is shown.
                        if (Iscompleted.Checked == true)
                        {
                            final_comp_check = 1;

                            int activerowsecond = Fpspread2.ActiveSheetView.ActiveRow;
                            string activerowsecond2 = activerowsecond.ToString();

                            string ActionStatus_chkonce = d2.GetFunction("select ActionStatus from letterForwardDetails where TapalMovementID='" + SqlText(movementid) + "' and ForwardPerson='" + SqlText(valgrid1) + "'");

                            string finalcompletioncheckvalue = d2.GetFunction("select finalcompletioncheck from letterForwardDetails  where TapalMovementID='" + SqlText(movementid) + "' and ForwardPerson='" + SqlText(valgrid1) + "'");
                            if (ActionStatus_chkonce == "1" && finalcompletioncheckvalue == "")
                            {
                                string update_final_chk = "update letterForwardDetails set finalcompletioncheck='" + final_comp_check + "' where TapalMovementID='" + SqlText(movementid) + "' and ForwardPerson='" + SqlText(valgrid1) + "'";
                                int update_final_chk_int = d2.update_method_wo_parameter(update_final_chk, "Text");
                                if (update_final_chk_int != 0)
                                {
                                    imgdiv2.Visible = true;
                                    Label1.Text = "Saved Successfully";
                                }
                            }
                            else
                            {
                                imgdiv2.Visible = true;
                                Label1.Text = "Already Status Updated";
                            }
                        }
                    }
                    else
                    {
                        imgdiv2.Visible = true;
                        Label1.Text = "Already Approved";
                    }
                }
                else
                {
                    imgdiv2.Visible = true;
                    Label1.Text = "Please Select ActionStatus and DocumentStatus";
                }
            }
       }
       catch(Exception ex)
       {
            // Any exception is sent by mail through d2, and its message is shown in the same popup
            // used for success.
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
            imgdiv2.Visible = true;
            Label1.Text = ex.Message;
       }
    }

    /// <summary>
    /// This page method can be called from client script. It returns the distinct names of staff
    /// whose settled and resign are both 0 and whose name contains prefixText anywhere. The joins
    /// also drop staff without a matching department and designation row.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod]
    public static List<string> Getstaffname(string prefixText)
    {
        WebService ws = new WebService();
        List<string> filterlist = new List<string>();
        string itemval = "select distinct s.staff_name from staffmaster s,staff_appl_master sa,hrdept_master hr,desig_master dm where s.appl_no=sa.appl_no and sa.dept_code=hr.dept_code and dm.desig_code=sa.desig_code and settled=0 and resign =0 and s.staff_name like '%" + SqlText(prefixText) + "%'";
        filterlist = ws.Getname(itemval);
        return filterlist;
    }

    /// <summary>
    /// This opens the popup for adding an action-status value.
    /// </summary>
    public void btn_ad_Click(object sender, EventArgs e)
    {
        imgdiv3.Visible = true;
        panel_description.Visible = true;
    }

    public void btn_min_Click(object sender, EventArgs e)
    {
        // SelectedIndex -1 means the list is empty. Index 0 is the fixed Pending entry, which this
        // button refuses to remove. Any other index opens the yes/no dialog, whose Yes runs
        // btn_errorclose_cnfm_Click.
        if (ddl_viewdetails1.SelectedIndex == -1)
        {
            imgdiv4.Visible = true;
            lbl_erroralert1.Text = "No records found";
            return;
        }
        else if (ddl_viewdetails1.SelectedIndex == 0)
        {
            imgdiv4.Visible = true;
            lbl_erroralert1.Text = "Select any record";
            return;
        }
        else if (ddl_viewdetails1.SelectedIndex != 0)
        {
            imgdivcnfm.Visible = true;
        }
        else
        {
            imgdiv4.Visible = true;
            lbl_erroralert1.Text = "No records found";
            return;
        }
    }

    public void btn_ad1_Click(object sender, EventArgs e)
    {
        imgdiv5.Visible = true;
        panel_description2.Visible = true;
    }

    public void btn_min1_Click(object sender, EventArgs e)
    {
        // This is the same guard for document statuses, where index 0 is the Select placeholder.
        if (ddl_viewdetails2.SelectedIndex == -1)
        {
            imgdiv6.Visible = true;
            panel_erroralert2.Visible = true;
            lbl_erroralert2.Text = "No records found";
            return;
        }
        else if (ddl_viewdetails2.SelectedIndex == 0)
        {
            imgdiv6.Visible = true;
            panel_erroralert2.Visible = true;
            lbl_erroralert2.Text = "Select any record";
            return;
        }
        else if (ddl_viewdetails2.SelectedIndex != 0)
        {
            imgdivcnfm2.Visible = true;
        }
        else
        {
            imgdiv4.Visible = true;
            lbl_erroralert1.Text = "No records found";
            return;
        }

    }

    public void btndescpopadd_Click(object sender, EventArgs e)
    {
        try
        {
            if (txt_description11.Text != "")
            {
                string insert;
                int up_qry;
                // If the value already exists under the action-status criteria for this college,
                // it is rewritten to itself. Entering a duplicate therefore leaves one row and
                // still shows "Saved successfully", because the update counts as an affected row.
                insert = "if exists ( select * from CO_MasterValues where MasterValue ='" + SqlText(txt_description11.Text) + "' and MasterCriteria ='TAcst' and CollegeCode ='" + collegecode1 + "') update CO_MasterValues set MasterValue ='" + SqlText(txt_description11.Text) + "' where MasterValue ='" + SqlText(txt_description11.Text) + "' and MasterCriteria ='TAcst' and CollegeCode ='" + collegecode1 + "' else insert into CO_MasterValues (MasterValue,MasterCriteria,CollegeCode) values ('" + SqlText(txt_description11.Text) + "','TAcst','" + collegecode1 + "')";
                up_qry = d2.update_method_wo_parameter(insert, "TEXT");
                if (up_qry != 0)
                {
                    imgdiv3.Visible = false;
                    panel_description.Visible = false;
                    imgdiv6.Visible = true;
                    panel_erroralert2.Visible = true;
                    lbl_erroralert2.Text = "Saved successfully";
                    txt_description11.Text = "";
                }
            }
            else
            {
                // An empty description is reported in imgdiv4, while success is reported in
                // imgdiv6.
                imgdiv4.Visible = true;
                lbl_erroralert1.Text = "Enter the description";
            }

            // The list is rebound whatever happened, so a newly added value appears straight away.
            loaddesc();
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
            imgdiv4.Visible = true;
            lbl_erroralert1.Text = ex.Message;
        }

    }

    public void btndescpopexit_Click(object sender, EventArgs e)
    {
        imgdiv3.Visible = false;
        panel_description.Visible = false;
    }

    /// <summary>
    /// Closing the error popup also rebinds both drop-downs from the database.
    /// </summary>
    public void btnerrclose1_Click(object sender, EventArgs e)
    {
        imgdiv4.Visible = false;
        loaddesc();
        loaddesc1();

    }

    public void btn_adddesc2_Click(object sender, EventArgs e)
    {
        try
        {
            if (txt_description12.Text != "")
            {
                string insert;
                int up_qry;
                // This is the same upsert as the action-status add, under the document-status
                // criteria, so duplicate values collapse into one row.
                insert = "if exists ( select * from CO_MasterValues where MasterValue ='" + SqlText(txt_description12.Text) + "' and MasterCriteria ='TDSta' and CollegeCode ='" + collegecode1 + "') update CO_MasterValues set MasterValue ='" + SqlText(txt_description12.Text) + "' where MasterValue ='" + SqlText(txt_description12.Text) + "' and MasterCriteria ='TDSta' and CollegeCode ='" + collegecode1 + "' else insert into CO_MasterValues (MasterValue,MasterCriteria,CollegeCode) values ('" + SqlText(txt_description12.Text) + "','TDSta','" + collegecode1 + "')";

                up_qry = d2.update_method_wo_parameter(insert, "TEXT");
                if (up_qry != 0)
                {
                    imgdiv6.Visible = true;
                    lbl_erroralert2.Text = "Saved sucessfully";
                    panel_erroralert2.Visible = true;
                    txt_description12.Text = "";
                    imgdiv5.Visible = false;
                    panel_description2.Visible = false;
                }
            }
            else
            {
                imgdiv6.Visible = true;
                lbl_erroralert2.Text = "Enter the description";
            }
            // Both lists are rebound, because each rebind clears the shared ds.
            loaddesc();
            loaddesc1();
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
            imgdiv6.Visible = true;
            lbl_erroralert2.Text = ex.Message;
        }
    }

    public void btn_exitdesc2_Click(object sender,EventArgs e)
    {
        imgdiv5.Visible = false;
        panel_description2.Visible = false;
    }

    public void loaddesc()
    {
        ddl_viewdetails1.Items.Clear();
        // ds is the page's shared DataSet. Clearing and reassigning it here replaces any result
        // that btn_popsave or another handler left in it.
        ds.Tables.Clear();

        string selectquery;
        selectquery = "select MasterCode,MasterValue from CO_MasterValues where MasterCriteria ='TAcst' and CollegeCode ='" + collegecode1 + "'";
        ds = d2.select_method_wo_parameter(selectquery, "TEXT");
        if (ds.Tables[0].Rows.Count > 0)
        {

            ddl_viewdetails1.DataSource = ds;
            ddl_viewdetails1.DataTextField = "MasterValue";
            ddl_viewdetails1.DataValueField = "MasterCode";
            ddl_viewdetails1.DataBind();
            // Fixed entries are inserted ahead of the bound values: Pending with value "0" at
            // index 0 and Completed with value "1" at index 1. btn_popsave compares ActionStatus
            // with these values. With two stored values A and B, the list reads Pending,
            // Completed, A, B.
            ddl_viewdetails1.Items.Insert(0, new System.Web.UI.WebControls.ListItem("Pending", "0"));
            ddl_viewdetails1.Items.Insert(1, new System.Web.UI.WebControls.ListItem("Completed", "1"));
        }
        else
        {
            ddl_viewdetails1.Items.Insert(0, new System.Web.UI.WebControls.ListItem("Pending", "0"));
            ddl_viewdetails1.Items.Insert(1, new System.Web.UI.WebControls.ListItem("Completed", "1"));
        }

    }

    public void loaddesc1()
    {
        ddl_viewdetails2.Items.Clear();
        ds.Tables.Clear();

        string selectquery;
        selectquery = "select MasterCode,MasterValue from CO_MasterValues where MasterCriteria ='TDSta' and CollegeCode ='" + collegecode1 + "'";
        ds = d2.select_method_wo_parameter(selectquery, "TEXT");
        if (ds.Tables[0].Rows.Count > 0)
        {

            ddl_viewdetails2.DataSource = ds;
            ddl_viewdetails2.DataTextField = "MasterValue";
            ddl_viewdetails2.DataValueField = "MasterCode";
            ddl_viewdetails2.DataBind();
            // The Select placeholder, with value "0", always sits at index 0 whether or not any
            // stored values were found.
            ddl_viewdetails2.Items.Insert(0, new System.Web.UI.WebControls.ListItem("Select", "0"));

        }
        else
        {
            ddl_viewdetails2.Items.Insert(0, new System.Web.UI.WebControls.ListItem("Select", "0"));
        }

    }

    /// <summary>
    /// This closes the message popup used by the add and save handlers.
    /// </summary>
    public void btnerrclose22_Click(object sender, EventArgs e)
    {
        imgdiv6.Visible = false;
    }

    /// <summary>
    /// Yes in the remove dialogs: removes the selected action status (btn_errorclose_cnfm) or
    /// document status (btn_errorclose_cnfm2) from CO_MasterValues and reloads both lists.
    /// </summary>
    public void btn_errorclose_cnfm_Click(object sender, EventArgs e)
    {
        // Both confirm buttons share this handler. Any sender other than btn_errorclose_cnfm is
        // treated as the document-status dialog, so that list's selected value and criteria are
        // used.
        bool action = sender == btn_errorclose_cnfm;
        Hashtable param = new Hashtable();
        param.Add("@code", (action ? ddl_viewdetails1 : ddl_viewdetails2).SelectedValue);
        param.Add("@criteria", action ? "TAcst" : "TDSta");
        param.Add("@college", collegecode1);
        // The delete runs through d2.select_method with named parameters; its result is not read.
        d2.select_method("delete from CO_MasterValues where MasterCode=@code and MasterCriteria=@criteria and CollegeCode=@college", param, "Text");
        // The No handler is reused to hide both dialogs before the lists are rebound without the
        // removed value.
        btn_errorclose_cncl_Click(sender, e);
        loaddesc();
        loaddesc1();
    }

    /// <summary>No in the remove dialogs closes them.</summary>
    public void btn_errorclose_cncl_Click(object sender, EventArgs e)
    {
        // Both confirmation dialogs are hidden, whichever one was open.
        imgdivcnfm.Visible = false;
        imgdivcnfm2.Visible = false;
    }

}
