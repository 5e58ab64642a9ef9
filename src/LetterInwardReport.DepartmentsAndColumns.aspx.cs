/*
 * Fills the department check list for the signed-in user's college. It also keeps, per user and
 * college, which report columns are shown for five column check lists, each saved in
 * New_InsSettings as one comma-separated LinkValue under its own LinkName. Each loadcolumns
 * variant takes its column list from the items currently ticked, else from the saved row, else by
 * ticking every item, and then writes that list back with an update-or-insert. When the write
 * returns a count of 1, the row is read again to re-tick the matching items and set that list's
 * overall checkbox. The chosen values also go into a per-list collection (colord, colordAll,
 * colordstudent, colordcompany, colordothers) and, on the first two paths, into a list box that
 * shows the order; the remaining handlers show, hide and pair the accept and reject radio buttons.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class LetterInwardReport : System.Web.UI.Page
{
    /// <summary>
    /// Rebinds cbl_dept to the departments of college collegecode1 and ticks every one, so the
    /// starting state is all departments selected. txt_dept shows the count and cb_dept is checked
    /// to match. Any exception is discarded without a message. The controls are then left in
    /// whatever state the failing step reached; for example, the list stays emptied if the query
    /// itself throws.
    /// </summary>
    protected void binddept()
    {
        try
        {
            // Both are emptied before loading, so a repeated call replaces the previous
            // departments instead of appending to them.
            ds.Clear();
            cbl_dept.Items.Clear();
            // Joins across three tables, so a department only appears when it has matching rows in
            // department and hr_privilege. DISTINCT removes the duplicates that hr_privilege rows
            // would otherwise produce. The college is the signed-in user's, collegecode1.
            string strdept = "SELECT distinct h.Dept_Code,h.Dept_Name FROM HRDept_Master h,department d,hr_privilege hr WHERE h.dept_code=d.dept_code and d.College_Code=h.College_Code and h.College_Code = @collegecode  and hr.dept_code=h.dept_code and h.College_Code=hr.college_code order by h.Dept_Name";
            // Here the college code goes in as the @collegecode parameter through a Hashtable. The
            // column-setting queries further down instead concatenate it into the SQL text.
            Hashtable hatdept = new Hashtable();
            hatdept.Add("@collegecode", collegecode1);
            ds = d2.select_method(strdept, hatdept, "Text");
            if (ds.Tables[0].Rows.Count > 0)
            {
                cbl_dept.DataSource = ds;
                cbl_dept.DataTextField = "Dept_Name";
                cbl_dept.DataValueField = "Dept_Code";
                cbl_dept.DataBind();
                // Every bound item is ticked. With 12 departments the box reads "Department (12)"
                // and cb_dept is checked, which matches the all-selected state.
                if (cbl_dept.Items.Count > 0)
                {
                    for (int i = 0; i < cbl_dept.Items.Count; i++)
                    {
                        cbl_dept.Items[i].Selected = true;
                    }
                    txt_dept.Text = "Department (" + cbl_dept.Items.Count + ")";
                    cb_dept.Checked = true;
                }
            }
            else
            {
                // With no rows, the list was already cleared at the start, so only the summary
                // text and cb_dept need resetting to the unselected placeholder.
                txt_dept.Text = "--Select--";
                cb_dept.Checked = false;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Shows the accept and reject radio buttons only while the selected option's text is exactly
    /// "Completed" or "completed". The comparison is case-sensitive, so "COMPLETED" hides them like
    /// any other option. Only visibility changes here; each button's checked state is left as it
    /// was.
    /// </summary>
    protected void ddl_change(object sender, EventArgs e)
    {
        if (ddl_viewdetails1.SelectedItem.Text == "Completed" || ddl_viewdetails1.SelectedItem.Text == "completed")
        {
            Radio_accept.Visible = true;
            Radio_reject.Visible = true;
        }
        else
        {
            Radio_accept.Visible = false;
            Radio_reject.Visible = false;
        }
    }

    /// <summary>
    /// Clears reject when accept becomes checked, and radio_rejectEvent does the reverse, so at
    /// most one of the pair stays checked. Unchecking one does not check the other, so both can end
    /// up unchecked at once.
    /// </summary>
    protected void radio_acceptEvent(object sender, EventArgs e)
    {
        if (Radio_accept.Checked == true)
        {
            Radio_reject.Checked = false;
        }
    }

    /// <summary>
    /// Mirror of radio_acceptEvent: a checked reject button clears accept, and an unchecked one
    /// changes nothing.
    /// </summary>
    protected void radio_rejectEvent(object sender, EventArgs e)
    {
        if (Radio_reject.Checked == true)
        {
            Radio_accept.Checked = false;
        }
    }

    /// <summary>
    /// Picks the column list for the "Letter Inward" setting in priority order. First come the
    /// items currently ticked in cblcolumnorder, then the user's saved LinkValue, and last every
    /// item, which it also ticks. The result fills colord and colval, is saved, and is then read
    /// back to sync the ticks and CheckBox_column. Any exception is discarded and the method stops
    /// at that point, so later steps such as the save do not run.
    /// </summary>
    public void loadcolumns(object sender, EventArgs e)
    {
        try
        {
            // LinkName is a fixed literal, so it is concatenated without SqlText. It is the key
            // that keeps this setting apart from the four other lists' settings stored in the same
            // table.
            string LinkName = "Letter Inward";
            string colval = "";
            int count = 0;
            DataSet dscol = new DataSet();
            // Cleared here so the box shows only this call's order. The path that ticks every item
            // adds nothing to it, which leaves it empty.
            lstcolorder.Items.Clear();
            // The saved row is always read first, but it is used only when nothing in
            // cblcolumnorder is ticked.
            string selqueryclr = "select LinkValue from New_InsSettings where LinkName='" + LinkName + "' and  user_code='" + SqlText(usercode) + "' and college_code='" + SqlText(collegecode1) + "'";
            dscol.Clear();
            dscol = d2.select_method_wo_parameter(selqueryclr, "Text");
            // Items already ticked take priority over the saved value, so the ticks present when
            // this runs are what gets stored.
            if (columncount() == true)
            {
                // Columns are collected in checkbox order, not in the order the user ticked them.
                // For example, ticking Time and then Staff Name saves "staff_name,TapalInwardTime".
                if (cblcolumnorder.Items.Count > 0)
                {
                    // colord is emptied before filling, so it ends up holding exactly the ticked
                    // values in list order.
                    colord.Clear();
                    for (int i = 0; i < cblcolumnorder.Items.Count; i++)
                    {
                        if (cblcolumnorder.Items[i].Selected == true)
                        {
                            colord.Add((Convert.ToString(cblcolumnorder.Items[i].Value)));
                            // The first value starts colval without a leading comma. Later values
                            // are appended as ",value", so staff_name and RefNo give
                            // "staff_name,RefNo".
                            if (colval == "")
                            {
                                colval = Convert.ToString(cblcolumnorder.Items[i].Value);
                                lstcolorder.Items.Add(new ListItem(cblcolumnorder.Items[i].Text, cblcolumnorder.Items[i].Value));
                            }
                            else
                            {
                                colval = colval + ',' + Convert.ToString(cblcolumnorder.Items[i].Value);
                                lstcolorder.Items.Add(new ListItem(cblcolumnorder.Items[i].Text, cblcolumnorder.Items[i].Value));
                            }
                        }
                    }
                }
            }
            else if (dscol.Tables.Count > 0 && dscol.Tables[0].Rows.Count > 0)
            {
                // This path leaves the ticks on cblcolumnorder as they are; the read-back after
                // saving is what ticks the stored columns.
                colord.Clear();
                lstcolorder.Items.Clear();
                // If more than one row matches the key, the pieces of every row are appended in
                // row order; rows "a,b" and "c" give colval "a,b,c". The read-back below, however,
                // looks only at the first row.
                for (int j = 0; j < dscol.Tables[0].Rows.Count; j++)
                {
                    // Each row's LinkValue is a comma-separated list of item values, for example
                    // "staff_name,RefNo". Every piece is added in stored order, so duplicates
                    // carry through; a piece that names no item ends the method in the catch.
                    string colorder = Convert.ToString(dscol.Tables[0].Rows[j]["LinkValue"]);
                    string[] values = colorder.Split(new char[] { ',' });
                    // Split never returns an empty array, so this test always passes, and an empty
                    // LinkValue yields a single empty piece.
                    if (values.Length > 0)
                    {
                        for (int k = 0; k < values.Length; k++)
                        {
                            colord.Add((Convert.ToString(values[k])));
                            if (colval == "")
                            {
                                colval = Convert.ToString(values[k]);
                            }
                            else
                            {
                                colval = colval + ',' + Convert.ToString(values[k]);
                            }
                            // Stored pieces are column names, found in cblcolumnorder by value.
                            lstcolorder.Items.Add(new ListItem(cblcolumnorder.Items.FindByValue(values[k]).Text, values[k]));
                        }
                    }
                }
            }
            else
            {
                // Default used when nothing is ticked and nothing is saved. Every item is ticked
                // and colval lists them all, so items a, b and c give "a,b,c". lstcolorder is not
                // filled on this path.
                colord.Clear();
                for (int i = 0; i < cblcolumnorder.Items.Count; i++)
                {
                    cblcolumnorder.Items[i].Selected = true;
                    colord.Add((Convert.ToString(cblcolumnorder.Items[i].Value)));
                    if (colval == "")
                    {
                        colval = Convert.ToString(cblcolumnorder.Items[i].Value);
                    }
                    else
                    {
                        colval = colval + ',' + Convert.ToString(cblcolumnorder.Items[i].Value);
                    }
                }
            }
            // Nothing is written while colval is still empty, for example when cblcolumnorder has
            // no items at all. count then stays 0 and the read-back below is skipped.
            if (colval != "" && colval != null)
            {
                // This is an upsert in one batch: update the row if the user/college/link key
                // exists, otherwise insert it. The key is matched on all three columns, so each
                // user keeps separate settings per college. Values pass through SqlText because
                // they are concatenated into the SQL text.
                string updatequery = " if exists(select * from New_InsSettings where LinkName='" + LinkName + "' and college_code='" + SqlText(collegecode1) + "' and user_Code='" + SqlText(usercode) + "') update New_InsSettings set LinkValue='" + SqlText(colval) + "' where LinkName='" + LinkName + "' and user_code='" + SqlText(usercode) + "' and college_code='" + SqlText(collegecode1) + "' else insert into New_InsSettings (LinkName,LinkValue,user_code,college_code)values('" + LinkName + "','" + SqlText(colval) + "','" + SqlText(usercode) + "','" + SqlText(collegecode1) + "')";
                count = d2.update_method_wo_parameter(updatequery, "Text");
            }
            // The read-back runs only when the write returns exactly 1. Any other value leaves the
            // ticks and CheckBox_column untouched.
            if (count == 1)
            {
                // Reads back what was just stored instead of reusing colval, so the ticks follow
                // the stored value.
                string selcol = "select LinkValue from New_InsSettings where LinkName='" + LinkName + "' and  user_code='" + SqlText(usercode) + "' and college_code='" + SqlText(collegecode1) + "' ";
                DataSet dscc = new DataSet();
                dscc.Clear();
                dscc = d2.select_method_wo_parameter(selcol, "Text");
                if (dscc.Tables.Count > 0)
                {
                    // seval counts matches between stored pieces and items. With 5 items and a
                    // stored "a,b,c" it ends at 3, so CheckBox_column is cleared below; storing
                    // all five values sets it.
                    int seval = 0;
                    if (dscc.Tables[0].Rows.Count > 0)
                    {
                        // Only the first matching row is used here.
                        string sevalue = Convert.ToString(dscc.Tables[0].Rows[0]["LinkValue"]);
                        string[] sevalue_split = sevalue.Split(new Char[] { ',' });
                        if (sevalue_split.Length > 0)
                        {
                            // Items are only ticked here, never unticked, so an item that is
                            // already ticked but missing from the stored value stays ticked.
                            for (int les = 0; les < sevalue_split.Length; les++)
                            {
                                string s_value = sevalue_split[les];
                                // This matches by item value, as the restore branch above does.
                                // A stored value that matches no item is ignored. A duplicated
                                // value is counted twice, which can push seval up to Items.Count
                                // even when not every column is ticked.
                                for (int l = 0; l < cblcolumnorder.Items.Count; l++)
                                {
                                    if (s_value == cblcolumnorder.Items[l].Value)
                                    {
                                        cblcolumnorder.Items[l].Selected = true;
                                        seval++;
                                    }
                                }
                            }
                            // CheckBox_column reflects whether every column is selected.
                            if (seval == cblcolumnorder.Items.Count)
                            {
                                CheckBox_column.Checked = true;
                            }
                            else
                            {
                                CheckBox_column.Checked = false;
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex) { }
    }

    /// <summary>
    /// Returns true when at least one item of cblcolumnorder is ticked, and false for an empty or
    /// wholly unticked list. The loop carries on after the first hit, which does not change the
    /// result. An exception inside the loop is discarded and the value reached so far is returned.
    /// </summary>
    public bool columncount()
    {
        bool cel = false;
        try
        {
            for (int cc = 0; cc < cblcolumnorder.Items.Count; cc++)
            {
                if (cblcolumnorder.Items[cc].Selected == true)
                {
                    cel = true;
                }
            }
        }
        catch
        {
        }
        return cel;
    }

    /// <summary>
    /// Same flow as loadcolumns, applied to the "Letter Inward All" setting and the
    /// cblcolumnorderall list and its CheckBox_columnall.
    /// </summary>
    public void loadcolumns_all(object sender, EventArgs e)
    {
        try
        {
            // A separate LinkName, so this list's columns are saved in their own row and never
            // overwrite the "Letter Inward" setting for the same user and college.
            string LinkName = "Letter Inward All";
            string colval = "";
            int count = 0;
            DataSet dscol = new DataSet();
            // Emptied first. On the path that ticks every item, the box stays empty, just as
            // lstcolorder does in loadcolumns.
            lb_allcollorder.Items.Clear();
            string selqueryclr = "select LinkValue from New_InsSettings where LinkName='" + LinkName + "' and  user_code='" + SqlText(usercode) + "' and college_code='" + SqlText(collegecode1) + "'";
            dscol.Clear();
            dscol = d2.select_method_wo_parameter(selqueryclr, "Text");
            // columncountall is true when any item of cblcolumnorderall is ticked. Those ticks
            // then set the stored order ahead of the saved row.
            if (columncountall() == true)
            {
                if (cblcolumnorderall.Items.Count > 0)
                {
                    // colordAll is refilled from scratch with the ticked values in list order; an
                    // item ticked third in the list is stored third, whatever order the user
                    // ticked it in.
                    colordAll.Clear();
                    for (int i = 0; i < cblcolumnorderall.Items.Count; i++)
                    {
                        if (cblcolumnorderall.Items[i].Selected == true)
                        {
                            colordAll.Add((Convert.ToString(cblcolumnorderall.Items[i].Value)));
                            if (colval == "")
                            {
                                colval = Convert.ToString(cblcolumnorderall.Items[i].Value);
                                lb_allcollorder.Items.Add(new ListItem(cblcolumnorderall.Items[i].Text, cblcolumnorderall.Items[i].Value));
                            }
                            else
                            {
                                colval = colval + ',' + Convert.ToString(cblcolumnorderall.Items[i].Value);
                                lb_allcollorder.Items.Add(new ListItem(cblcolumnorderall.Items[i].Text, cblcolumnorderall.Items[i].Value));
                            }
                        }
                    }
                }
            }
            else if (dscol.Tables.Count > 0 && dscol.Tables[0].Rows.Count > 0)
            {
                // The saved order is copied into colordAll and lb_allcollorder piece by piece,
                // while the ticks on cblcolumnorderall stay unchanged until the read-back below.
                colordAll.Clear();
                lb_allcollorder.Items.Clear();
                for (int j = 0; j < dscol.Tables[0].Rows.Count; j++)
                {
                    string colorder = Convert.ToString(dscol.Tables[0].Rows[j]["LinkValue"]);
                    string[] values = colorder.Split(new char[] { ',' });
                    if (values.Length > 0)
                    {
                        for (int k = 0; k < values.Length; k++)
                        {
                            colordAll.Add((Convert.ToString(values[k])));
                            if (colval == "")
                            {
                                colval = Convert.ToString(values[k]);
                            }
                            else
                            {
                                colval = colval + ',' + Convert.ToString(values[k]);
                            }
                            // Stored pieces are column names, found in cblcolumnorderall by value.
                            lb_allcollorder.Items.Add(new ListItem(cblcolumnorderall.Items.FindByValue(values[k]).Text, values[k]));
                        }
                    }
                }
            }
            else
            {
                // Nothing ticked and no saved row: every item is ticked and all of their values
                // are stored in list order. lb_allcollorder stays empty.
                colordAll.Clear();
                for (int i = 0; i < cblcolumnorderall.Items.Count; i++)
                {
                    cblcolumnorderall.Items[i].Selected = true;
                    colordAll.Add((Convert.ToString(cblcolumnorderall.Items[i].Value)));
                    if (colval == "")
                    {
                        colval = Convert.ToString(cblcolumnorderall.Items[i].Value);
                    }
                    else
                    {
                        colval = colval + ',' + Convert.ToString(cblcolumnorderall.Items[i].Value);
                    }
                }
            }
            // An empty colval skips the save, and count then stays 0, so the read-back is skipped
            // as well.
            if (colval != "" && colval != null)
            {
                string updatequery = " if exists(select * from New_InsSettings where LinkName='" + LinkName + "' and college_code='" + SqlText(collegecode1) + "' and user_Code='" + SqlText(usercode) + "') update New_InsSettings set LinkValue='" + SqlText(colval) + "' where LinkName='" + LinkName + "' and user_code='" + SqlText(usercode) + "' and college_code='" + SqlText(collegecode1) + "' else insert into New_InsSettings (LinkName,LinkValue,user_code,college_code)values('" + LinkName + "','" + SqlText(colval) + "','" + SqlText(usercode) + "','" + SqlText(collegecode1) + "')";
                count = d2.update_method_wo_parameter(updatequery, "Text");
            }
            // Only an update count of exactly 1 leads to the read-back that re-ticks
            // cblcolumnorderall and sets CheckBox_columnall.
            if (count == 1)
            {
                string selcol = "select LinkValue from New_InsSettings where LinkName='" + LinkName + "' and  user_code='" + SqlText(usercode) + "' and college_code='" + SqlText(collegecode1) + "' ";
                DataSet dscc = new DataSet();
                dscc.Clear();
                dscc = d2.select_method_wo_parameter(selcol, "Text");
                if (dscc.Tables.Count > 0)
                {
                    int seval = 0;
                    if (dscc.Tables[0].Rows.Count > 0)
                    {
                        string sevalue = Convert.ToString(dscc.Tables[0].Rows[0]["LinkValue"]);
                        string[] sevalue_split = sevalue.Split(new Char[] { ',' });
                        if (sevalue_split.Length > 0)
                        {
                            for (int les = 0; les < sevalue_split.Length; les++)
                            {
                                string s_value = sevalue_split[les];
                                // Matches each stored piece by value against cblcolumnorderall and
                                // counts the hits in seval. With 8 items and 8 distinct stored
                                // values, seval is 8 and CheckBox_columnall is checked.
                                for (int l = 0; l < cblcolumnorderall.Items.Count; l++)
                                {
                                    if (s_value == cblcolumnorderall.Items[l].Value)
                                    {
                                        cblcolumnorderall.Items[l].Selected = true;
                                        seval++;
                                    }
                                }
                            }
                            if (seval == cblcolumnorderall.Items.Count)
                            {
                                CheckBox_columnall.Checked = true;
                            }
                            else
                            {
                                CheckBox_columnall.Checked = false;
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex) { }
    }

    /// <summary>
    /// Same test as columncount, applied to cblcolumnorderall. It returns true as soon as any item
    /// there is ticked, and false for an empty list.
    /// </summary>
    public bool columncountall()
    {
        bool cel = false;
        try
        {
            for (int cc = 0; cc < cblcolumnorderall.Items.Count; cc++)
            {
                if (cblcolumnorderall.Items[cc].Selected == true)
                {
                    cel = true;
                }
            }
        }
        catch
        {
        }
        return cel;
    }

    /// <summary>
    /// Same three-way choice, save and read-back as loadcolumns, for the "Letter Inward student"
    /// setting. cblcolumnorder0 supplies the columns, colordstudent and lb_colorderstudent receive
    /// them, and CheckBox_column0 is set from the read-back. Exceptions are discarded, so a failing
    /// step ends the method without a message and skips everything after it.
    /// </summary>
    public void loadcolumns_stud(object sender, EventArgs e)
    {
        try
        {
            // This key keeps the student list's columns in a row of their own, apart from the
            // other four lists' settings for the same user and college.
            string LinkName = "Letter Inward student";
            string colval = "";
            int count = 0;
            DataSet dscol = new DataSet();
            lb_colorderstudent.Items.Clear();
            string selqueryclr = "select LinkValue from New_InsSettings where LinkName='" + LinkName + "' and  user_code='" + SqlText(usercode) + "' and college_code='" + SqlText(collegecode1) + "'";
            dscol.Clear();
            dscol = d2.select_method_wo_parameter(selqueryclr, "Text");
            // Ticks already on cblcolumnorder0 win; the saved row is used only when
            // columncountstudent finds no tick.
            if (columncountstudent() == true)
            {
                if (cblcolumnorder0.Items.Count > 0)
                {
                    colordstudent.Clear();
                    for (int i = 0; i < cblcolumnorder0.Items.Count; i++)
                    {
                        if (cblcolumnorder0.Items[i].Selected == true)
                        {
                            colordstudent.Add((Convert.ToString(cblcolumnorder0.Items[i].Value)));
                            if (colval == "")
                            {
                                colval = Convert.ToString(cblcolumnorder0.Items[i].Value);
                                lb_colorderstudent.Items.Add(new ListItem(cblcolumnorder0.Items[i].Text, cblcolumnorder0.Items[i].Value));
                            }
                            else
                            {
                                colval = colval + ',' + Convert.ToString(cblcolumnorder0.Items[i].Value);
                                lb_colorderstudent.Items.Add(new ListItem(cblcolumnorder0.Items[i].Text, cblcolumnorder0.Items[i].Value));
                            }
                        }
                    }
                }
            }
            else if (dscol.Tables.Count > 0 && dscol.Tables[0].Rows.Count > 0)
            {
                // Restore path: the saved pieces fill colordstudent and lb_colorderstudent in
                // stored order, and each piece's display text is taken from the matching item of
                // cblcolumnorder0.
                colordstudent.Clear();
                lb_colorderstudent.Items.Clear();
                for (int j = 0; j < dscol.Tables[0].Rows.Count; j++)
                {
                    string colorder = Convert.ToString(dscol.Tables[0].Rows[j]["LinkValue"]);
                    string[] values = colorder.Split(new char[] { ',' });
                    if (values.Length > 0)
                    {
                        for (int k = 0; k < values.Length; k++)
                        {
                            colordstudent.Add((Convert.ToString(values[k])));
                            if (colval == "")
                            {
                                colval = Convert.ToString(values[k]);
                            }
                            else
                            {
                                colval = colval + ',' + Convert.ToString(values[k]);
                            }
                            // Stored pieces are column names, found in cblcolumnorder0 by value.
                            lb_colorderstudent.Items.Add(new ListItem(cblcolumnorder0.Items.FindByValue(values[k]).Text, values[k]));
                        }
                    }
                }
            }
            else
            {
                // Default path: every item of cblcolumnorder0 is ticked and stored in list order,
                // and lb_colorderstudent is left empty.
                colordstudent.Clear();
                for (int i = 0; i < cblcolumnorder0.Items.Count; i++)
                {
                    cblcolumnorder0.Items[i].Selected = true;
                    colordstudent.Add((Convert.ToString(cblcolumnorder0.Items[i].Value)));
                    if (colval == "")
                    {
                        colval = Convert.ToString(cblcolumnorder0.Items[i].Value);
                    }
                    else
                    {
                        colval = colval + ',' + Convert.ToString(cblcolumnorder0.Items[i].Value);
                    }
                }
            }
            // With no column values collected, nothing is saved and count stays 0.
            if (colval != "" && colval != null)
            {
                string updatequery = " if exists(select * from New_InsSettings where LinkName='" + LinkName + "' and college_code='" + SqlText(collegecode1) + "' and user_Code='" + SqlText(usercode) + "') update New_InsSettings set LinkValue='" + SqlText(colval) + "' where LinkName='" + LinkName + "' and user_code='" + SqlText(usercode) + "' and college_code='" + SqlText(collegecode1) + "' else insert into New_InsSettings (LinkName,LinkValue,user_code,college_code)values('" + LinkName + "','" + SqlText(colval) + "','" + SqlText(usercode) + "','" + SqlText(collegecode1) + "')";
                count = d2.update_method_wo_parameter(updatequery, "Text");
            }
            // The read-back runs only for a count of exactly 1, and then re-ticks the stored
            // columns from the first matching row.
            if (count == 1)
            {
                string selcol = "select LinkValue from New_InsSettings where LinkName='" + LinkName + "' and  user_code='" + SqlText(usercode) + "' and college_code='" + SqlText(collegecode1) + "' ";
                DataSet dscc = new DataSet();
                dscc.Clear();
                dscc = d2.select_method_wo_parameter(selcol, "Text");
                if (dscc.Tables.Count > 0)
                {
                    int seval = 0;
                    if (dscc.Tables[0].Rows.Count > 0)
                    {
                        string sevalue = Convert.ToString(dscc.Tables[0].Rows[0]["LinkValue"]);
                        string[] sevalue_split = sevalue.Split(new Char[] { ',' });
                        if (sevalue_split.Length > 0)
                        {
                            for (int les = 0; les < sevalue_split.Length; les++)
                            {
                                string s_value = sevalue_split[les];
                                for (int l = 0; l < cblcolumnorder0.Items.Count; l++)
                                {
                                    if (s_value == cblcolumnorder0.Items[l].Value)
                                    {
                                        cblcolumnorder0.Items[l].Selected = true;
                                        seval++;
                                    }
                                }
                            }
                            // CheckBox_column0 is checked only when the number of matched pieces
                            // equals the item count. With 6 items and 4 stored values, it is
                            // cleared.
                            if (seval == cblcolumnorder0.Items.Count)
                            {
                                CheckBox_column0.Checked = true;
                            }
                            else
                            {
                                CheckBox_column0.Checked = false;
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex) { }
    }

    /// <summary>
    /// Same test as columncount, applied to cblcolumnorder0: true when any item is ticked, false
    /// for none or for an empty list.
    /// </summary>
    public bool columncountstudent()
    {
        bool cel = false;
        try
        {
            for (int cc = 0; cc < cblcolumnorder0.Items.Count; cc++)
            {
                if (cblcolumnorder0.Items[cc].Selected == true)
                {
                    cel = true;
                }
            }
        }
        catch
        {
        }
        return cel;
    }

    /// <summary>
    /// Same flow as loadcolumns for the "Letter Inward company" setting. cblcolumnorder2 supplies
    /// the columns, colordcompany and lb_colordercompany receive them, and CheckBox_column2 follows
    /// the read-back. Any exception is discarded and stops the method where it happened.
    /// </summary>
    public void loadcolumns_company(object sender, EventArgs e)
    {
        try
        {
            string LinkName = "Letter Inward company";
            string colval = "";
            int count = 0;
            DataSet dscol = new DataSet();
            lb_colordercompany.Items.Clear();
            string selqueryclr = "select LinkValue from New_InsSettings where LinkName='" + LinkName + "' and  user_code='" + SqlText(usercode) + "' and college_code='" + SqlText(collegecode1) + "'";
            dscol.Clear();
            dscol = d2.select_method_wo_parameter(selqueryclr, "Text");
            // When columncountcompany reports a tick, the ticked items of cblcolumnorder2 decide
            // the stored order and the saved row is ignored.
            if (columncountcompany() == true)
            {
                if (cblcolumnorder2.Items.Count > 0)
                {
                    colordcompany.Clear();
                    for (int i = 0; i < cblcolumnorder2.Items.Count; i++)
                    {
                        if (cblcolumnorder2.Items[i].Selected == true)
                        {
                            colordcompany.Add((Convert.ToString(cblcolumnorder2.Items[i].Value)));
                            if (colval == "")
                            {
                                colval = Convert.ToString(cblcolumnorder2.Items[i].Value);
                                lb_colordercompany.Items.Add(new ListItem(cblcolumnorder2.Items[i].Text, cblcolumnorder2.Items[i].Value));
                            }
                            else
                            {
                                colval = colval + ',' + Convert.ToString(cblcolumnorder2.Items[i].Value);
                                lb_colordercompany.Items.Add(new ListItem(cblcolumnorder2.Items[i].Text, cblcolumnorder2.Items[i].Value));
                            }
                        }
                    }
                }
            }
            else if (dscol.Tables.Count > 0 && dscol.Tables[0].Rows.Count > 0)
            {
                // Restore path: the stored pieces go into colordcompany and lb_colordercompany in
                // stored order, while the ticks on cblcolumnorder2 wait for the read-back.
                colordcompany.Clear();
                lb_colordercompany.Items.Clear();
                for (int j = 0; j < dscol.Tables[0].Rows.Count; j++)
                {
                    string colorder = Convert.ToString(dscol.Tables[0].Rows[j]["LinkValue"]);
                    string[] values = colorder.Split(new char[] { ',' });
                    if (values.Length > 0)
                    {
                        for (int k = 0; k < values.Length; k++)
                        {
                            colordcompany.Add((Convert.ToString(values[k])));
                            if (colval == "")
                            {
                                colval = Convert.ToString(values[k]);
                            }
                            else
                            {
                                colval = colval + ',' + Convert.ToString(values[k]);
                            }
                            // Stored pieces are column names, found in cblcolumnorder2 by value.
                            lb_colordercompany.Items.Add(new ListItem(cblcolumnorder2.Items.FindByValue(values[k]).Text, values[k]));
                        }
                    }
                }
            }
            else
            {
                // Default path: all items of cblcolumnorder2 are ticked and stored, so items a, b
                // and c are saved as "a,b,c".
                colordcompany.Clear();
                for (int i = 0; i < cblcolumnorder2.Items.Count; i++)
                {
                    cblcolumnorder2.Items[i].Selected = true;
                    colordcompany.Add((Convert.ToString(cblcolumnorder2.Items[i].Value)));
                    if (colval == "")
                    {
                        colval = Convert.ToString(cblcolumnorder2.Items[i].Value);
                    }
                    else
                    {
                        colval = colval + ',' + Convert.ToString(cblcolumnorder2.Items[i].Value);
                    }
                }
            }
            // The save runs only with a non-empty colval. Otherwise count stays 0 and
            // CheckBox_column2 is left as it was.
            if (colval != "" && colval != null)
            {
                string updatequery = " if exists(select * from New_InsSettings where LinkName='" + LinkName + "' and college_code='" + SqlText(collegecode1) + "' and user_Code='" + SqlText(usercode) + "') update New_InsSettings set LinkValue='" + SqlText(colval) + "' where LinkName='" + LinkName + "' and user_code='" + SqlText(usercode) + "' and college_code='" + SqlText(collegecode1) + "' else insert into New_InsSettings (LinkName,LinkValue,user_code,college_code)values('" + LinkName + "','" + SqlText(colval) + "','" + SqlText(usercode) + "','" + SqlText(collegecode1) + "')";
                count = d2.update_method_wo_parameter(updatequery, "Text");
            }
            if (count == 1)
            {
                string selcol = "select LinkValue from New_InsSettings where LinkName='" + LinkName + "' and  user_code='" + SqlText(usercode) + "' and college_code='" + SqlText(collegecode1) + "' ";
                DataSet dscc = new DataSet();
                dscc.Clear();
                dscc = d2.select_method_wo_parameter(selcol, "Text");
                if (dscc.Tables.Count > 0)
                {
                    int seval = 0;
                    if (dscc.Tables[0].Rows.Count > 0)
                    {
                        string sevalue = Convert.ToString(dscc.Tables[0].Rows[0]["LinkValue"]);
                        string[] sevalue_split = sevalue.Split(new Char[] { ',' });
                        if (sevalue_split.Length > 0)
                        {
                            for (int les = 0; les < sevalue_split.Length; les++)
                            {
                                string s_value = sevalue_split[les];
                                for (int l = 0; l < cblcolumnorder2.Items.Count; l++)
                                {
                                    if (s_value == cblcolumnorder2.Items[l].Value)
                                    {
                                        cblcolumnorder2.Items[l].Selected = true;
                                        seval++;
                                    }
                                }
                            }
                            // Checked only when every item matched; a stored value with a
                            // duplicate piece adds an extra hit to that count.
                            if (seval == cblcolumnorder2.Items.Count)
                            {
                                CheckBox_column2.Checked = true;
                            }
                            else
                            {
                                CheckBox_column2.Checked = false;
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex) { }
    }

    /// <summary>
    /// Same test as columncount, applied to cblcolumnorder2, returning false when nothing is
    /// ticked.
    /// </summary>
    public bool columncountcompany()
    {
        bool cel = false;
        try
        {
            for (int cc = 0; cc < cblcolumnorder2.Items.Count; cc++)
            {
                if (cblcolumnorder2.Items[cc].Selected == true)
                {
                    cel = true;
                }
            }
        }
        catch
        {
        }
        return cel;
    }

    /// <summary>
    /// Same flow as loadcolumns for the "Letter Inward others" setting. cblcolumnorder5 supplies
    /// the columns, colordothers and lb_colorderothers receive them, and CheckBox_column5 follows
    /// the read-back. Any exception is discarded and ends the method at that step.
    /// </summary>
    public void loadcolumns_others(object sender, EventArgs e)
    {
        try
        {
            string LinkName = "Letter Inward others";
            string colval = "";
            int count = 0;
            DataSet dscol = new DataSet();
            lb_colorderothers.Items.Clear();
            string selqueryclr = "select LinkValue from New_InsSettings where LinkName='" + LinkName + "' and  user_code='" + SqlText(usercode) + "' and college_code='" + SqlText(collegecode1) + "'";
            dscol.Clear();
            dscol = d2.select_method_wo_parameter(selqueryclr, "Text");
            // columncountothers decides whether the current ticks on cblcolumnorder5 are used;
            // otherwise the saved row or the all-items default takes over.
            if (columncountothers() == true)
            {
                if (cblcolumnorder5.Items.Count > 0)
                {
                    colordothers.Clear();
                    for (int i = 0; i < cblcolumnorder5.Items.Count; i++)
                    {
                        if (cblcolumnorder5.Items[i].Selected == true)
                        {
                            colordothers.Add((Convert.ToString(cblcolumnorder5.Items[i].Value)));
                            if (colval == "")
                            {
                                colval = Convert.ToString(cblcolumnorder5.Items[i].Value);
                                lb_colorderothers.Items.Add(new ListItem(cblcolumnorder5.Items[i].Text, cblcolumnorder5.Items[i].Value));
                            }
                            else
                            {
                                colval = colval + ',' + Convert.ToString(cblcolumnorder5.Items[i].Value);
                                lb_colorderothers.Items.Add(new ListItem(cblcolumnorder5.Items[i].Text, cblcolumnorder5.Items[i].Value));
                            }
                        }
                    }
                }
            }
            else if (dscol.Tables.Count > 0 && dscol.Tables[0].Rows.Count > 0)
            {
                // Restore path: the stored pieces fill colordothers and lb_colorderothers in
                // stored order, and the display text is looked up in cblcolumnorder5.
                colordothers.Clear();
                lb_colorderothers.Items.Clear();
                for (int j = 0; j < dscol.Tables[0].Rows.Count; j++)
                {
                    string colorder = Convert.ToString(dscol.Tables[0].Rows[j]["LinkValue"]);
                    string[] values = colorder.Split(new char[] { ',' });
                    if (values.Length > 0)
                    {
                        for (int k = 0; k < values.Length; k++)
                        {
                            colordothers.Add((Convert.ToString(values[k])));
                            if (colval == "")
                            {
                                colval = Convert.ToString(values[k]);
                            }
                            else
                            {
                                colval = colval + ',' + Convert.ToString(values[k]);
                            }
                            // Stored pieces are column names, found in cblcolumnorder5 by value.
                            lb_colorderothers.Items.Add(new ListItem(cblcolumnorder5.Items.FindByValue(values[k]).Text, values[k]));
                        }
                    }
                }
            }
            else
            {
                // Default path: every item of cblcolumnorder5 is ticked and its value is appended
                // to colval in list order.
                colordothers.Clear();
                for (int i = 0; i < cblcolumnorder5.Items.Count; i++)
                {
                    cblcolumnorder5.Items[i].Selected = true;
                    colordothers.Add((Convert.ToString(cblcolumnorder5.Items[i].Value)));
                    if (colval == "")
                    {
                        colval = Convert.ToString(cblcolumnorder5.Items[i].Value);
                    }
                    else
                    {
                        colval = colval + ',' + Convert.ToString(cblcolumnorder5.Items[i].Value);
                    }
                }
            }
            if (colval != "" && colval != null)
            {
                string updatequery = " if exists(select * from New_InsSettings where LinkName='" + LinkName + "' and college_code='" + SqlText(collegecode1) + "' and user_Code='" + SqlText(usercode) + "') update New_InsSettings set LinkValue='" + SqlText(colval) + "' where LinkName='" + LinkName + "' and user_code='" + SqlText(usercode) + "' and college_code='" + SqlText(collegecode1) + "' else insert into New_InsSettings (LinkName,LinkValue,user_code,college_code)values('" + LinkName + "','" + SqlText(colval) + "','" + SqlText(usercode) + "','" + SqlText(collegecode1) + "')";
                count = d2.update_method_wo_parameter(updatequery, "Text");
            }
            // The read-back runs only after a write that returns exactly 1. It ticks the stored
            // columns from the first row and sets CheckBox_column5 from the match count.
            if (count == 1)
            {
                string selcol = "select LinkValue from New_InsSettings where LinkName='" + LinkName + "' and  user_code='" + SqlText(usercode) + "' and college_code='" + SqlText(collegecode1) + "' ";
                DataSet dscc = new DataSet();
                dscc.Clear();
                dscc = d2.select_method_wo_parameter(selcol, "Text");
                if (dscc.Tables.Count > 0)
                {
                    int seval = 0;
                    if (dscc.Tables[0].Rows.Count > 0)
                    {
                        string sevalue = Convert.ToString(dscc.Tables[0].Rows[0]["LinkValue"]);
                        string[] sevalue_split = sevalue.Split(new Char[] { ',' });
                        if (sevalue_split.Length > 0)
                        {
                            for (int les = 0; les < sevalue_split.Length; les++)
                            {
                                string s_value = sevalue_split[les];
                                for (int l = 0; l < cblcolumnorder5.Items.Count; l++)
                                {
                                    if (s_value == cblcolumnorder5.Items[l].Value)
                                    {
                                        cblcolumnorder5.Items[l].Selected = true;
                                        seval++;
                                    }
                                }
                            }
                            // With 4 items and stored "a,b,c,d", seval is 4 and CheckBox_column5
                            // is checked; with "a,b" it is 2 and the box is cleared.
                            if (seval == cblcolumnorder5.Items.Count)
                            {
                                CheckBox_column5.Checked = true;
                            }
                            else
                            {
                                CheckBox_column5.Checked = false;
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex) { }
    }

    /// <summary>
    /// Ticking Iscompleted hides both radio buttons and relabels btn_pop1go as "Yes". Unticking
    /// does nothing here, so the radios stay hidden and the label stays "Yes" until other code
    /// changes them, such as ddl_change showing the radios again for a completed view.
    /// </summary>
    public void Iscompleted_check(object sender, EventArgs e)
    {
        if (Iscompleted.Checked == true)
        {
            Radio_accept.Visible = false;
            Radio_reject.Visible = false;
            btn_pop1go.Text = "Yes";
        }
    }
}
