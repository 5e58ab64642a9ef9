/*
 * Clicking the company image button reads the comma-separated column list saved for this setting
 * name, user and college in New_InsSettings, and ticks the matching entries in cblcolumnorder2. It
 * then sets CheckBox_column2 by whether the match count equals the item count, and calls
 * loadcolumns_company and company_search. Any exception goes to showsearcherror along with the
 * company panel, spread and error label.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DravanoDataAccess;
using System.Net.Mail;
using System.Web.Configuration;
using FarPoint.Web.Spread;
using System.Data.OleDb;
public partial class LetterInwardReport : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    public void imgbtn_company_Click(object sender, EventArgs e)
    {
        try
        {
            string group_user = "";
            group_user = "Letter Inward company";
            int itemcount = 0;

            // Single quotes in usercode and collegecode1 are doubled so the values stay inside the
            // SQL string literals.
            string linkname = "select LinkValue from New_InsSettings where LinkName='" + group_user + "' and  user_code='" + usercode.Replace("'", "''") + "' and college_code='" + collegecode1.Replace("'", "''") + "'";
            ds.Clear();
            ds = d2.select_method_wo_parameter(linkname, "Text");
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                string item = Convert.ToString(ds.Tables[0].Rows[0]["LinkValue"]);
                string[] split1 = item.Split(new Char[] { ',' });
                if (split1.Length > 0)
                {

                    // Entries are only selected here, never cleared, so items already ticked stay
                    // ticked. Example: the value "1,3" against items 1, 2 and 3 gives itemcount 2,
                    // so the check-all box is cleared.
                    for (int row = 0; row < split1.Length; row++)
                    {
                        string strsplit = split1[row];
                        for (int i = 0; i < cblcolumnorder2.Items.Count; i++)
                        {

                            if (strsplit == cblcolumnorder2.Items[i].Value)
                            {
                                cblcolumnorder2.Items[i].Selected = true;
                                itemcount += 1;
                            }
                        }
                    }
                    if (itemcount == cblcolumnorder2.Items.Count)
                    {
                        CheckBox_column2.Checked = true;
                    }
                    else
                    {
                        CheckBox_column2.Checked = false;
                    }
                }
            }
            // This runs even when no saved row exists, so the columns load with whatever items are
            // already ticked.
            loadcolumns_company(sender, e);
            company_search();
        }
        catch (Exception ex)
        {
            showsearcherror(ex, div_company, Fpspread4, lbl_err_comp);
        }
    }

}
