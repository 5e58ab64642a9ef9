<%@ Page Language="C#" AutoEventWireup="true" %>
<%-- Stand-in for the ERP's sign-in: takes the user, college and staff codes, sets the session keys
     that LetterInwardReport reads and goes to the report page. --%>
<script runat="server">
    protected void btn_login_Click(object sender, EventArgs e)
    {
        if (txt_college.Text.Trim() == "")
        {
            lbl_error.Text = "Enter the college code";
            return;
        }
        Session["usercode"] = txt_user.Text.Trim();
        Session["collegecode"] = txt_college.Text.Trim();
        Session["single_user"] = "True";
        Session["group_code"] = "";
        Session["Staff_Code"] = txt_staff.Text.Trim();
        Response.Redirect("~/LetterInwardReport.aspx");
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Sign in</title></head>
<body>
<form id="form1" runat="server">
User code <asp:TextBox ID="txt_user" runat="server" /><br />
College code <asp:TextBox ID="txt_college" runat="server" /><br />
Staff code <asp:TextBox ID="txt_staff" runat="server" /><br />
<asp:Button ID="btn_login" runat="server" Text="Sign in" OnClick="btn_login_Click" />
<asp:Label ID="lbl_error" runat="server" ForeColor="Red" />
</form>
</body>
</html>
