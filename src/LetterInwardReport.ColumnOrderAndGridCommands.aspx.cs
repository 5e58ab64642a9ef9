/*
 * Handles postbacks for the letter inward report page. It keeps a user-chosen column order for
 * three check box lists, streams stored letter attachments from grid button cells, deletes ticked
 * grid rows and closes pop-ups. Each column list works with a pair of page-level lists: one holds
 * names in the order picked and the other holds item indexes as strings. It also uses an order
 * text box that shows those names with positions, a link button that clears them, and an "all"
 * check box that follows the held count. The grid handlers read the active row and column. On the
 * attachment column they look up lettertbl by the cell's Tag and text and write the file into the
 * response; on the detail column they open popview through view_details.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using DravanoDataAccess;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
public partial class LetterInwardReport : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{

    /// <summary>
    /// Keeps ItemList_othr (names in pick order) and Itemindex_othr (indexes as strings) in step
    /// with cblcolumnorder5 after one item changes, then rebuilds tborder5 from the name list.
    /// </summary>
    public void cblcolumnorder5_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            // The "all" box is cleared on every change and is set again only when the held count
            // reaches 14 further down.
            CheckBox_column5.Checked = false;
            int commcount;
            string Sprdcolumnset = string.Empty;
            // Item 0 is forced ticked and disabled, so the first column cannot be unticked from
            // the list box.
            cblcolumnorder5.Items[0].Selected = true;
            cblcolumnorder5.Items[0].Enabled = false;

            // The form value named by postEventSourceID is split on '$', and its last part is
            // parsed as the item index, so "x$list$3" gives 3. If the value is missing or its last
            // part is not a number, this throws and the catch mails the error.
            string strpagesetting = Request.Form[postEventSourceID];

            string[] strsplit = strpagesetting.Split('$');
            int index = int.Parse(strsplit[strsplit.Length - 1]);
            string splitindex = Convert.ToString(index);

            // Itemindex_othr, not the name list, guards against adding the same pick twice.
            if (cblcolumnorder5.Items[index].Selected == true)
            {
                if (!Itemindex_othr.Contains(splitindex))
                {
                    // An empty order box means this is the first pick, so the fixed first column is
                    // put at the head of the order. Only the box's text is checked, so if it was
                    // cleared while the list still held entries, it can be added a second time.
                    if (tborder5.Text == "")
                    {
                        ItemList_othr.Add(cblcolumnorder5.Items[0].Text);
                    }
                    ItemList_othr.Add(cblcolumnorder5.Items[index].Text.ToString());
                    Itemindex_othr.Add(splitindex);
                }
            }
            else
            {
                // Unticking the changed item drops its name and index from both lists.
                ItemList_othr.Remove(cblcolumnorder5.Items[index].Text.ToString());
                Itemindex_othr.Remove(splitindex);
            }

            //--------deselect
            for (commcount = 0; commcount < cblcolumnorder5.Items.Count; commcount++)
            {
                if (cblcolumnorder5.Items[commcount].Selected == false)
                {
                    splitindex = Convert.ToString(commcount);
                    ItemList_othr.Remove(cblcolumnorder5.Items[commcount].Text.ToString());
                    Itemindex_othr.Remove(splitindex);
                }
            }
            // Box and link are shown on every pass and hidden again below when nothing is held.
            LinkButton7.Visible = true;
            tborder5.Visible = true;
            tborder5.Text = "";

            // The order box lists names with 1-based positions, e.g. "Name(1)  Subject(2)  ".
            // Positions follow the order of picking, not the item order in the list box.
            for (int i = 0; i < ItemList_othr.Count; i++)
            {
                tborder5.Text = tborder5.Text + ItemList_othr[i].ToString();
                tborder5.Text = tborder5.Text + "(" + (i + 1).ToString() + ")" + "  ";
            }
            // When 14 names are held, every column counts as chosen and the "all" box is ticked
            // again.
            if (ItemList_othr.Count == 14)
                CheckBox_column5.Checked = true;
            // With no names held, the order box and its clear link are hidden.
            if (ItemList_othr.Count == 0)
            {
                tborder5.Visible = false;
                LinkButton7.Visible = false;
            }

        }
        catch (Exception ex)
        {
            // Any failure, such as a bad index or a missing form value, goes to d2.sendErrorMail
            // with collegecode1 and the page name, and no message is shown to the user.
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }
    /// <summary>
    /// Ticking selects every student column in list order, so positions match item order. For
    /// example, three items A, B, C give "A(1)  B(2)  C(3)  ". Unticking clears both lists, unticks
    /// every item and hides the box and link.
    /// </summary>
    public void CheckBox_column0_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            if (CheckBox_column0.Checked == true)
            {
                // Both lists are cleared before refilling, so repeated ticks add no duplicates.
                ItemList_stud.Clear();
                Itemindex_stud.Clear();
                // The link is made visible on each pass and again after the loop. The index string
                // added here is the item's position, which matches what the selection handler
                // stores.
                for (int i = 0; i < cblcolumnorder0.Items.Count; i++)
                {
                    String value = Convert.ToString(i);

                    cblcolumnorder0.Items[i].Selected = true;
                    LinkButton8.Visible = true;
                    ItemList_stud.Add(cblcolumnorder0.Items[i].Text.ToString());
                    Itemindex_stud.Add(value);

                }
                LinkButton8.Visible = true;
                tborder0.Visible = true;
                tborder0.Text = "";
                // dt gives 1-based positions, in the same format the selection handler writes.
                int dt = 0;
                for (int rowcount = 0; rowcount < ItemList_stud.Count; rowcount++)
                {
                    dt++;
                    tborder0.Text = tborder0.Text + ItemList_stud[rowcount].ToString();
                    tborder0.Text = tborder0.Text + "(" + dt.ToString() + ")" + "  ";
                }
            }
            else
            {
                // Clearing both lists inside the loop gives the same result as clearing them once.
                // Item 0 is unticked here but stays disabled until the next selection change ticks
                // it again.
                for (int i = 0; i < cblcolumnorder0.Items.Count; i++)
                {
                    cblcolumnorder0.Items[i].Selected = false;
                    LinkButton8.Visible = false;
                    ItemList_stud.Clear();
                    Itemindex_stud.Clear();
                    cblcolumnorder0.Items[0].Enabled = false;
                }
                tborder0.Text = "";
                tborder0.Visible = false;
            }
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }

    }
    /// <summary>
    /// Resets the student column order completely. ClearSelection unticks item 0 as well, and its
    /// disabled state is left as it was.
    /// </summary>
    public void LinkButtonsremove0_Click(object sender, EventArgs e)
    {
        try
        {
            cblcolumnorder0.ClearSelection();
            CheckBox_column0.Checked = false;
            LinkButton8.Visible = false;
            ItemList_stud.Clear();
            Itemindex_stud.Clear();
            tborder0.Text = "";
            tborder0.Visible = false;
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }
    /// <summary>
    /// Same pattern as the other-column handler, applied to cblcolumnorder0, ItemList_stud,
    /// Itemindex_stud, tborder0 and LinkButton8.
    /// </summary>
    public void cblcolumnorder0_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            CheckBox_column0.Checked = false;
            int commcount;
            string Sprdcolumnset = string.Empty;
            cblcolumnorder0.Items[0].Selected = true;
            cblcolumnorder0.Items[0].Enabled = false;


            string strpagesetting = Request.Form[postEventSourceID];

            string[] strsplit = strpagesetting.Split('$');
            // The last '$'-separated part of the posted source id is the index of the item that
            // changed.
            int index = int.Parse(strsplit[strsplit.Length - 1]);
            string splitindex = Convert.ToString(index);

            if (cblcolumnorder0.Items[index].Selected == true)
            {
                // A repeat tick of an index already held adds nothing.
                if (!Itemindex_stud.Contains(splitindex))
                {
                    // An empty tborder0 marks the first pick, so item 0's name is placed at the
                    // head of the order.
                    if (tborder0.Text == "")
                    {
                        ItemList_stud.Add(cblcolumnorder0.Items[0].Text);
                    }
                    ItemList_stud.Add(cblcolumnorder0.Items[index].Text.ToString());
                    Itemindex_stud.Add(splitindex);
                }
            }
            else
            {
                ItemList_stud.Remove(cblcolumnorder0.Items[index].Text.ToString());
                Itemindex_stud.Remove(splitindex);
            }

            //--------deselect
            for (commcount = 0; commcount < cblcolumnorder0.Items.Count; commcount++)
            {
                // Unticked items are swept out of both lists, while item 0 survives because it was
                // forced ticked above.
                if (cblcolumnorder0.Items[commcount].Selected == false)
                {
                    splitindex = Convert.ToString(commcount);
                    ItemList_stud.Remove(cblcolumnorder0.Items[commcount].Text.ToString());
                    Itemindex_stud.Remove(splitindex);
                }
            }
            LinkButton8.Visible = true;
            tborder0.Visible = true;
            tborder0.Text = "";

            for (int i = 0; i < ItemList_stud.Count; i++)
            {
                tborder0.Text = tborder0.Text + ItemList_stud[i].ToString();
                tborder0.Text = tborder0.Text + "(" + (i + 1).ToString() + ")" + "  ";
            }
            // 13 names, counting the fixed first column, sets the student "all" box.
            if (ItemList_stud.Count == 13)
                CheckBox_column0.Checked = true;
            // Hides the order box and link when the list holds no names.
            if (ItemList_stud.Count == 0)
            {
                tborder0.Visible = false;
                LinkButton8.Visible = false;
            }

        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    /// <summary>
    /// Ticking selects every item in cblcolumnorderall and lists them in item order in tborderall.
    /// Unticking clears both lists, unticks every item and hides the box and lnk_columnorderall.
    /// </summary>
    public void CheckBox_columnall_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            if (CheckBox_columnall.Checked == true)
            {
                // Both lists are cleared first, so ticking again does not duplicate names.
                ItemList_all.Clear();
                Itemindex_all.Clear();
                for (int i = 0; i < cblcolumnorderall.Items.Count; i++)
                {
                    String value = Convert.ToString(i);

                    cblcolumnorderall.Items[i].Selected = true;
                    lnk_columnorderall.Visible = true;
                    ItemList_all.Add(cblcolumnorderall.Items[i].Text.ToString());
                    Itemindex_all.Add(value);

                }
                lnk_columnorderall.Visible = true;
                tborderall.Visible = true;
                tborderall.Text = "";
                // Positions start at 1 and follow the order of the list box items.
                int dt = 0;
                for (int rowcount = 0; rowcount < ItemList_all.Count; rowcount++)
                {
                    dt++;
                    tborderall.Text = tborderall.Text + ItemList_all[rowcount].ToString();
                    tborderall.Text = tborderall.Text + "(" + dt.ToString() + ")" + "  ";
                }

            }
            else
            {
                // Item 0 is left disabled after unticking, and the selection handler ticks it
                // again on the next change.
                for (int i = 0; i < cblcolumnorderall.Items.Count; i++)
                {
                    cblcolumnorderall.Items[i].Selected = false;
                    lnk_columnorderall.Visible = false;
                    ItemList_all.Clear();
                    Itemindex_all.Clear();
                    cblcolumnorderall.Items[0].Enabled = false;
                }
                tborderall.Text = "";
                tborderall.Visible = false;
            }
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }
    /// <summary>
    /// Same order-keeping pattern for cblcolumnorderall. A 22-name count ticks CheckBox_columnall
    /// again.
    /// </summary>
    public void cblcolumnorderall_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            CheckBox_columnall.Checked = false;
            int commcount;
            string Sprdcolumnset = string.Empty;
            cblcolumnorderall.Items[0].Selected = true;
            cblcolumnorderall.Items[0].Enabled = false;
            // A ticked item is added to the order (after the fixed first column on the first
            // pick); the sweep below removes the unticked ones.
            string strpagesetting = Request.Form[postEventSourceID];

            string[] strsplit = strpagesetting.Split('$');
            // If the posted value lacks a numeric last part, int.Parse throws and the catch mails
            // the error.
            int index = int.Parse(strsplit[strsplit.Length - 1]);
            string splitindex = Convert.ToString(index);
            if (cblcolumnorderall.Items[index].Selected && !Itemindex_all.Contains(splitindex))
            {
                if (tborderall.Text == "")
                    ItemList_all.Add(cblcolumnorderall.Items[0].Text);
                ItemList_all.Add(cblcolumnorderall.Items[index].Text);
                Itemindex_all.Add(splitindex);
            }

            //--------deselect
            for (commcount = 0; commcount < cblcolumnorderall.Items.Count; commcount++)
            {
                // Each unticked item's name and index are removed, which is also how the item just
                // unticked leaves the order.
                if (cblcolumnorderall.Items[commcount].Selected == false)
                {
                    splitindex = Convert.ToString(commcount);
                    ItemList_all.Remove(cblcolumnorderall.Items[commcount].Text.ToString());
                    Itemindex_all.Remove(splitindex);
                }
            }
            lnk_columnorderall.Visible = true;
            tborderall.Visible = true;
            tborderall.Text = "";

            // Rebuilds the box text from scratch in pick order, for example "Date(1)  From(2)  ".
            for (int i = 0; i < ItemList_all.Count; i++)
            {
                tborderall.Text = tborderall.Text + ItemList_all[i].ToString();
                tborderall.Text = tborderall.Text + "(" + (i + 1).ToString() + ")" + "  ";
            }
            if (ItemList_all.Count == 22)
                CheckBox_columnall.Checked = true;
            // When no names are held, the box and the link are hidden.
            if (ItemList_all.Count == 0)
            {
                tborderall.Visible = false;
                lnk_columnorderall.Visible = false;
            }

        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }
    /// <summary>
    /// Clears every pick in the "all" column list, unticks its "all" box and hides the order box
    /// and link.
    /// </summary>
    public void LinkButtonsremoveall_Click(object sender, EventArgs e)
    {
        try
        {
            cblcolumnorderall.ClearSelection();
            CheckBox_columnall.Checked = false;
            lnk_columnorderall.Visible = false;
            ItemList_all.Clear();
            Itemindex_all.Clear();
            tborderall.Text = "";
            tborderall.Visible = false;
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }
    /// <summary>
    /// Sets the page-level Cellclick flag; the grid download handlers set it back to false.
    /// </summary>
    public void FpSpread1_CellClick(object sender, EventArgs e)
    {
        try
        {
            Cellclick = true;
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    /// <summary>
    /// Handles a button cell in Fpspread1. Column 2 streams the letter file named in that cell, and
    /// column 3 opens the detail pop-up. Iscompleted is hidden and unticked first on every command.
    /// </summary>
    protected void fpspread1_ButtonCommand(object sender, FarPoint.Web.Spread.SpreadCommandEventArgs e)
    {
        try
        {
            Iscompleted.Visible = false;
            Iscompleted.Checked = false;
            string actrow = "";
            string actcol = "";
            // The row and column come from the grid's active cell as strings and are converted
            // back to int for the checks below.
            actrow = Fpspread1.ActiveSheetView.ActiveRow.ToString();
            actcol = Fpspread1.ActiveSheetView.ActiveColumn.ToString();
            int actrowcount = e.SheetView.ActiveRow;
            int actcolcount = e.SheetView.ActiveColumn;
            if (Convert.ToInt32(actcol) == 2)
            {
                string appno = string.Empty;
                // The cell Tag supplies the fileid and the cell text supplies the filename; path1
                // keeps the name in a page field. A null Tag throws, and the error is mailed.
                appno = Fpspread1.Sheets[0].Cells[Convert.ToInt32(actrow), 2].Tag.ToString();
                path1 = Fpspread1.Sheets[0].Cells[Convert.ToInt32(actrow), 2].Text;
                // Single quotes in both values are doubled before they are placed in the SQL text.
                string getattdetails = "SELECT filename,filedata,filetype FROM lettertbl WHERE fileid='" + appno.Replace("'", "''") + "' and filename='" + path1.Replace("'", "''") + "'";
                DataSet get = d2.select_method(getattdetails, hat, "Text");
                // Response.End ends the request after the first row's bytes, so at most one file
                // is sent. When no row matches, nothing is written and the page renders as usual.
                for (int getrow = 0; getrow < get.Tables[0].Rows.Count; getrow++)
                {
                    Response.ContentType = get.Tables[0].Rows[getrow]["filetype"].ToString();
                    // The stored filename is quoted in the Content-Disposition header so the
                    // browser offers the file as a download.
                    Response.AddHeader("Content-Disposition", "attachment;filename=\"" + get.Tables[0].Rows[getrow]["filename"] + "\"");
                    Response.BinaryWrite((Byte[])(get.Tables[0].Rows[getrow]["filedata"]));
                    Response.End();
                    Cellclick = false;
                }
            }

            else if (Convert.ToInt32(actcol) == 3)
            {
                popview.Visible = true;
                view_details();
            }
        }

        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }

    }
    public void FpSpread1_SelectedIndexChanged(object sender, EventArgs e)
    {
    }


    /// <summary>
    /// Same attachment and detail handling for Fpspread2. loaddesc runs first on every command, and
    /// the Tag of column 2 holds a staff code used as the fileid.
    /// </summary>
    protected void fpspread2_ButtonCommand(object sender, FarPoint.Web.Spread.SpreadCommandEventArgs e)
    {
        try
        {

            loaddesc();
            string actrow = "";
            string actcol = "";
            actrow = Fpspread2.ActiveSheetView.ActiveRow.ToString();
            actcol = Fpspread2.ActiveSheetView.ActiveColumn.ToString();
            // Columns 2 and 3 are tested as separate ifs, and since one cell has one column, at
            // most one branch runs.
            if (Convert.ToInt32(actcol) == 2)
            {
                string staffcode = string.Empty;
                staffcode = Fpspread2.Sheets[0].Cells[Convert.ToInt32(actrow), 2].Tag.ToString();
                path1 = Fpspread2.Sheets[0].Cells[Convert.ToInt32(actrow), 2].Text;
                string getattdetails = "SELECT filename,filedata,filetype FROM lettertbl WHERE fileid='" + staffcode.Replace("'", "''") + "' and filename='" + path1.Replace("'", "''") + "'";
                DataSet get = d2.select_method(getattdetails, hat, "Text");
                for (int getrow = 0; getrow < get.Tables[0].Rows.Count; getrow++)
                {
                    Response.ContentType = get.Tables[0].Rows[getrow]["filetype"].ToString();
                    Response.AddHeader("Content-Disposition", "attachment;filename=\"" + get.Tables[0].Rows[getrow]["filename"] + "\"");
                    Response.BinaryWrite((Byte[])(get.Tables[0].Rows[getrow]["filedata"]));
                    Response.End();
                    Cellclick = false;
                }
            }
            if (Convert.ToInt32(actcol) == 3)
            {
                popview.Visible = true;
                view_details();
            }
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }

    }

    /// <summary>
    /// Fpspread3 uses the same layout: column 2 streams the attachment found by the Tag and file
    /// name, and column 3 opens popview.
    /// </summary>
    protected void fpspread3_ButtonCommand(object sender, FarPoint.Web.Spread.SpreadCommandEventArgs e)
    {
        try
        {
            string actrow = "";
            string actcol = "";
            actrow = Fpspread3.ActiveSheetView.ActiveRow.ToString();
            actcol = Fpspread3.ActiveSheetView.ActiveColumn.ToString();
            if (Convert.ToInt32(actcol) == 2)
            {
                string appno = string.Empty;
                appno = Fpspread3.Sheets[0].Cells[Convert.ToInt32(actrow), 2].Tag.ToString();
                path1 = Fpspread3.Sheets[0].Cells[Convert.ToInt32(actrow), 2].Text;
                string getattdetails = "SELECT filename,filedata,filetype FROM lettertbl WHERE fileid='" + appno.Replace("'", "''") + "' and filename='" + path1.Replace("'", "''") + "'";
                DataSet get = d2.select_method(getattdetails, hat, "Text");
                for (int getrow = 0; getrow < get.Tables[0].Rows.Count; getrow++)
                {
                    Response.ContentType = get.Tables[0].Rows[getrow]["filetype"].ToString();
                    Response.AddHeader("Content-Disposition", "attachment;filename=\"" + get.Tables[0].Rows[getrow]["filename"] + "\"");
                    Response.BinaryWrite((Byte[])(get.Tables[0].Rows[getrow]["filedata"]));
                    Response.End();
                    Cellclick = false;
                }
            }
            if (Convert.ToInt32(actcol) == 3)
            {
                popview.Visible = true;
                view_details();
            }
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    /// <summary>
    /// Fpspread4 has its attachment in column 1 and its detail button in column 2, one column left
    /// of the other grids.
    /// </summary>
    protected void fpspread4_ButtonCommand(object sender, FarPoint.Web.Spread.SpreadCommandEventArgs e)
    {
        try
        {
            string actrow = "";
            string actcol = "";
            actrow = Fpspread4.ActiveSheetView.ActiveRow.ToString();
            actcol = Fpspread4.ActiveSheetView.ActiveColumn.ToString();
            if (Convert.ToInt32(actcol) == 1)
            {
                string comname = string.Empty;
                // The column 1 Tag is used as the fileid in lettertbl.
                comname = Fpspread4.Sheets[0].Cells[Convert.ToInt32(actrow), 1].Tag.ToString();
                path1 = Fpspread4.Sheets[0].Cells[Convert.ToInt32(actrow), 1].Text;
                string getattdetails = "SELECT filename,filedata,filetype FROM lettertbl WHERE fileid='" + comname.Replace("'", "''") + "' and filename='" + path1.Replace("'", "''") + "'";
                DataSet get = d2.select_method(getattdetails, hat, "Text");
                for (int getrow = 0; getrow < get.Tables[0].Rows.Count; getrow++)
                {
                    Response.ContentType = get.Tables[0].Rows[getrow]["filetype"].ToString();
                    Response.AddHeader("Content-Disposition", "attachment;filename=\"" + get.Tables[0].Rows[getrow]["filename"] + "\"");
                    Response.BinaryWrite((Byte[])(get.Tables[0].Rows[getrow]["filedata"]));
                    Response.End();
                    Cellclick = false;
                }
            }
            if (Convert.ToInt32(actcol) == 2)
            {
                popview.Visible = true;
                view_details();
            }
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    /// <summary>
    /// Fpspread5 uses column 2 for the attachment and column 3 for the detail pop-up.
    /// </summary>
    protected void fpspread5_ButtonCommand(object sender, FarPoint.Web.Spread.SpreadCommandEventArgs e)
    {
        try
        {
            string actrow = "";
            string actcol = "";
            actrow = Fpspread5.ActiveSheetView.ActiveRow.ToString();
            actcol = Fpspread5.ActiveSheetView.ActiveColumn.ToString();
            if (Convert.ToInt32(actcol) == 2)
            {
                string comname = string.Empty;
                comname = Fpspread5.Sheets[0].Cells[Convert.ToInt32(actrow), 2].Tag.ToString();
                path1 = Fpspread5.Sheets[0].Cells[Convert.ToInt32(actrow), 2].Text;
                string getattdetails = "SELECT filename,filedata,filetype FROM lettertbl WHERE fileid='" + comname.Replace("'", "''") + "' and filename='" + path1.Replace("'", "''") + "'";
                DataSet get = d2.select_method(getattdetails, hat, "Text");
                for (int getrow = 0; getrow < get.Tables[0].Rows.Count; getrow++)
                {
                    Response.ContentType = get.Tables[0].Rows[getrow]["filetype"].ToString();
                    Response.AddHeader("Content-Disposition", "attachment;filename=\"" + get.Tables[0].Rows[getrow]["filename"] + "\"");
                    Response.BinaryWrite((Byte[])(get.Tables[0].Rows[getrow]["filedata"]));
                    Response.End();
                    Cellclick = false;
                }
            }
            if (Convert.ToInt32(actcol) == 3)
            {
                popview.Visible = true;
                view_details();
            }
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    /// <summary>
    /// Fpspread6 streams from column 2, whose Tag is the fileid, and opens details from column 3.
    /// </summary>
    protected void fpspread6_ButtonCommand(object sender, FarPoint.Web.Spread.SpreadCommandEventArgs e)
    {
        try
        {
            string actrow = "";
            string actcol = "";
            actrow = Fpspread6.ActiveSheetView.ActiveRow.ToString();
            actcol = Fpspread6.ActiveSheetView.ActiveColumn.ToString();
            if (Convert.ToInt32(actcol) == 2)
            {
                string magcode = string.Empty;
                magcode = Fpspread6.Sheets[0].Cells[Convert.ToInt32(actrow), 2].Tag.ToString();
                path1 = Fpspread6.Sheets[0].Cells[Convert.ToInt32(actrow), 2].Text;
                string getattdetails = "SELECT filename,filedata,filetype FROM lettertbl WHERE fileid='" + magcode.Replace("'", "''") + "' and filename='" + path1.Replace("'", "''") + "'";
                DataSet get = d2.select_method(getattdetails, hat, "Text");
                for (int getrow = 0; getrow < get.Tables[0].Rows.Count; getrow++)
                {
                    Response.ContentType = get.Tables[0].Rows[getrow]["filetype"].ToString();
                    Response.AddHeader("Content-Disposition", "attachment;filename=\"" + get.Tables[0].Rows[getrow]["filename"] + "\"");
                    Response.BinaryWrite((Byte[])(get.Tables[0].Rows[getrow]["filedata"]));
                    Response.End();
                    Cellclick = false;
                }
            }
            if (Convert.ToInt32(actcol) == 3)
            {
                popview.Visible = true;
                view_details();
            }
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    /// <summary>
    /// Fpspread7 follows the same column 2 and column 3 layout as Fpspread6.
    /// </summary>
    protected void fpspread7_ButtonCommand(object sender, FarPoint.Web.Spread.SpreadCommandEventArgs e)
    {
        try
        {
            string actrow = "";
            string actcol = "";
            actrow = Fpspread7.ActiveSheetView.ActiveRow.ToString();
            actcol = Fpspread7.ActiveSheetView.ActiveColumn.ToString();
            if (Convert.ToInt32(actcol) == 2)
            {
                string magcode = string.Empty;
                magcode = Fpspread7.Sheets[0].Cells[Convert.ToInt32(actrow), 2].Tag.ToString();
                path1 = Fpspread7.Sheets[0].Cells[Convert.ToInt32(actrow), 2].Text;
                string getattdetails = "SELECT filename,filedata,filetype FROM lettertbl WHERE fileid='" + magcode.Replace("'", "''") + "' and filename='" + path1.Replace("'", "''") + "'";
                DataSet get = d2.select_method(getattdetails, hat, "Text");
                for (int getrow = 0; getrow < get.Tables[0].Rows.Count; getrow++)
                {
                    Response.ContentType = get.Tables[0].Rows[getrow]["filetype"].ToString();
                    Response.AddHeader("Content-Disposition", "attachment;filename=\"" + get.Tables[0].Rows[getrow]["filename"] + "\"");
                    Response.BinaryWrite((Byte[])(get.Tables[0].Rows[getrow]["filedata"]));
                    Response.End();
                    Cellclick = false;
                }
            }
            if (Convert.ToInt32(actcol) == 3)
            {
                popview.Visible = true;
                view_details();
            }
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }
    /// <summary>
    /// Fpspread8 has only the attachment action, and it sits in column 0. No column here opens the
    /// detail pop-up.
    /// </summary>
    protected void fpspread8_ButtonCommand(object sender, FarPoint.Web.Spread.SpreadCommandEventArgs e)
    {
        try
        {
            string actrow = "";
            string actcol = "";
            actrow = Fpspread8.ActiveSheetView.ActiveRow.ToString();
            actcol = Fpspread8.ActiveSheetView.ActiveColumn.ToString();
            if (Convert.ToInt32(actcol) == 0)
            {
                string magcode = string.Empty;
                magcode = Fpspread8.Sheets[0].Cells[Convert.ToInt32(actrow), 0].Tag.ToString();
                path1 = Fpspread8.Sheets[0].Cells[Convert.ToInt32(actrow), 0].Text;
                string getattdetails = "SELECT filename,filedata,filetype FROM lettertbl WHERE fileid='" + magcode.Replace("'", "''") + "' and filename='" + path1.Replace("'", "''") + "'";
                DataSet get = d2.select_method(getattdetails, hat, "Text");
                for (int getrow = 0; getrow < get.Tables[0].Rows.Count; getrow++)
                {
                    Response.ContentType = get.Tables[0].Rows[getrow]["filetype"].ToString();
                    Response.AddHeader("Content-Disposition", "attachment;filename=\"" + get.Tables[0].Rows[getrow]["filename"] + "\"");
                    Response.BinaryWrite((Byte[])(get.Tables[0].Rows[getrow]["filedata"]));
                    Response.End();
                    Cellclick = false;
                }

            }
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    /// <summary>
    /// Fpspread9 takes the attachment from column 1 and the detail pop-up from column 2.
    /// </summary>
    protected void fpspread9_ButtonCommand(object sender, FarPoint.Web.Spread.SpreadCommandEventArgs e)
    {
        try
        {
            string actrow = "";
            string actcol = "";
            actrow = Fpspread9.ActiveSheetView.ActiveRow.ToString();
            actcol = Fpspread9.ActiveSheetView.ActiveColumn.ToString();
            if (Convert.ToInt32(actcol) == 1)
            {
                string magcode = string.Empty;
                magcode = Fpspread9.Sheets[0].Cells[Convert.ToInt32(actrow), 1].Tag.ToString();
                path1 = Fpspread9.Sheets[0].Cells[Convert.ToInt32(actrow), 1].Text;
                string getattdetails = "SELECT filename,filedata,filetype FROM lettertbl WHERE fileid='" + magcode.Replace("'", "''") + "' and filename='" + path1.Replace("'", "''") + "'";
                DataSet get = d2.select_method(getattdetails, hat, "Text");
                for (int getrow = 0; getrow < get.Tables[0].Rows.Count; getrow++)
                {
                    Response.ContentType = get.Tables[0].Rows[getrow]["filetype"].ToString();
                    Response.AddHeader("Content-Disposition", "attachment;filename=\"" + get.Tables[0].Rows[getrow]["filename"] + "\"");
                    Response.BinaryWrite((Byte[])(get.Tables[0].Rows[getrow]["filedata"]));
                    Response.End();
                    Cellclick = false;
                }
            }
            if (Convert.ToInt32(actcol) == 2)
            {
                popview.Visible = true;
                view_details();
            }
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    /// <summary>
    /// Deletes TapalInward rows for each ticked row of the first visible grid, checked in order
    /// Fpspread1 to Fpspread7. Only one grid is processed per click. A row counts as ticked when
    /// its column 1 value converts to "1".
    /// </summary>
    public void btn_del_stud_Click(object sender, EventArgs e)
    {
        try
        {
            string val = "";
            string actrow = "";
            bool checkval = false;
            int delret = 0;
            if (Fpspread1.Visible == true)
            {
                for (int i = 0; i < Fpspread1.Sheets[0].RowCount; i++)
                {
                    val = Convert.ToString(Fpspread1.Sheets[0].Cells[i, 1].Value);
                    if (val == "1")
                    {
                        // The key is read from the ticked row i.
                        actrow = Convert.ToString(i);
                        string imgvalbt = Fpspread1.Sheets[0].Cells[Convert.ToInt32(actrow), 5].Text;
                        // For Fpspread1 the key is the Tag of column 4, matched against App_No
                        // with MemType 1.
                        string appno = Convert.ToString(Fpspread1.Sheets[0].Cells[Convert.ToInt32(actrow), 4].Tag);
                        string upqry = "delete TapalInward where App_No='" + appno.Replace("'", "''") + "' and MemType='1'";
                        delret = d2.update_method_wo_parameter(upqry, "Text");
                    }
                }
            }
            else if (Fpspread2.Visible == true)
            {
                for (int i = 0; i < Fpspread2.Sheets[0].RowCount; i++)
                {
                    val = Convert.ToString(Fpspread2.Sheets[0].Cells[i, 1].Value);
                    if (val == "1")
                    {
                        actrow = Convert.ToString(i);
                        string imgvalbt = Fpspread2.Sheets[0].Cells[Convert.ToInt32(actrow), 5].Text;
                        // For Fpspread2 the Tag of column 4 is a staff code, matched against
                        // staff_code with MemType 2.
                        string staffcode = Convert.ToString(Fpspread2.Sheets[0].Cells[Convert.ToInt32(actrow), 4].Tag);
                        string upqry = "delete TapalInward where staff_code='" + staffcode.Replace("'", "''") + "' and MemType='2'";
                        delret = d2.update_method_wo_parameter(upqry, "Text");
                    }
                }
            }
            else if (Fpspread3.Visible == true)
            {
                for (int i = 0; i < Fpspread3.Sheets[0].RowCount; i++)
                {
                    val = Convert.ToString(Fpspread3.Sheets[0].Cells[i, 1].Value);
                    if (val == "1")
                    {
                        actrow = Convert.ToString(i);
                        string imgvalbt = Fpspread3.Sheets[0].Cells[Convert.ToInt32(actrow), 6].Text;
                        // Fpspread3 keeps its key one column further right, in the Tag of column
                        // 5, with MemType 3.
                        string appno = Convert.ToString(Fpspread3.Sheets[0].Cells[Convert.ToInt32(actrow), 5].Tag);
                        string upqry = "delete TapalInward where App_No='" + appno.Replace("'", "''") + "' and MemType='3'";
                        delret = d2.update_method_wo_parameter(upqry, "Text");
                    }
                }
            }
            else if (Fpspread4.Visible == true)
            {
                for (int i = 0; i < Fpspread4.Sheets[0].RowCount; i++)
                {
                    val = Convert.ToString(Fpspread4.Sheets[0].Cells[i, 1].Value);
                    if (val == "1")
                    {
                        actrow = Convert.ToString(i);
                        string compname = Fpspread4.Sheets[0].Cells[Convert.ToInt32(actrow), 6].Text;
                        // Every TapalInward row with this FromName and MemType 4 is deleted, not
                        // only the one shown in the grid.
                        string upqry = "delete TapalInward where FromName='" + compname.Replace("'", "''") + "' and MemType='4'";
                        delret = d2.update_method_wo_parameter(upqry, "Text");
                    }
                }
            }
            else if (Fpspread5.Visible == true)
            {
                for (int i = 0; i < Fpspread5.Sheets[0].RowCount; i++)
                {
                    val = Convert.ToString(Fpspread5.Sheets[0].Cells[i, 1].Value);
                    if (val == "1")
                    {
                        actrow = Convert.ToString(i);
                        // Fpspread5 deletes by the FromName text in column 6 with MemType 5.
                        string compname = Fpspread5.Sheets[0].Cells[Convert.ToInt32(actrow), 6].Text;
                        string upqry = "delete TapalInward where FromName='" + compname.Replace("'", "''") + "' and MemType='5'";
                        delret = d2.update_method_wo_parameter(upqry, "Text");
                    }
                }
            }
            else if (Fpspread6.Visible == true)
            {
                for (int i = 0; i < Fpspread6.Sheets[0].RowCount; i++)
                {
                    val = Convert.ToString(Fpspread6.Sheets[0].Cells[i, 1].Value);
                    if (val == "1")
                    {
                        actrow = Convert.ToString(i);
                        string mag_isbn_no = Fpspread6.Sheets[0].Cells[Convert.ToInt32(actrow), 6].Text;
                        // Fpspread6 matches the column 6 text against MagazineName with MemType 6.
                        string upqry = "delete TapalInward where MagazineName='" + Convert.ToString(mag_isbn_no).Replace("'", "''") + "' and MemType='6'";
                        delret = d2.update_method_wo_parameter(upqry, "Text");
                    }
                }
            }
            else if (Fpspread7.Visible == true)
            {
                string fname = "";
                for (int i = 0; i < Fpspread7.Sheets[0].RowCount; i++)
                {
                    val = Convert.ToString(Fpspread7.Sheets[0].Cells[i, 1].Value);
                    if (val == "1")
                    {
                        actrow = Convert.ToString(i);
                        // Fpspread7 deletes by the FromName text in column 6 with MemType 7.
                        fname = Fpspread7.Sheets[0].Cells[Convert.ToInt32(actrow), 6].Text;
                        string upqry = "delete TapalInward where FromName='" + Convert.ToString(fname).Replace("'", "''") + "' and MemType='7'";
                        delret = d2.update_method_wo_parameter(upqry, "Text");
                    }
                }
            }
            // delret holds only the result of the last delete run. It stays 0 when no row was
            // ticked, or when the visible grid is none of the seven.
            if (delret != 0)
            {
                checkval = true;
            }
            // The prompt needs both a deleted row and a ticked row.
            if (checkval && actrow != "")
            {
                // Div7 and its message are shown only after the delete statements above have run.
                Div7.Visible = true;
                di7cnfm.Visible = true;
                Label3.Text = "You Want To Delete This Record";
            }
        }
        catch (Exception ex)
        {
            // Besides being mailed, the error message is shown in imgdiv2 through Label1.
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
            imgdiv2.Visible = true;
            Label1.Text = ex.Message;
        }
    }
    /// <summary>
    /// Hides the Div7 prompt only; nothing else on the page changes.
    /// </summary>
    public void btn_cls_cnmf_Click(object sender, EventArgs e)
    {
        Div7.Visible = false;
    }

    /// <summary>
    /// Closes the error pop-up and reruns the search picked by ViewState["staff"]: "1" runs
    /// stud_search, "2" staff_search, "4" company_search, "7" othr_search and "9" all_search. Any
    /// other value, or none, runs no search.
    /// </summary>
    public void btnerrclose_Click(object sender, EventArgs e)
    {
        imgdiv2.Visible = false;

        if (Convert.ToString(ViewState["staff"]) == "1")
        {
            stud_search();
        }
        if (Convert.ToString(ViewState["staff"]) == "2")
        {
            staff_search();
        }
        if (Convert.ToString(ViewState["staff"]) == "4")
        {
            company_search();
        }
        if (Convert.ToString(ViewState["staff"]) == "7")
        {
            othr_search();
        }
        if (Convert.ToString(ViewState["staff"]) == "9")
        {
            all_search();
        }
    }



    /// <summary>
    /// Closes the detail pop-up and reloads its lists with loaddesc and loaddesc1. It then clears
    /// the detail and receiver boxes and resets the date box to today in dd/MM/yyyy form, e.g.
    /// "05/03/2024".
    /// </summary>
    public void btn_popclose_Click(object sender, EventArgs e)
    {
        popview.Visible = false;
        loaddesc();
        loaddesc1();

        txt_viewdetails4.Text = "";
        txt_receiveperson.Text = "";
        txt_popviewdate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");

    }
}
