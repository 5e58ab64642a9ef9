/*
 * Restores the saved column choices of the letter inward "others" report, then loads its columns
 * and runs its search. The saved value is a comma-separated list read from the settings table for
 * the current user and college, and each entry that matches a checkbox item's value ticks that
 * item.
 */
#region Namespace Declaration

using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

#endregion Namespace Declaration

public partial class LetterInwardReport : System.Web.UI.Page
{

    #region Load Coloumn List

    public void imgbtn_others_Click(object sender, EventArgs e)
    {
        try
        {
            string LinkName = "";
            LinkName = "Letter Inward others";
            int row_count5 = 0;
            // Single quotes in the user and college codes are doubled so they stay inside the SQL
            // string literals.
            string select_column_order5 = "select LinkValue from New_InsSettings where LinkName='" + LinkName + "' and  user_code='" + usercode.Replace("'", "''") + "' and college_code='" + collegecode1.Replace("'", "''") + "'";
            // ds is shared page state, so it is cleared before this query's result replaces it.
            ds.Clear();
            ds = d2.select_method_wo_parameter(select_column_order5, "Text");
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                string OrderByColumn5 = Convert.ToString(ds.Tables[0].Rows[0]["LinkValue"]);
                string[] arr5 = OrderByColumn5.Split(',');
                if (arr5.Length > 0)
                {
                    for (int r = 0; r < arr5.Length; r++)
                    {
                        string bind_column = arr5[r];
                        for (int ro = 0; ro < cblcolumnorder5.Items.Count; ro++)
                        {
                            if (bind_column == cblcolumnorder5.Items[ro].Value)
                            {
                                cblcolumnorder5.Items[ro].Selected = true;
                                row_count5++;
                            }
                        }
                    }
                    // For example, saved "A,B" against items A, B and C counts 2 of 3, so the
                    // select-all box is cleared.
                    if (row_count5 == cblcolumnorder5.Items.Count)
                    {
                        CheckBox_column5.Checked = true;
                    }
                    else
                    {
                        CheckBox_column5.Checked = false;
                    }
                }
            }
            // Runs even when no saved setting row was found.
            loadcolumns_others(sender, e);
            othr_search();
        }
        catch (Exception ex)
        {
            showsearcherror(ex, div_others, Fpspread7, lbl_err_other);
        }
    }

    #endregion Load Coloumn List
}
