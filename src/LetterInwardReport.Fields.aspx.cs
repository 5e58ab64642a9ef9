/*
 * Holds the page's working state and one check used when choosing report columns:
 * columncountothers scans the cblcolumnorder5 check box list and reports whether any entry is
 * ticked. Instance fields are rebuilt with each page object, so once per request. The static lists
 * and strings live for the whole application and are shared by every request and user, so their
 * contents carry over between postbacks.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using DravanoDataAccess;

public partial class LetterInwardReport : System.Web.UI.Page
{
    string usercode = string.Empty;
    string collegecode1 = string.Empty;
    string collegecode = string.Empty;
    string singleuser = string.Empty;
    string group_user = string.Empty;
    string staffcodesession = "";
    string error = "";
    DAccess2 d2 = new DAccess2();
    DataSet ds = new DataSet();
    DataSet ds1 = new DataSet();
    DataSet ds2 = new DataSet();
    DataSet ds3 = new DataSet();
    DataSet ds4 = new DataSet();
    DataSet ds5 = new DataSet();
    DataSet ds6 = new DataSet();
    /// <summary>
    /// Captured once, when the page object is built, as two-digit day, two-digit month and
    /// four-digit year separated by slashes.
    /// </summary>
    string date = DateTime.Now.ToString("dd/MM/yyyy");
    Hashtable hat = new Hashtable();
    Hashtable hat1 = new Hashtable();
    Hashtable hat2 = new Hashtable();
    Hashtable hat3 = new Hashtable();
    Hashtable hat4 = new Hashtable();
    Hashtable hat5 = new Hashtable();
    Hashtable hat6 = new Hashtable();
    Hashtable hat7 = new Hashtable();

    /// <summary>
    /// Being static, these lists are not reset per request; anything added stays until some code
    /// clears it.
    /// </summary>
    static ArrayList ItemList = new ArrayList();
    static ArrayList Itemindex = new ArrayList();
    static ArrayList ItemList_stud = new ArrayList();
    static ArrayList Itemindex_stud = new ArrayList();
    static ArrayList ItemList_par = new ArrayList();
    static ArrayList Itemindex_par = new ArrayList();
    static ArrayList ItemList_comp = new ArrayList();
    static ArrayList Itemindex_comp = new ArrayList();
    static ArrayList ItemList_indi = new ArrayList();
    static ArrayList Itemindex_indi = new ArrayList();
    static ArrayList ItemList_mag = new ArrayList();
    static ArrayList Itemindex_mag = new ArrayList();
    static ArrayList ItemList_othr = new ArrayList();
    static ArrayList Itemindex_othr = new ArrayList();
    static ArrayList ItemList_all = new ArrayList();
    static ArrayList Itemindex_all = new ArrayList();
    static string path1 = "";
    static string val_move = "";
    static ArrayList colord = new ArrayList();
    static ArrayList colordAll = new ArrayList();
    static ArrayList colordstudent = new ArrayList();
    static ArrayList colordcompany = new ArrayList();
    static ArrayList colordothers = new ArrayList();

    #region ItemList_Functions

    /// <summary>
    /// Returns true when at least one item is selected, though the loop visits every item rather
    /// than stopping early. An empty list yields false. An exception during the scan is swallowed,
    /// and the method returns whatever it had found before the exception.
    /// </summary>
    public bool columncountothers()
    {
        bool isexist = false;
        try
        {
            for (int s = 0; s < cblcolumnorder5.Items.Count; s++)
            {
                if (cblcolumnorder5.Items[s].Selected == true)
                {
                    isexist = true;
                }
            }
        }
        catch
        {
        }
        return isexist;
    }

    #endregion


}
