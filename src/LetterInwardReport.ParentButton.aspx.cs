/*
 * Handles a button click on the report page by handing all the work to parent_search.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
public partial class LetterInwardReport : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
 
    /// <summary>
    /// Neither sender nor e is read, so any control wired to this handler triggers the same search.
    /// </summary>
    public void imgbtn_parents_Click(object sender, EventArgs e)
    {
        parent_search();



    }
}
