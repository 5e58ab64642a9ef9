/*
 * Handles the report's date range and the student search button. Dates typed as dd/MM/yyyy are
 * split on '/' and their day and month parts swapped before Convert.ToDateTime. Any from-date
 * later than the to-date, and any to-date past the page's `date` value, is replaced with today's
 * date. The student button ticks the column checklist from a per-user, per-college saved setting,
 * sets the select-all box to match, then loads columns and runs the search.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Web.Services;
using FarPoint.Web.Spread;

public partial class LetterInwardReport : System.Web.UI.Page, IRequiresSessionState
{
    public void txt_fromdate_TextChanged(object sender, EventArgs e)
    {
        try
        {
            // Both boxes must hold text, or nothing is checked; text without two slashes makes the
            // index lookups throw, which lands in the catch.
            if (txt_fromdate.Text != "" && txt_todate.Text != "")
            {
                DateTime dt = new DateTime();
                DateTime Now = new DateTime();
                string MyEndDate = txt_fromdate.Text;
                string MyEndDate1 = txt_todate.Text;
                string[] Mystring = MyEndDate.Split('/');
                // Reorders dd/MM/yyyy into MM/dd/yyyy before Convert.ToDateTime, which parses with
                // the current culture.
                string MyDate1 = Mystring[1] + "/" + Mystring[0] + "/" + Mystring[2];
                dt = Convert.ToDateTime(MyDate1);
                string[] Mystring1 = MyEndDate1.Split('/');
                string MyDate2 = Mystring1[1] + "/" + Mystring1[0] + "/" + Mystring1[2];
                Now = Convert.ToDateTime(MyDate2);
                TimeSpan ts = Now - dt;
                int Months = ts.Days;
                // A start date after the end date is reset to today, formatted back as dd/MM/yyyy.
                if (dt > Now)
                {
                    txt_fromdate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                    lbl_erroralert.Visible = false;
                }
            }
        }
        catch (Exception ex)
        {
            // Failures, including malformed dates, are passed to sendErrorMail rather than shown
            // on the page.
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }
    public void txt_todate_TextChanged(object sender, EventArgs e)
    {
        try
        {
            if (txt_todate.Text != "" && txt_fromdate.Text != "")
            {
                DateTime dt = new DateTime();
                DateTime Now = new DateTime();
                DateTime dtnow = new DateTime();
                string MyEndDate = txt_fromdate.Text;
                string MyEndDate1 = txt_todate.Text;
                string[] Mystring = MyEndDate.Split('/');
                string MyDate1 = Mystring[1] + "/" + Mystring[0] + "/" + Mystring[2];
                dt = Convert.ToDateTime(MyDate1);
                string[] Mystring1 = MyEndDate1.Split('/');
                string MyDate2 = Mystring1[1] + "/" + Mystring1[0] + "/" + Mystring1[2];
                Now = Convert.ToDateTime(MyDate2);
                // `date` goes through the same day/month swap and serves as the upper limit for
                // the end date.
                string[] Mystring2 = date.Split('/');
                string MyDate3 = Mystring2[1] + "/" + Mystring2[0] + "/" + Mystring2[2];
                dtnow = Convert.ToDateTime(MyDate3);
                TimeSpan ts = Now - dt;
                int Months = ts.Days;
                // An end date later than `date` is replaced with today's date.
                if (dtnow < Now)
                {
                    txt_todate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                }
            }
        }
        catch (Exception ex)
        {
            d2.sendErrorMail(ex, collegecode1, "LetterInwardReport");
        }
    }

    public void imgbtn_stud_Click(object sender, EventArgs e)
    {
        try
        {
            string sqlstr = "";
            sqlstr = "Letter Inward student";
            int commcount;
            commcount = 0;
            string qs;
            // Single quotes in the user and college codes are doubled so each value stays inside
            // its SQL string literal.
            qs = "select LinkValue from New_InsSettings where LinkName='" + sqlstr + "' and  user_code='" + usercode.Replace("'", "''") + "' and college_code='" + collegecode1.Replace("'", "''") + "'";
            ds.Clear();
            ds = d2.select_method_wo_parameter(qs, "Text");
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // LinkValue holds a comma-separated list of the column values saved for this user
                // and college.
                string column_field = Convert.ToString(ds.Tables[0].Rows[0]["LinkValue"]);
                string[] split_fiels = column_field.Split(',');
                if (split_fiels.Length > 0)
                {
                    for (int fldcount = 0; fldcount < split_fiels.Length; fldcount++)
                    {
                        string fldval = split_fiels[fldcount];
                        for (int addcol = 0; addcol < cblcolumnorder0.Items.Count; addcol++)
                        {
                            // Each saved value ticks every checklist item whose Value matches it
                            // exactly, and each tick adds one to commcount.
                            if (fldval == cblcolumnorder0.Items[addcol].Value)
                            {
                                cblcolumnorder0.Items[addcol].Selected = true;
                                commcount++;
                            }
                        }
                    }
                    // Example: with 4 items and a saved "a,b,c,d" where all four match, commcount
                    // reaches 4 and the select-all box is checked; with only 3 matches it is
                    // cleared.
                    if (commcount == cblcolumnorder0.Items.Count)
                    {
                        CheckBox_column0.Checked = true;
                    }
                    else
                    {
                        CheckBox_column0.Checked = false;
                    }

                }
            }

            // These calls also run when no saved setting is found, leaving the checklist as it
            // was.
            loadcolumns_stud(sender, e);
            stud_search();
        }
        catch (Exception ex)
        {
            // Errors go to showsearcherror along with the student panel, spread and label.
            showsearcherror(ex, div_student, Fpspread1, lbl_err_stud);
        }
    }
}
