/*
 * Shows or hides the sender-category filter controls on the letter inward report page, where each
 * category has a button, labels and usually a text box. The visibility follows the checked items
 * in cbl_select or the single cb_selectall box. cbl_select_SelectedIndexChanged maps list
 * positions 0 to 7 to fixed control groups and recomputes every group on each change.
 * showsenderfilters sets all groups at once from cb_selectall, and selectallsenders only checks
 * the list items. tag_Click toggles the selection popup, and btn_go_Click hides the result panels
 * and grid before calling view.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using System.Data.OleDb;
using System.Drawing.Printing;

public partial class LetterInwardReport : System.Web.UI.Page
{



    /// <summary>
    /// Item positions, not their values or text, decide which group changes, so reordering or
    /// inserting list items shifts every mapping. Index 0 drives only imgbtn_all and Label2, and
    /// indexes 1 to 7 each drive four controls. Items past index 7 match no branch and change
    /// nothing. Example: with items 0 and 3 checked, the all and parents groups show, while the
    /// groups for indexes 1, 2 and 4 to 7 are hidden.
    /// </summary>
    protected void cbl_select_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            // Every item is visited, checked or not, so visibility ends up matching the whole list
            // rather than only the item just clicked.
            for (int i = 0; i < cbl_select.Items.Count; i++)
            {
                if (cbl_select.Items[i].Selected == true)
                {
                    if (i == 0)
                    {
                        imgbtn_all.Visible = true;
                        Label2.Visible = true;
                    }
                    else if (i == 1)
                    {
                        imgbtn_stud.Visible = true;
                        lbl_student.Visible = true;
                        txt_stud.Visible = true;
                        lbl_stud.Visible = true;
                    }
                    else if (i == 2)
                    {
                        imgbtn_staff.Visible = true;
                        lbl_staff.Visible = true;

                        txt_stf.Visible = true;
                        lbl_stf.Visible = true;

                    }
                    else if (i == 3)
                    {
                        imgbtn_parents.Visible = true;
                        lbl_parents.Visible = true;
                        txt_parnt.Visible = true;
                        lbl_parnt.Visible = true;
                    }
                    else if (i == 4)
                    {
                        imgbtn_company.Visible = true;
                        lbl_company.Visible = true;
                        lbl_comp.Visible = true;
                        txt_comp.Visible = true;
                    }
                    else if (i == 5)
                    {
                        imgbtn_individual.Visible = true;
                        lbl_individual.Visible = true;
                        lbl_indiv.Visible = true;
                        txt_indiv.Visible = true;
                    }
                    else if (i == 6)
                    {
                        imgbtn_magazine.Visible = true;
                        lbl_magazine.Visible = true;
                        lbl_magaz.Visible = true;
                        txt_magaz.Visible = true;
                    }
                    else if (i == 7)
                    {
                        imgbtn_others.Visible = true;
                        lbl_others.Visible = true;
                        lbl_othr.Visible = true;
                        txt_othr.Visible = true;
                    }
                }
                else
                {
                    // This branch mirrors the checked branch control for control, so a group added
                    // or renamed in one branch must be changed in the other too.
                    if (i == 0)
                    {
                        imgbtn_all.Visible = false;
                        Label2.Visible = false;
                    }
                    else if (i == 1)
                    {
                        imgbtn_stud.Visible = false;
                        lbl_student.Visible = false;

                        txt_stud.Visible = false;
                        lbl_stud.Visible = false;
                    }
                    else if (i == 2)
                    {
                        imgbtn_staff.Visible = false;
                        lbl_staff.Visible = false;

                        txt_stf.Visible = false;
                        lbl_stf.Visible = false;

                    }
                    else if (i == 3)
                    {
                        imgbtn_parents.Visible = false;
                        lbl_parents.Visible = false;

                        txt_parnt.Visible = false;
                        lbl_parnt.Visible = false;
                    }
                    else if (i == 4)
                    {
                        imgbtn_company.Visible = false;
                        lbl_company.Visible = false;
                        lbl_comp.Visible = false;
                        txt_comp.Visible = false;
                    }
                    else if (i == 5)
                    {
                        imgbtn_individual.Visible = false;
                        lbl_individual.Visible = false;
                        lbl_indiv.Visible = false;
                        txt_indiv.Visible = false;
                    }
                    else if (i == 6)
                    {
                        imgbtn_magazine.Visible = false;
                        lbl_magazine.Visible = false;
                        lbl_magaz.Visible = false;
                        txt_magaz.Visible = false;
                    }
                    else if (i == 7)
                    {
                        imgbtn_others.Visible = false;
                        lbl_others.Visible = false;
                        lbl_othr.Visible = false;
                        txt_othr.Visible = false;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // An exception ends the loop early, so groups after the failing item keep whatever
            // visibility they had before.
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    /// <summary>
    /// Sets all eight groups from cb_selectall alone and ignores which list items are checked. It
    /// touches exactly the controls the list handler touches, so whichever of the two runs last
    /// decides what is shown.
    /// </summary>
    public void showsenderfilters()
    {
        // Checked shows every group, including ones whose list items are unchecked.
        if (cb_selectall.Checked == true)
        {
            imgbtn_all.Visible = true;
            Label2.Visible = true;
            imgbtn_stud.Visible = true;
            lbl_student.Visible = true;

            txt_stud.Visible = true;
            lbl_stud.Visible = true;

            imgbtn_staff.Visible = true;
            lbl_staff.Visible = true;

            txt_stf.Visible = true;
            lbl_stf.Visible = true;

            imgbtn_parents.Visible = true;
            lbl_parents.Visible = true;

            txt_parnt.Visible = true;
            lbl_parnt.Visible = true;

            imgbtn_company.Visible = true;
            lbl_company.Visible = true;
            lbl_comp.Visible = true;
            txt_comp.Visible = true;

            imgbtn_individual.Visible = true;
            lbl_individual.Visible = true;
            lbl_indiv.Visible = true;
            txt_indiv.Visible = true;

            imgbtn_magazine.Visible = true;
            lbl_magazine.Visible = true;
            lbl_magaz.Visible = true;
            txt_magaz.Visible = true;

            imgbtn_others.Visible = true;
            lbl_others.Visible = true;
            lbl_othr.Visible = true;
            txt_othr.Visible = true;




        }
        else
        {
            // Unchecked hides every group, even ones whose list items are still checked.
            imgbtn_all.Visible = false;
            Label2.Visible = false;
            imgbtn_stud.Visible = false;
            lbl_student.Visible = false;
            txt_stud.Visible = false;
            lbl_stud.Visible = false;

            imgbtn_staff.Visible = false;
            lbl_staff.Visible = false;
            txt_stf.Visible = false;
            lbl_stf.Visible = false;

            imgbtn_parents.Visible = false;
            lbl_parents.Visible = false;

            txt_parnt.Visible = false;
            lbl_parnt.Visible = false;

            imgbtn_company.Visible = false;
            lbl_company.Visible = false;
            lbl_comp.Visible = false;
            txt_comp.Visible = false;

            imgbtn_individual.Visible = false;
            lbl_individual.Visible = false;
            lbl_indiv.Visible = false;
            txt_indiv.Visible = false;

            imgbtn_magazine.Visible = false;
            lbl_magazine.Visible = false;
            lbl_magaz.Visible = false;
            txt_magaz.Visible = false;

            imgbtn_others.Visible = false;
            lbl_others.Visible = false;
            lbl_othr.Visible = false;
            txt_othr.Visible = false;
        }
    }

    /// <summary>
    /// Each call flips popup_select's current visibility, so successive clicks alternate between
    /// opening and closing it.
    /// </summary>
    public void tag_Click(object sender, EventArgs e)
    {
        if (popup_select.Visible == true)
        {
            popup_select.Visible = false;
        }
        else
        {
            popup_select.Visible = true;
        }


    }

    /// <summary>
    /// Checks every item but does not update the controls; they change only when showsenderfilters
    /// or the list's change handler runs. An empty list does nothing.
    /// </summary>
    public void selectallsenders()
    {
        try
        {
            // Setting Selected in code does not raise the list's change handler, so the filter
            // controls stay as they were until that handler or showsenderfilters runs.
            if (cbl_select.Items.Count > 0)
            {
                for (int i = 0; i < cbl_select.Items.Count; i++)
                {
                    cbl_select.Items[i].Selected = true;
                }
            }
        }
        catch (Exception ex)
        {
            // Failures here go to d2.sendErrorMail with the same page name and collegecode1 as the
            // list handler, so both report alike.
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }


    /// <summary>
    /// Runs the report for the current filters after clearing the previous output.
    /// </summary>
    public void btn_go_Click(object sender, EventArgs e)
    {
        // The seven result panels and Fpspread9 are hidden before view runs, so anything view does
        // not make visible again stays hidden, and output from an earlier search does not linger
        // beside the new one.
        div_company.Visible = false;
        div_individual.Visible = false;
        div_mag.Visible = false;
        div_others.Visible = false;
        div_parent.Visible = false;
        div_staff.Visible = false;
        div_all.Visible = false;
        Fpspread9.Visible = false;
        view();
    }

}
