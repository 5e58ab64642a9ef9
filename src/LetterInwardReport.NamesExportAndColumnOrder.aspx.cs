/*
 * Serves a letter inward report page. Static script methods answer autocomplete requests by
 * building a LIKE prefix query and returning what WS.Getname gives back. The instance handlers
 * export or print one of several Fpspread grids, choosing the grid by which div panel is visible,
 * tested in a fixed order. The page also has column-order groups for the student, parent, company,
 * individual, mag and others audiences. Each group ties a CheckBoxList, a select-all CheckBox, an
 * order TextBox and a remove LinkButton to two lists: column names in the order they were picked,
 * and the matching item positions as strings. A group's item-change, select-all and remove
 * handlers all edit that same pair of lists, and the order shown in the TextBox is rebuilt from
 * the name list after each change.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using System.Web.Services;
using System.Data.SqlClient;
using DravanoDataAccess;

public partial class LetterInwardReport : System.Web.UI.Page
{
    /// <summary>
    /// Autocomplete source for roll numbers. It returns Roll_No values that start with prefixText,
    /// limited to registrations with CC 0, DelFlag 0 and an Exam_Flag other than DEBAR. Because it
    /// is static and marked as a web and script method, it runs without page state and can be
    /// called from client script.
    /// </summary>
    [System.Web.Services.WebMethod]
    [System.Web.Script.Services.ScriptMethod]
    public static List<string> Getrno(string prefixText)
    {
        WebService WS = new WebService();
        List<string> name = new List<string>();
        // Single quotes are doubled so a typed apostrophe stays inside the string literal. A null
        // prefix becomes empty, which turns the pattern into '%' and matches every registration
        // that passes the other filters.
        string query = "select Roll_No from Registration where CC=0 and DelFlag =0 and Exam_Flag <>'DEBAR' and Roll_No like '" + (prefixText ?? "").Replace("'", "''") + "%'";
        // The empty list created above is replaced by whatever WS.Getname returns for this query.
        name = WS.Getname(query);
        return name;
    }

    /// <summary>
    /// Looks up students whose name starts with prefixText. It joins applyn to Registration on
    /// app_no, then through Degree to course and Department. No column comes from course or
    /// Department, but the joins keep only students whose degree has matching rows in both tables.
    /// </summary>
    [System.Web.Script.Services.ScriptMethod]
    [System.Web.Services.WebMethod]
    public static List<string> Getstudname(string prefixText)
    {
        WebService WS = new WebService();
        List<string> name = new List<string>();
        // Two columns are selected, student name first and roll number second, so each match hands
        // both values to WS.Getname. The CC, DelFlag and Exam_Flag filters are the same as in
        // Getrno.
        string query = "select a.stud_name,r.Roll_No from applyn a,Registration r ,Degree d,course c,Department dt  where a.app_no=r.app_no and r.degree_code=d.Degree_Code and d.Course_Id=c.Course_Id and d.Dept_Code=dt.Dept_Code  and r.CC=0 and r.DelFlag =0 and r.Exam_Flag <>'DEBAR' and a.stud_name like '" + (prefixText ?? "").Replace("'", "''") + "%'";
        name = WS.Getname(query);
        return name;
    }

    /// <summary>
    /// Returns staff names starting with prefixText, limited to staffmaster rows where resign and
    /// settled are both 0.
    /// </summary>
    [System.Web.Script.Services.ScriptMethod]
    [System.Web.Services.WebMethod]
    public static List<string> Getstaff(string prefixText)
    {
        WebService WS = new WebService();
        List<string> name = new List<string>();
        string query = "select staff_name  from staffmaster where resign =0 and settled =0 and staff_name like  '" + (prefixText ?? "").Replace("'", "''") + "%'";
        name = WS.Getname(query);
        return name;
    }

    /// <summary>
    /// Returns parent names from applyn that start with prefixText, with no other filter and no
    /// distinct, so a name shared by several applications comes back once per row.
    /// </summary>
    [System.Web.Services.WebMethod]
    [System.Web.Script.Services.ScriptMethod]
    public static List<string> Getparentname(string prefixText)
    {
        WebService WS = new WebService();
        List<string> name = new List<string>();
        string query = "select parent_name from applyn where parent_name like '" + (prefixText ?? "").Replace("'", "''") + "%'";
        name = WS.Getname(query);
        return name;
    }

    /// <summary>
    /// The four TapalInward lookups below share one pattern: distinct values starting with
    /// prefixText, narrowed by a fixed MemType literal. This one reads FromName where MemType is
    /// '4'.
    /// </summary>
    [System.Web.Script.Services.ScriptMethod]
    [System.Web.Services.WebMethod]
    public static List<string> getcompname(string prefixText)
    {
        WebService WS = new WebService();
        List<string> name = new List<string>();
        // distinct keeps each sender name once, even when many inward rows carry it.
        string query = "select distinct FromName  from TapalInward where MemType='4' and FromName like '" + (prefixText ?? "").Replace("'", "''") + "%'";
        name = WS.Getname(query);
        return name;
    }

    /// <summary>
    /// Same query shape as getcompname, but for rows with MemType '5'.
    /// </summary>
    [System.Web.Services.WebMethod]
    [System.Web.Script.Services.ScriptMethod]
    public static List<string> getindivame(string prefixText)
    {
        WebService WS = new WebService();
        List<string> name = new List<string>();
        string query = "select distinct FromName  from TapalInward where MemType='5' and FromName like '" + (prefixText ?? "").Replace("'", "''") + "%'";
        name = WS.Getname(query);
        return name;
    }

    /// <summary>
    /// Unlike the other TapalInward lookups, this one matches and returns MagazineName rather than
    /// FromName, for rows with MemType '6'.
    /// </summary>
    [System.Web.Services.WebMethod]
    [System.Web.Script.Services.ScriptMethod]
    public static List<string> getmagname(string prefixText)
    {
        WebService WS = new WebService();
        List<string> name = new List<string>();
        string query = "select distinct MagazineName  from TapalInward where MemType='6' and MagazineName like '" + (prefixText ?? "").Replace("'", "''") + "%'";
        name = WS.Getname(query);
        return name;
    }

    /// <summary>
    /// FromName lookup over TapalInward rows with MemType '7'.
    /// </summary>
    [System.Web.Script.Services.ScriptMethod]
    [System.Web.Services.WebMethod]
    public static List<string> getothers(string prefixText)
    {
        WebService WS = new WebService();
        List<string> name = new List<string>();
        string query = "select distinct FromName  from TapalInward where MemType='7' and FromName like '" + (prefixText ?? "").Replace("'", "''") + "%'";
        name = WS.Getname(query);
        return name;
    }

    /// <summary>
    /// Runs when the report-name box changes. It shows the name box, the export and print buttons
    /// and their label, then moves focus to the export button so the user can go straight on.
    /// </summary>
    protected void txtexcelname_TextChanged(object sender, EventArgs e)
    {
        try
        {
            txt_excelname.Visible = true;
            btn_Excel.Visible = true;
            btn_printmaster.Visible = true;
            lbl_reportname.Visible = true;
            btn_Excel.Focus();
            // An empty name shows lbl_norec with whatever text it already holds. A non-empty name
            // hides the label and clears its text.
            if (txt_excelname.Text == "")
            {
                lbl_norec.Visible = true;
            }
            else if (txt_excelname.Text != "")
            {
                lbl_norec.Visible = false;
                lbl_norec.Text = "";
            }
        }
        catch (Exception ex)
        {
            // Any exception is caught and passed to d2.sendErrorMail together with collegecode1
            // and the page name.
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    /// <summary>
    /// Exports the grid of the visible panel under the name typed in txt_excelname. A blank name
    /// shows a prompt instead of exporting.
    /// </summary>
    public void btnExcel_Click(object sender, EventArgs e)
    {
        try
        {
            string reportname = txt_excelname.Text;
            // Trim makes a name of only spaces count as blank. The untrimmed text is what gets
            // passed on as the report name.
            if (reportname.Trim() != "")
            {
                // Panels are tested in this order, and only the first visible one is exported:
                // student, parent, staff, company, individual, mag, others, all. If none is
                // visible, nothing is exported, but the message label below is still hidden.
                if (div_student.Visible == true)
                    d2.printexcelreport(Fpspread1, reportname);
                else if (div_parent.Visible == true)
                    d2.printexcelreport(Fpspread3, reportname);
                else if (div_staff.Visible == true)
                    d2.printexcelreport(Fpspread2, reportname);
                else if (div_company.Visible == true)
                    d2.printexcelreport(Fpspread4, reportname);
                else if (div_individual.Visible == true)
                    d2.printexcelreport(Fpspread5, reportname);
                else if (div_mag.Visible == true)
                    d2.printexcelreport(Fpspread6, reportname);
                else if (div_others.Visible == true)
                    d2.printexcelreport(Fpspread7, reportname);
                else if (div_all.Visible == true)
                    d2.printexcelreport(Fpspread9, reportname);


                lbl_norec.Visible = false;
            }
            else
            {
                // Shown when the name is blank or whitespace only. Focus still returns to the
                // export button afterwards.
                lbl_norec.Text = "Please Enter Your Report Name";
                lbl_norec.Visible = true;
            }
            btn_Excel.Focus();
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
            // Besides the call to d2.sendErrorMail, the full exception text, including its stack
            // trace, is written into lbl_norec on the page.
            lbl_norec.Text = ex.ToString();
        }
    }

    /// <summary>
    /// Builds a report header from the status filter, then hands the visible panel's grid, the page
    /// name and the header to Printcontrol.loadspreaddetails before showing Printcontrol.
    /// </summary>
    public void btn_printmaster_Click(object sender, EventArgs e)
    {
        try
        {
            #region Report header

            string statustype = string.Empty;
            // The status value is read only when txt_status shows something other than the
            // placeholder. cbl_status.SelectedItem must then be non-null; otherwise the
            // dereference throws and the catch below handles it.
            if (txt_status.Text.Trim() != "--Select--")
            {
                statustype = cbl_status.SelectedItem.Value;
            }
            string letstatustype = string.Empty;
            // Value '0' maps to Pending and '1' to Completed. Any other value leaves letstatustype
            // empty.
            if (statustype == "0")
            {
                letstatustype = "Pending";

            }
            if (statustype == "1")
            {
                letstatustype = "Completed";
            }
            DateTime dt = DateTime.Now;
            string dt5;
            // The d-M-yyyy format writes day and month without leading zeros and the year as four
            // digits, joined by hyphens, using the server's current time.
            dt5 = dt.ToString("d-M-yyyy");

            string header1 = string.Empty;
            // With a known status, the header gets a second line, joined by a newline character,
            // naming that status and today's date. If a status is chosen but its value is neither
            // '0' nor '1', header1 stays empty. With the placeholder it is only the title line.
            if (letstatustype != "")
            {
                header1 = "Letter Document Inward Report" + '\n' + "List of Documents " + letstatustype + " as on " + dt5;
            }
            if (txt_status.Text.Trim() == "--Select--")
            {
                header1 = "Letter Document Inward Report";
            }

            #endregion

            string pagename = "LetterInwardReport.aspx";
            // Same first-visible-panel choice as export, but here staff is tested before parent.
            // So with both panels visible, printing uses Fpspread2 while export uses Fpspread3.
            if (div_student.Visible == true)
                Printcontrol.loadspreaddetails(Fpspread1, pagename, header1);
            else if (div_staff.Visible == true)
                Printcontrol.loadspreaddetails(Fpspread2, pagename, header1);
            else if (div_parent.Visible == true)
                Printcontrol.loadspreaddetails(Fpspread3, pagename, header1);
            else if (div_company.Visible == true)
                Printcontrol.loadspreaddetails(Fpspread4, pagename, header1);
            else if (div_individual.Visible == true)
                Printcontrol.loadspreaddetails(Fpspread5, pagename, header1);
            else if (div_mag.Visible == true)
                Printcontrol.loadspreaddetails(Fpspread6, pagename, header1);
            else if (div_others.Visible == true)
                Printcontrol.loadspreaddetails(Fpspread7, pagename, header1);
            else if (div_all.Visible == true)
                Printcontrol.loadspreaddetails(Fpspread9, pagename, header1);
            // Printcontrol is made visible even when no panel was visible and nothing was loaded
            // into it.
            Printcontrol.Visible = true;
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    #region Column1

    /// <summary>
    /// Handles a tick or untick in cblcolumnorder. It finds which item changed from the postback
    /// target, updates ItemList (names in pick order) and Itemindex (their positions as strings),
    /// then rewrites tborder as the numbered order.
    /// </summary>
    public void cblcolumnorder_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            // Any single change clears the select-all box. It is ticked again further down only
            // when the list holds 22 names.
            CheckBox_column.Checked = false;
            // Item 0 is forced on and disabled, so it is always part of the order and the user
            // cannot untick it.
            cblcolumnorder.Items[0].Selected = true;
            cblcolumnorder.Items[0].Enabled = false;
            string selectedtext = string.Empty;
            int index;
            // A CheckBoxList item posts back with a target ending in '$' plus the item index, so
            // the last segment after splitting is the changed item's index. For example, a target
            // ending '$3' gives index 3. int.Parse throws if that segment is not a number.
            string postbackid = Request.Form["__EVENTTARGET"];
            string[] ss = postbackid.Split('$');
            index = int.Parse(ss[ss.Length - 1]);
            string si = Convert.ToString(index);

            if (cblcolumnorder.Items[index].Selected)
            {
                // Itemindex stops the same position from being added twice if the handler runs
                // again for an item already recorded.
                if (!Itemindex.Contains(si))
                {
                    // An empty order box marks the first pick, so item 0's text goes in first. For
                    // example, ticking item 3 first gives a list of item 0 then item 3.
                    if (tborder.Text == "")
                    {
                        ItemList.Add(cblcolumnorder.Items[0].Text);
                    }
                    ItemList.Add(cblcolumnorder.Items[index].Text.ToString());
                    Itemindex.Add(si);
                }
            }
            else
            {
                // Unticking removes the item's name by its text and its position by its index
                // string. List.Remove takes out only the first matching entry.
                ItemList.Remove(cblcolumnorder.Items[index].Text.ToString());
                Itemindex.Remove(si);
            }
            // This sweep removes every unticked item from both lists, which also covers items that
            // were cleared without their own event. Item 0 was forced on above, so it is never
            // removed here.
            for (int i = 0; i < cblcolumnorder.Items.Count; i++)
            {
                if (cblcolumnorder.Items[i].Selected == false)
                {
                    si = Convert.ToString(i);
                    ItemList.Remove(cblcolumnorder.Items[i].Text.ToString());
                    Itemindex.Remove(si);
                }
            }
            lnk_columnorder.Visible = true;
            tborder.Visible = true;
            tborder.Text = "";
            // Each name is followed by its 1-based position in brackets and two spaces. For
            // example, names A then B give "A(1)  B(2)  ".
            for (int i = 0; i < ItemList.Count; i++)
            {
                tborder.Text = tborder.Text + ItemList[i].ToString();
                tborder.Text = tborder.Text + "(" + (i + 1).ToString() + ")" + "  ";
            }
            // When the list reaches 22 names, the select-all box is ticked to match.
            if (ItemList.Count == 22)
            {
                CheckBox_column.Checked = true;
            }

            // The order box and the remove link are hidden only when the list ends up empty.
            if (ItemList.Count == 0)
            {
                tborder.Visible = false;
                lnk_columnorder.Visible = false;
            }
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    /// <summary>
    /// Select-all for cblcolumnorder. Ticking rebuilds both lists from every item in list order, so
    /// any earlier custom order is replaced by item order. Unticking clears every item and both
    /// lists.
    /// </summary>
    public void CheckBox_column_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            if (CheckBox_column.Checked == true)
            {
                // Clearing first keeps an earlier partial pick from being listed twice once every
                // item is appended below.
                ItemList.Clear();
                Itemindex.Clear();
                for (int i = 0; i < cblcolumnorder.Items.Count; i++)
                {
                    string si = Convert.ToString(i);
                    cblcolumnorder.Items[i].Selected = true;
                    lnk_columnorder.Visible = true;
                    ItemList.Add(cblcolumnorder.Items[i].Text.ToString());
                    Itemindex.Add(si);
                }
                lnk_columnorder.Visible = true;
                tborder.Visible = true;
                tborder.Text = "";
                int count = 0;
                // count always equals i + 1, so the numbering matches the 1-based positions
                // written by the item handler.
                for (int i = 0; i < ItemList.Count; i++)
                {
                    count = count + 1;

                    tborder.Text = tborder.Text + ItemList[i].ToString();
                    tborder.Text = tborder.Text + "(" + count + ")" + "  ";
                }

            }
            else
            {
                // Item 0 is unticked here too but stays disabled. It cannot be ticked by hand
                // until the next item change forces it on again.
                for (int i = 0; i < cblcolumnorder.Items.Count; i++)
                {
                    cblcolumnorder.Items[i].Selected = false;
                    lnk_columnorder.Visible = false;
                    ItemList.Clear();
                    Itemindex.Clear();
                    cblcolumnorder.Items[0].Enabled = false;

                }
                tborder.Text = "";
                tborder.Visible = false;
            }
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    /// <summary>
    /// Clears every tick, the select-all box and both lists, then hides the order box and the link.
    /// Unlike the untick branch of select-all, it leaves item 0's Enabled state as it was.
    /// </summary>
    public void LinkButtonsremove_Click(object sender, EventArgs e)
    {
        try
        {
            cblcolumnorder.ClearSelection();
            CheckBox_column.Checked = false;
            lnk_columnorder.Visible = false;
            ItemList.Clear();
            Itemindex.Clear();
            tborder.Text = "";
            tborder.Visible = false;
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    #endregion

    /// <summary>
    /// Same flow as cblcolumnorder_SelectedIndexChanged, applied to cblcolumnorder1, ItemList_par,
    /// Itemindex_par, tborder1 and LinkButton1. The select-all box it keeps in step is
    /// CheckBox_column11.
    /// </summary>
    public void cblcolumnorder1_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            CheckBox_column11.Checked = false;
            cblcolumnorder1.Items[0].Selected = true;
            cblcolumnorder1.Items[0].Enabled = false;
            string selectedtext = string.Empty;
            int index;
            string postbackid = Request.Form["__EVENTTARGET"];
            string[] ss = postbackid.Split('$');
            index = int.Parse(ss[ss.Length - 1]);
            string si = Convert.ToString(index);

            if (cblcolumnorder1.Items[index].Selected)
            {
                if (!Itemindex_par.Contains(si))
                {
                    // As in the first group, an empty tborder1 marks the first pick, so item 0's
                    // text is listed ahead of the clicked item.
                    if (tborder1.Text == "")
                    {
                        ItemList_par.Add(cblcolumnorder1.Items[0].Text);
                    }
                    ItemList_par.Add(cblcolumnorder1.Items[index].Text.ToString());
                    Itemindex_par.Add(si);
                }
            }
            else
            {
                ItemList_par.Remove(cblcolumnorder1.Items[index].Text.ToString());
                Itemindex_par.Remove(si);
            }
            for (int i = 0; i < cblcolumnorder1.Items.Count; i++)
            {
                if (cblcolumnorder1.Items[i].Selected == false)
                {
                    si = Convert.ToString(i);
                    ItemList_par.Remove(cblcolumnorder1.Items[i].Text.ToString());
                    Itemindex_par.Remove(si);
                }
            }
            LinkButton1.Visible = true;
            tborder1.Visible = true;
            tborder1.Text = "";
            for (int i = 0; i < ItemList_par.Count; i++)
            {
                tborder1.Text = tborder1.Text + ItemList_par[i].ToString();
                tborder1.Text = tborder1.Text + "(" + (i + 1).ToString() + ")" + "  ";
            }
            // Here too, 22 names tick CheckBox_column11.
            if (ItemList_par.Count == 22)
            {
                CheckBox_column11.Checked = true;
            }
            if (ItemList_par.Count == 0)
            {
                tborder1.Visible = false;
                LinkButton1.Visible = false;
            }
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    /// <summary>
    /// Despite its name, this handler reads and sets CheckBox_column11, the same box the item
    /// handler above clears and re-ticks. Its branches mirror CheckBox_column_CheckedChanged over
    /// the _par lists.
    /// </summary>
    public void CheckBox_column1_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            if (CheckBox_column11.Checked == true)
            {
                ItemList_par.Clear();
                Itemindex_par.Clear();
                for (int i = 0; i < cblcolumnorder1.Items.Count; i++)
                {
                    string si = Convert.ToString(i);
                    cblcolumnorder1.Items[i].Selected = true;
                    LinkButton1.Visible = true;
                    ItemList_par.Add(cblcolumnorder1.Items[i].Text.ToString());
                    Itemindex_par.Add(si);
                }
                LinkButton1.Visible = true;
                tborder1.Visible = true;
                tborder1.Text = "";
                int count = 0;
                for (int i = 0; i < ItemList_par.Count; i++)
                {
                    count = count + 1;
                    tborder1.Text = tborder1.Text + ItemList_par[i].ToString();
                    tborder1.Text = tborder1.Text + "(" + count + ")" + "  ";
                }
            }
            else
            {
                for (int i = 0; i < cblcolumnorder1.Items.Count; i++)
                {
                    cblcolumnorder1.Items[i].Selected = false;
                    LinkButton1.Visible = false;
                    ItemList_par.Clear();
                    Itemindex_par.Clear();
                    cblcolumnorder1.Items[0].Enabled = false;
                }
                tborder1.Text = "";
                tborder1.Visible = false;
            }
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    /// <summary>
    /// Resets the parent group: every tick, CheckBox_column11, both _par lists, tborder1 and
    /// LinkButton1.
    /// </summary>
    public void LinkButtonsremove1_Click(object sender, EventArgs e)
    {
        try
        {
            cblcolumnorder1.ClearSelection();
            CheckBox_column11.Checked = false;
            LinkButton1.Visible = false;
            ItemList_par.Clear();
            Itemindex_par.Clear();
            tborder1.Text = "";
            tborder1.Visible = false;
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }



    #region Company Column

    /// <summary>
    /// Company group. It follows the same flow with cblcolumnorder2, ItemList_comp, Itemindex_comp,
    /// tborder2 and LinkButton4, but the select-all box is re-ticked at 14 names instead of 22.
    /// </summary>
    public void cblcolumnorder2_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            CheckBox_column2.Checked = false;
            cblcolumnorder2.Items[0].Selected = true;
            cblcolumnorder2.Items[0].Enabled = false;
            string selectedtext = string.Empty;
            int index;
            string postbackid = Request.Form["__EVENTTARGET"];
            string[] ss = postbackid.Split('$');
            // The index comes from the postback target, as in the other item handlers, so it names
            // the item in cblcolumnorder2 that triggered this postback.
            index = int.Parse(ss[ss.Length - 1]);
            string si = Convert.ToString(index);

            if (cblcolumnorder2.Items[index].Selected)
            {
                if (!Itemindex_comp.Contains(si))
                {
                    if (tborder2.Text == "")
                    {
                        ItemList_comp.Add(cblcolumnorder2.Items[0].Text);
                    }
                    ItemList_comp.Add(cblcolumnorder2.Items[index].Text.ToString());
                    Itemindex_comp.Add(si);
                }
            }
            else
            {
                ItemList_comp.Remove(cblcolumnorder2.Items[index].Text.ToString());
                Itemindex_comp.Remove(si);
            }
            for (int i = 0; i < cblcolumnorder2.Items.Count; i++)
            {
                if (cblcolumnorder2.Items[i].Selected == false)
                {
                    si = Convert.ToString(i);
                    ItemList_comp.Remove(cblcolumnorder2.Items[i].Text.ToString());
                    Itemindex_comp.Remove(si);
                }
            }
            LinkButton4.Visible = true;
            tborder2.Visible = true;
            tborder2.Text = "";
            for (int i = 0; i < ItemList_comp.Count; i++)
            {
                tborder2.Text = tborder2.Text + ItemList_comp[i].ToString();
                tborder2.Text = tborder2.Text + "(" + (i + 1).ToString() + ")" + "  ";
            }

            // 14 is the count at which CheckBox_column2 is shown as ticked for this list.
            if (ItemList_comp.Count == 14)
            {
                CheckBox_column2.Checked = true;
            }
            if (ItemList_comp.Count == 0)
            {
                tborder2.Visible = false;
                LinkButton4.Visible = false;
            }
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    /// <summary>
    /// Select-all for the company group. Ticking lists every item of cblcolumnorder2 in item order;
    /// unticking clears items, lists and tborder2.
    /// </summary>
    public void CheckBox_column2_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            if (CheckBox_column2.Checked == true)
            {
                ItemList_comp.Clear();
                Itemindex_comp.Clear();
                for (int i = 0; i < cblcolumnorder2.Items.Count; i++)
                {
                    string si = Convert.ToString(i);
                    cblcolumnorder2.Items[i].Selected = true;
                    LinkButton4.Visible = true;
                    ItemList_comp.Add(cblcolumnorder2.Items[i].Text.ToString());
                    Itemindex_comp.Add(si);
                }
                LinkButton4.Visible = true;
                tborder2.Visible = true;
                tborder2.Text = "";
                int count = 0;

                for (int i = 0; i < ItemList_comp.Count; i++)
                {
                    count = count + 1;

                    tborder2.Text = tborder2.Text + ItemList_comp[i].ToString();
                    tborder2.Text = tborder2.Text + "(" + count + ")" + "  ";
                }
            }
            else
            {
                for (int i = 0; i < cblcolumnorder2.Items.Count; i++)
                {
                    cblcolumnorder2.Items[i].Selected = false;
                    LinkButton4.Visible = false;
                    ItemList_comp.Clear();
                    Itemindex_comp.Clear();
                    cblcolumnorder2.Items[0].Enabled = false;
                }
                tborder2.Text = "";
                tborder2.Visible = false;
            }
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    /// <summary>
    /// Resets the company group: every tick, CheckBox_column2, both _comp lists, tborder2 and
    /// LinkButton4.
    /// </summary>
    public void LinkButtonsremove2_Click(object sender, EventArgs e)
    {
        try
        {
            cblcolumnorder2.ClearSelection();
            CheckBox_column2.Checked = false;
            LinkButton4.Visible = false;
            ItemList_comp.Clear();
            Itemindex_comp.Clear();
            tborder2.Text = "";
            tborder2.Visible = false;
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    #endregion

    #region Individual Column

    /// <summary>
    /// Select-all for the individual group, over cblcolumnorder3 with ItemList_indi and
    /// Itemindex_indi. It has the same two branches as the other select-all handlers, with
    /// LinkButton5 as the remove link.
    /// </summary>
    public void CheckBox_column3_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            if (CheckBox_column3.Checked == true)
            {
                ItemList_indi.Clear();
                Itemindex_indi.Clear();
                for (int i = 0; i < cblcolumnorder3.Items.Count; i++)
                {
                    string si = Convert.ToString(i);
                    cblcolumnorder3.Items[i].Selected = true;
                    LinkButton5.Visible = true;
                    ItemList_indi.Add(cblcolumnorder3.Items[i].Text.ToString());
                    Itemindex_indi.Add(si);
                }
                LinkButton5.Visible = true;
                tborder3.Visible = true;
                tborder3.Text = "";

                int count = 0;
                for (int i = 0; i < ItemList_indi.Count; i++)
                {
                    count = count + 1;
                    tborder3.Text = tborder3.Text + ItemList_indi[i].ToString();
                    tborder3.Text = tborder3.Text + "(" + count + ")" + "  ";
                }

            }
            else
            {
                for (int i = 0; i < cblcolumnorder3.Items.Count; i++)
                {
                    cblcolumnorder3.Items[i].Selected = false;
                    LinkButton5.Visible = false;
                    ItemList_indi.Clear();
                    Itemindex_indi.Clear();
                    cblcolumnorder3.Items[0].Enabled = false;
                }
                tborder3.Text = "";
                tborder3.Visible = false;
            }
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    /// <summary>
    /// Resets the individual group: every tick, CheckBox_column3, both _indi lists and the order
    /// box.
    /// </summary>
    public void LinkButtonsremove3_Click(object sender, EventArgs e)
    {
        try
        {
            cblcolumnorder3.ClearSelection();
            CheckBox_column3.Checked = false;
            LinkButton5.Visible = false;
            ItemList_indi.Clear();
            Itemindex_indi.Clear();
            tborder3.Text = "";
            tborder3.Visible = false;
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    /// <summary>
    /// Item handler for the individual group. It has the same steps as the other item handlers, and
    /// its select-all threshold is 14 names.
    /// </summary>
    public void cblcolumnorder3_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            CheckBox_column3.Checked = false;
            cblcolumnorder3.Items[0].Selected = true;
            cblcolumnorder3.Items[0].Enabled = false;
            string selectedtext = string.Empty;
            int index;
            string postbackid = Request.Form["__EVENTTARGET"];
            string[] ss = postbackid.Split('$');
            index = int.Parse(ss[ss.Length - 1]);
            string si = Convert.ToString(index);

            if (cblcolumnorder3.Items[index].Selected)
            {
                if (!Itemindex_indi.Contains(si))
                {
                    // An empty tborder3 means nothing has been picked yet, so item 0's text is
                    // placed first.
                    if (tborder3.Text == "")
                    {
                        ItemList_indi.Add(cblcolumnorder3.Items[0].Text);
                    }
                    ItemList_indi.Add(cblcolumnorder3.Items[index].Text.ToString());
                    Itemindex_indi.Add(si);
                }
            }
            else
            {
                ItemList_indi.Remove(cblcolumnorder3.Items[index].Text.ToString());
                Itemindex_indi.Remove(si);
            }
            for (int i = 0; i < cblcolumnorder3.Items.Count; i++)
            {
                if (cblcolumnorder3.Items[i].Selected == false)
                {
                    si = Convert.ToString(i);
                    ItemList_indi.Remove(cblcolumnorder3.Items[i].Text.ToString());
                    Itemindex_indi.Remove(si);
                }
            }
            LinkButton5.Visible = true; tborder3.Visible = true;
            tborder3.Text = "";
            for (int i = 0; i < ItemList_indi.Count; i++)
            {
                tborder3.Text = tborder3.Text + ItemList_indi[i].ToString();
                tborder3.Text = tborder3.Text + "(" + (i + 1).ToString() + ")" + "  ";
            }
            // Reaching 14 names re-ticks CheckBox_column3.
            if (ItemList_indi.Count == 14)
            {
                CheckBox_column3.Checked = true;
            }
            if (ItemList_indi.Count == 0)
            {
                tborder3.Visible = false;
                LinkButton5.Visible = false;
            }
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    #endregion

    #region Mag Column

    /// <summary>
    /// Select-all for the mag group, over cblcolumnorder4 with ItemList_mag, Itemindex_mag,
    /// tborder4 and LinkButton6.
    /// </summary>
    public void CheckBox_column4_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            if (CheckBox_column4.Checked == true)
            {
                ItemList_mag.Clear();
                Itemindex_mag.Clear();
                for (int i = 0; i < cblcolumnorder4.Items.Count; i++)
                {
                    string si = Convert.ToString(i);
                    cblcolumnorder4.Items[i].Selected = true;
                    LinkButton6.Visible = true;
                    ItemList_mag.Add(cblcolumnorder4.Items[i].Text.ToString());
                    Itemindex_mag.Add(si);
                }
                LinkButton6.Visible = true;
                tborder4.Visible = true;
                tborder4.Text = "";
                int count = 0;
                for (int i = 0; i < ItemList_mag.Count; i++)
                {
                    count = count + 1;
                    tborder4.Text = tborder4.Text + ItemList_mag[i].ToString();
                    tborder4.Text = tborder4.Text + "(" + count + ")" + "  ";
                }
            }
            else
            {
                for (int i = 0; i < cblcolumnorder4.Items.Count; i++)
                {
                    cblcolumnorder4.Items[i].Selected = false;
                    LinkButton6.Visible = false;
                    ItemList_mag.Clear();
                    Itemindex_mag.Clear();
                    cblcolumnorder4.Items[0].Enabled = false;
                }
                tborder4.Text = "";
                tborder4.Visible = false;
            }
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    /// <summary>
    /// Resets the mag group: every tick, CheckBox_column4, both _mag lists and the order box.
    /// </summary>
    public void LinkButtonsremove4_Click(object sender, EventArgs e)
    {
        try
        {
            cblcolumnorder4.ClearSelection();
            CheckBox_column4.Checked = false;
            LinkButton6.Visible = false;
            ItemList_mag.Clear();
            Itemindex_mag.Clear();
            tborder4.Text = "";
            tborder4.Visible = false;
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    /// <summary>
    /// Item handler for the mag group. It has the same steps as the other item handlers, and
    /// CheckBox_column4 is re-ticked at 14 names.
    /// </summary>
    public void cblcolumnorder4_SelectedIndexChanged(object sender, EventArgs e)
    {

        try
        {
            CheckBox_column4.Checked = false;
            cblcolumnorder4.Items[0].Selected = true;
            cblcolumnorder4.Items[0].Enabled = false;
            string selectedtext = string.Empty;
            int index;
            string postbackid = Request.Form["__EVENTTARGET"];
            string[] ss = postbackid.Split('$');
            index = int.Parse(ss[ss.Length - 1]);
            string si = Convert.ToString(index);

            if (cblcolumnorder4.Items[index].Selected)
            {
                if (!Itemindex_mag.Contains(si))
                {
                    if (tborder4.Text == "")
                    {
                        ItemList_mag.Add(cblcolumnorder4.Items[0].Text);
                    }
                    ItemList_mag.Add(cblcolumnorder4.Items[index].Text.ToString());
                    Itemindex_mag.Add(si);
                }
            }
            else
            {
                ItemList_mag.Remove(cblcolumnorder4.Items[index].Text.ToString());
                Itemindex_mag.Remove(si);
            }
            // The sweep drops every unticked item from the _mag lists; item 0 stays because it was
            // forced on above.
            for (int i = 0; i < cblcolumnorder4.Items.Count; i++)
            {
                if (cblcolumnorder4.Items[i].Selected == false)
                {
                    si = Convert.ToString(i);
                    ItemList_mag.Remove(cblcolumnorder4.Items[i].Text.ToString());
                    Itemindex_mag.Remove(si);
                }
            }
            LinkButton6.Visible = true;
            tborder4.Visible = true;
            tborder4.Text = "";
            for (int i = 0; i < ItemList_mag.Count; i++)
            {
                tborder4.Text = tborder4.Text + ItemList_mag[i].ToString();
                tborder4.Text = tborder4.Text + "(" + (i + 1).ToString() + ")" + "  ";
            }

            if (ItemList_mag.Count == 14)
            {
                CheckBox_column4.Checked = true;
            }

            if (ItemList_mag.Count == 0)
            {
                tborder4.Visible = false;
                LinkButton6.Visible = false;
            }
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    #endregion

    #region Others Column

    /// <summary>
    /// Select-all for the others group, over cblcolumnorder5 with ItemList_othr, Itemindex_othr,
    /// tborder5 and LinkButton7. Ticking lists every item in item order; unticking clears them all.
    /// </summary>
    public void CheckBox_column5_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            if (CheckBox_column5.Checked == true)
            {
                ItemList_othr.Clear();
                Itemindex_othr.Clear();
                for (int i = 0; i < cblcolumnorder5.Items.Count; i++)
                {
                    string si = Convert.ToString(i);
                    cblcolumnorder5.Items[i].Selected = true;
                    LinkButton7.Visible = true;
                    ItemList_othr.Add(cblcolumnorder5.Items[i].Text.ToString());
                    Itemindex_othr.Add(si);
                }
                LinkButton7.Visible = true;
                tborder5.Visible = true;
                tborder5.Text = "";
                int count = 0;
                for (int i = 0; i < ItemList_othr.Count; i++)
                {
                    count = count + 1;
                    tborder5.Text = tborder5.Text + ItemList_othr[i].ToString();
                    tborder5.Text = tborder5.Text + "(" + count + ")" + "  ";
                }
            }
            else
            {
                for (int i = 0; i < cblcolumnorder5.Items.Count; i++)
                {
                    cblcolumnorder5.Items[i].Selected = false;
                    LinkButton7.Visible = false;
                    ItemList_othr.Clear();
                    Itemindex_othr.Clear();
                    // Item 0 is unticked like the rest but remains disabled.
                    cblcolumnorder5.Items[0].Enabled = false;
                }
                tborder5.Text = "";
                tborder5.Visible = false;
            }
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    /// <summary>
    /// Resets the others group: every tick, CheckBox_column5, both _othr lists, tborder5 and
    /// LinkButton7.
    /// </summary>
    public void LinkButtonsremove5_Click(object sender, EventArgs e)
    {
        try
        {
            cblcolumnorder5.ClearSelection();
            CheckBox_column5.Checked = false;
            LinkButton7.Visible = false;
            ItemList_othr.Clear();
            Itemindex_othr.Clear();
            tborder5.Text = "";
            tborder5.Visible = false;
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    #endregion
}
