using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Net.Mail;
using System.Net.Mime;
using System.Net.NetworkInformation;
using DravanoDataAccess;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Web.Configuration;
using System.Drawing.Imaging;
using FarPoint.Web.Spread;
using Farpoint = FarPoint.Web.Spread;

public partial class LetterInwardReport : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    private static string SqlText(string value)
    {
        // Doubling each single quote keeps a value with an apostrophe, such as O'Brien, inside the
        // quoted SQL literal. A null value becomes an empty literal, so the lookup matches no row
        // rather than failing.
        return value == null ? "" : value.Replace("'", "''");
    }

    public string getdepartment(string dept)
    {
        string strdept = d2.GetFunction("select Dept_Name  from Department where Dept_Code ='" + SqlText(dept) + "'");
        return strdept;
    }

    public string getstaffname(string staff)
    {
        string strdept = d2.GetFunction("select staff_name  from staffmaster where staff_code ='" + SqlText(staff) + "'");
        return strdept;
    }

    /// <summary>
    /// Priority labels come from the TAPri master values. The sibling lookups differ only in
    /// criteria: TASta, TDSta and TAcst.
    /// </summary>
    public string gettext(string text)
    {
        string strdept = d2.GetFunction("select MasterValue  from CO_MasterValues where MasterCriteria='TAPri' and MasterCode ='" + SqlText(text) + "'");
        return strdept;
    }

    public string gettext1(string text)
    {
        string strdept = d2.GetFunction("select MasterValue  from CO_MasterValues where MasterCriteria='TASta' and MasterCode ='" + SqlText(text) + "'");
        return strdept;
    }

    public string gettextpop(string text)
    {
        string strdept = d2.GetFunction("select MasterValue  from CO_MasterValues where MasterCriteria='TDSta' and MasterCode ='" + SqlText(text) + "'");
        return strdept;
    }

    public string gettextpopact(string text)
    {
        string strdept = d2.GetFunction("select  MasterValue  from CO_MasterValues where MasterCriteria='TAcst' and MasterCode ='" + SqlText(text) + "'");
        return strdept;
    }

    public string gettextbank(string text)
    {
        string bankname = d2.GetFunction("select BankName from FM_FinBankMaster where BankPK ='" + SqlText(text) + "'");
        return bankname;
    }

    public string getstudenamespd(string txt)
    {
        // Only rows with CC and DelFlag at zero and an exam flag other than DEBAR match, so a roll
        // number outside that set yields no name.
        string studname = d2.GetFunction("select Stud_Name from Registration where CC=0 and DelFlag =0 and Exam_Flag <>'DEBAR' and Roll_No='" + SqlText(txt) + "'");
        return studname;
    }

    public void imgbtn_staff_Click(object sender, EventArgs e)
    {
        try
        {
            string linkname = "";
            linkname = "Letter Inward";
            int j = 0;
            // The saved column choice is stored per user and per college under the fixed link
            // name, and only the first matching row is read.
            string sqlstr = "select LinkValue from New_InsSettings where LinkName='" + linkname + "' and  user_code='" + SqlText(usercode) + "' and college_code='" + SqlText(collegecode1) + "'";
            string linkvalue = "";
            ds.Clear();
            ds = d2.select_method_wo_parameter(sqlstr, "Text");
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                linkvalue = Convert.ToString(ds.Tables[0].Rows[0]["LinkValue"]);
                // The stored value is a comma-separated list of column values, for example "1,3,4"
                // ticks the items whose values are 1, 3 and 4.
                string[] colvalue = linkvalue.Split(',');
                if (colvalue.Length > 0)
                {
                    for (int k = 0; k < colvalue.Length; k++)
                    {
                        string actualcolvalue = colvalue[k].ToString();
                        for (int l = 0; l < cblcolumnorder.Items.Count; l++)
                        {
                            if (actualcolvalue == cblcolumnorder.Items[l].Value)
                            {
                                cblcolumnorder.Items[l].Selected = true;
                                // j counts matches, so a repeated entry in the saved list counts
                                // twice. "Select all" is ticked only when the count equals the
                                // item count.
                                j = j + 1;
                            }
                        }
                    }
                    if (j == cblcolumnorder.Items.Count)
                    {
                        CheckBox_column.Checked = true;
                    }
                    else
                    {
                        CheckBox_column.Checked = false;
                    }
                }
            }

            // The columns are loaded after the saved ticks are restored, and this also happens
            // when no saved row exists.
            loadcolumns(sender, e);
            staff_search();

        }
        catch (Exception ex)
        {
        }
    }
}
