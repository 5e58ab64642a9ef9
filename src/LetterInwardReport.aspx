<%@ Page Language="C#" AutoEventWireup="true" Inherits="LetterInwardReport" EnableEventValidation="false" %>
<%@ Register TagPrefix="cc1" Namespace="AjaxControlToolkit" Assembly="Stubs" %>
<%@ Register TagPrefix="FarPoint" Namespace="FarPoint.Web.Spread" Assembly="Stubs" %>
<%@ Register TagPrefix="uc1" Namespace="ASP" Assembly="LetterInwardReport" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Letter Inward Report</title>
<style type="text/css">
.overlay { position: fixed; left: 0; top: 0; width: 100%; height: 100%; overflow: auto; background: rgba(0,0,0,0.4); }
.overlay > .box, #popview, #popAddStaff { background: white; }
.box { margin: 10% auto; width: 400px; padding: 15px; background: white; }
</style>
</head>
<body>
<form id="form1" runat="server">
<asp:LinkButton ID="lb2" runat="server" Text="Logout" OnClick="lb2_Click" />
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="false" EnablePageMethods="true" />
<asp:Label ID="lbl_search" runat="server" Text="Search" />
<asp:TextBox ID="txt_search" runat="server" />
<asp:Button ID="btn_go" runat="server" Text="Go" OnClick="btn_go_Click" />
<asp:Label ID="lbl_fromdate" runat="server" Text="From Date" />
<asp:UpdatePanel ID="Updp_fromdate" runat="server"><ContentTemplate>
<asp:TextBox ID="txt_fromdate" runat="server" AutoPostBack="true" OnTextChanged="txt_fromdate_TextChanged" />
<cc1:CalendarExtender ID="Cal_date" runat="server" TargetControlID="txt_fromdate" Format="dd/MM/yyyy" />
</ContentTemplate></asp:UpdatePanel>
<asp:CheckBox ID="cbtimebased" runat="server" Text="Time Based" />
<asp:Label ID="lbl_starttime1" runat="server" Text="Start Time" />
<asp:DropDownList ID="ddl_hour" runat="server" />
<asp:DropDownList ID="ddl_minits" runat="server" />
<asp:DropDownList ID="ddl_seconds" runat="server" />
<asp:DropDownList ID="ddl_timeformate" runat="server"><asp:ListItem>AM</asp:ListItem><asp:ListItem>PM</asp:ListItem></asp:DropDownList>
<asp:RadioButton ID="rdo_req" runat="server" Text="Requested" GroupName="stage" />
<asp:RadioButton ID="rdo_approve" runat="server" Text="Approved" GroupName="stage" />
<asp:RadioButton ID="rdo_in" runat="server" Text="Inward" GroupName="dir" />
<asp:RadioButton ID="rdo_out" runat="server" Text="Outward" GroupName="dir" />
<asp:Label ID="lbl_todate" runat="server" Text="To Date" />
<asp:UpdatePanel ID="Updp_todate" runat="server"><ContentTemplate>
<asp:TextBox ID="txt_todate" runat="server" AutoPostBack="true" OnTextChanged="txt_todate_TextChanged" />
<cc1:CalendarExtender ID="Cal_date1" runat="server" TargetControlID="txt_todate" Format="dd/MM/yyyy" />
</ContentTemplate></asp:UpdatePanel>
<asp:Label ID="lbl_endtime1" runat="server" Text="End Time" />
<asp:DropDownList ID="ddl_endhour" runat="server" />
<asp:DropDownList ID="ddl_endminit" runat="server" />
<asp:DropDownList ID="ddl_endsecnonds" runat="server" />
<asp:DropDownList ID="ddl_endformate" runat="server"><asp:ListItem>AM</asp:ListItem><asp:ListItem>PM</asp:ListItem></asp:DropDownList>
<table><tr><td id="td_all" runat="server"><asp:ImageButton ID="imgbtn_all" runat="server" AlternateText="All" OnClick="imgbtn_all_Click" /> <asp:Label ID="Label2" runat="server" Text="All" /></td><td id="td_stud" runat="server"><asp:ImageButton ID="imgbtn_stud" runat="server" AlternateText="Student" OnClick="imgbtn_stud_Click" /> <asp:Label ID="lbl_student" runat="server" Text="Student" /></td><td id="td_staff" runat="server"><asp:ImageButton ID="imgbtn_staff" runat="server" AlternateText="Staff" OnClick="imgbtn_staff_Click" /> <asp:Label ID="lbl_staff" runat="server" Text="Staff" /></td><td id="td_par" runat="server"><asp:ImageButton ID="imgbtn_parents" runat="server" AlternateText="Parent" OnClick="imgbtn_parents_Click" /> <asp:Label ID="lbl_parents" runat="server" Text="Parent" /></td><td id="td_comp" runat="server"><asp:ImageButton ID="imgbtn_company" runat="server" AlternateText="Company" OnClick="imgbtn_company_Click" /> <asp:Label ID="lbl_company" runat="server" Text="Company" /></td><td id="td_indi" runat="server"><asp:ImageButton ID="imgbtn_individual" runat="server" AlternateText="Individual" OnClick="imgbtn_individual_Click" /> <asp:Label ID="lbl_individual" runat="server" Text="Individual" /></td><td id="td_mag" runat="server"><asp:ImageButton ID="imgbtn_magazine" runat="server" AlternateText="Magazine" OnClick="imgbtn_magazine_Click" /> <asp:Label ID="lbl_magazine" runat="server" Text="Magazine" /></td><td id="td_othr" runat="server"><asp:ImageButton ID="imgbtn_others" runat="server" AlternateText="Others" OnClick="imgbtn_others_Click" /> <asp:Label ID="lbl_others" runat="server" Text="Others" /></td><td id="td_search" runat="server"><asp:ImageButton ID="Image_search" runat="server" AlternateText="Search" OnClick="imgbtn_serch_Click" /> <asp:Label ID="lbl_ser" runat="server" Text="Search" /></td></tr></table>
<asp:UpdatePanel ID="UpdatePanel5" runat="server"><ContentTemplate>
<asp:TextBox ID="txt_status" runat="server" />
<asp:Panel ID="Panel4" runat="server">
<asp:CheckBox ID="cb_status" runat="server" Text="Select All" />
<asp:CheckBoxList ID="cbl_status" runat="server" RepeatLayout="Flow" />
</asp:Panel>
<cc1:PopupControlExtender ID="PopupControlExtender4" runat="server" TargetControlID="txt_status" PopupControlID="Panel4" />
</ContentTemplate></asp:UpdatePanel>
<asp:Label ID="lbl_pri" runat="server" Text="Priority" />
<asp:DropDownList ID="ddl_stf_docpri" runat="server" />
<asp:CheckBox ID="cb_finallyCom" runat="server" Text="Finally Completed" />
<asp:ImageButton ID="imgbtn_tab" runat="server" AlternateText="Categories" OnClick="tag_Click" />
<asp:Label ID="lbl_erroralert" runat="server" />
<asp:ImageButton ID="imagebtn" runat="server" AlternateText="?" />
<div id="popwindow1" runat="server">
<asp:Label ID="lbl_stud" runat="server" Text="Student" />
<asp:TextBox ID="txt_stud" runat="server" />
<cc1:FilteredTextBoxExtender ID="ftext_rollno" runat="server" TargetControlID="txt_stud" FilterType="UppercaseLetters, LowercaseLetters, Custom" ValidChars=" ." />
<cc1:AutoCompleteExtender ID="acext_rollno" runat="server" TargetControlID="txt_stud" ServiceMethod="Getstudname" MinimumPrefixLength="1" />
<asp:Label ID="lbl_stf" runat="server" Text="Staff" />
<asp:TextBox ID="txt_stf" runat="server" />
<cc1:FilteredTextBoxExtender ID="FilteredTextBoxExtender1" runat="server" TargetControlID="txt_stf" FilterType="UppercaseLetters, LowercaseLetters, Custom" ValidChars=" ." />
<cc1:AutoCompleteExtender ID="AutoCompleteExtender1" runat="server" TargetControlID="txt_stf" ServiceMethod="Getstaff" MinimumPrefixLength="1" />
<asp:Label ID="lbl_parnt" runat="server" Text="Parent" />
<asp:TextBox ID="txt_parnt" runat="server" />
<cc1:AutoCompleteExtender ID="auto_parent" runat="server" TargetControlID="txt_parnt" ServiceMethod="Getparentname" MinimumPrefixLength="1" />
<asp:Label ID="lbl_comp" runat="server" Text="Company" />
<asp:TextBox ID="txt_comp" runat="server" />
<cc1:FilteredTextBoxExtender ID="FilteredTextBoxExtender3" runat="server" TargetControlID="txt_comp" FilterType="UppercaseLetters, LowercaseLetters, Custom" ValidChars=" ." />
<cc1:AutoCompleteExtender ID="auto_comp" runat="server" TargetControlID="txt_comp" ServiceMethod="getcompname" MinimumPrefixLength="1" />
<asp:Label ID="lbl_indiv" runat="server" Text="Individual" />
<asp:TextBox ID="txt_indiv" runat="server" />
<cc1:FilteredTextBoxExtender ID="FilteredTextBoxExtender4" runat="server" TargetControlID="txt_indiv" FilterType="UppercaseLetters, LowercaseLetters, Custom" ValidChars=" ." />
<cc1:AutoCompleteExtender ID="AutoCompleteExtender2" runat="server" TargetControlID="txt_indiv" ServiceMethod="getindivame" MinimumPrefixLength="1" />
<asp:Label ID="lbl_magaz" runat="server" Text="Magazine" />
<asp:TextBox ID="txt_magaz" runat="server" />
<cc1:FilteredTextBoxExtender ID="FilteredTextBoxExtender5" runat="server" TargetControlID="txt_magaz" FilterType="UppercaseLetters, LowercaseLetters, Custom" ValidChars=" ." />
<cc1:AutoCompleteExtender ID="AutoCompleteExtender3" runat="server" TargetControlID="txt_magaz" ServiceMethod="getmagname" MinimumPrefixLength="1" />
<asp:Label ID="lbl_othr" runat="server" Text="Others" />
<asp:TextBox ID="txt_othr" runat="server" />
<cc1:FilteredTextBoxExtender ID="FilteredTextBoxExtender6" runat="server" TargetControlID="txt_othr" FilterType="UppercaseLetters, LowercaseLetters, Custom" ValidChars=" ." />
<cc1:AutoCompleteExtender ID="AutoCompleteExtender4" runat="server" TargetControlID="txt_othr" ServiceMethod="getothers" MinimumPrefixLength="1" />
</div>
<div id="popup_select" runat="server" visible="false">
<asp:CheckBox ID="cb_selectall" runat="server" Text="Select All" AutoPostBack="true" OnCheckedChanged="cb_all_CheckedChanged" />
<asp:CheckBoxList ID="cbl_select" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cbl_select_SelectedIndexChanged"><asp:ListItem>All</asp:ListItem><asp:ListItem>Student</asp:ListItem><asp:ListItem>Staff</asp:ListItem><asp:ListItem>Parent</asp:ListItem><asp:ListItem>Company</asp:ListItem><asp:ListItem>Individual</asp:ListItem><asp:ListItem>Magazine</asp:ListItem><asp:ListItem>Others</asp:ListItem></asp:CheckBoxList>
</div>
<div id="div_student" runat="server">
<asp:Label ID="lbl_stud_tit" runat="server" Text="Student Letters" />
<asp:Panel ID="pheaderfilter0" runat="server">
<asp:Label ID="lbl_st" runat="server" Text="Column Order" />
<asp:Image ID="Image7" runat="server" AlternateText="&#9660;" />
</asp:Panel>
<asp:Panel ID="pcolumnorder0" runat="server">
<asp:CheckBox ID="CheckBox_column0" runat="server" Text="Select All" AutoPostBack="true" OnCheckedChanged="CheckBox_column0_CheckedChanged" />
<asp:LinkButton ID="LinkButton8" runat="server" Text="Remove All" OnClick="LinkButtonsremove0_Click" />
<asp:TextBox ID="tborder0" runat="server" />
<asp:CheckBoxList ID="cblcolumnorder0" runat="server" RepeatColumns="4" AutoPostBack="true" OnSelectedIndexChanged="cblcolumnorder0_SelectedIndexChanged"><asp:ListItem Value="Stud_Name">Student Name</asp:ListItem><asp:ListItem Value="TapalInwardDate">Date</asp:ListItem><asp:ListItem Value="TapalInwardTime">Time</asp:ListItem><asp:ListItem Value="TapalCode">Tapal Code</asp:ListItem><asp:ListItem Value="RefNo">Ref No</asp:ListItem><asp:ListItem Value="TapalSubject">Subject</asp:ListItem><asp:ListItem Value="TapalType">Document Type</asp:ListItem><asp:ListItem Value="Priority">Priority</asp:ListItem><asp:ListItem Value="type">In/Out</asp:ListItem><asp:ListItem Value="ToDeptCode">To Department</asp:ListItem><asp:ListItem Value="MoveTo">Move To</asp:ListItem><asp:ListItem Value="ActionDesc">Action Description</asp:ListItem><asp:ListItem Value="ActionStatus">Action Status</asp:ListItem></asp:CheckBoxList>
<asp:ListBox ID="lb_colorderstudent" runat="server" />
</asp:Panel>
<cc1:CollapsiblePanelExtender ID="cpecolumnorder0" runat="server" TargetControlID="pcolumnorder0" ExpandControlID="pheaderfilter0" CollapseControlID="pheaderfilter0" Collapsed="true" />
<asp:Label ID="lbl_err_stud" runat="server" />
<asp:Label ID="lbl_pending_studClr" runat="server" Text="&nbsp;&nbsp;&nbsp;&nbsp;" BackColor="#F0A3CC" />
<asp:Label ID="lbl_pending_stud" runat="server" Text="Pending" />
<asp:Label ID="lbl_accept_studClr" runat="server" Text="&nbsp;&nbsp;&nbsp;&nbsp;" BackColor="#7FFFD4" />
<asp:Label ID="lbl_accept_stud" runat="server" Text="Accepted" />
<asp:Label ID="lbl_reject_studClr" runat="server" Text="&nbsp;&nbsp;&nbsp;&nbsp;" BackColor="#CD5C5C" />
<asp:Label ID="lbl_reject_stud" runat="server" Text="Rejected" />
<FarPoint:FpSpread ID="Fpspread1" runat="server" OnButtonCommand="fpspread1_ButtonCommand" OnCellClick="FpSpread1_CellClick" />
</div>
<div id="div_staff" runat="server">
<asp:Panel ID="pheaderfilter" runat="server">
<asp:Label ID="Labelfilter" runat="server" Text="Column Order" />
<asp:Image ID="Imagefilter" runat="server" AlternateText="&#9660;" />
</asp:Panel>
<asp:Panel ID="pcolumnorder" runat="server">
<asp:CheckBox ID="CheckBox_column" runat="server" Text="Select All" AutoPostBack="true" OnCheckedChanged="CheckBox_column_CheckedChanged" />
<asp:LinkButton ID="lnk_columnorder" runat="server" Text="Remove All" OnClick="LinkButtonsremove_Click" />
<asp:TextBox ID="tborder" runat="server" />
<asp:CheckBoxList ID="cblcolumnorder" runat="server" RepeatColumns="4" AutoPostBack="true" OnSelectedIndexChanged="cblcolumnorder_SelectedIndexChanged"><asp:ListItem Value="staff_name">Staff Name</asp:ListItem><asp:ListItem Value="TapalCode">Tapal Code</asp:ListItem><asp:ListItem Value="TapalInwardDate">Date</asp:ListItem><asp:ListItem Value="TapalInwardTime">Time</asp:ListItem><asp:ListItem Value="RefNo">Ref No</asp:ListItem><asp:ListItem Value="TapalSubject">Subject</asp:ListItem><asp:ListItem Value="TapalType">Document Type</asp:ListItem><asp:ListItem Value="Priority">Priority</asp:ListItem><asp:ListItem Value="type">In/Out</asp:ListItem><asp:ListItem Value="ToDeptCode">To Department</asp:ListItem><asp:ListItem Value="ToCCDeptCode">CC Department</asp:ListItem><asp:ListItem Value="individual_code">To Staff</asp:ListItem><asp:ListItem Value="ccindividual_code">CC Staff</asp:ListItem><asp:ListItem Value="MoveTo">Move To</asp:ListItem><asp:ListItem Value="ActionDesc">Action Description</asp:ListItem><asp:ListItem Value="ActionStatus">Action Status</asp:ListItem><asp:ListItem Value="ResponseStaff">Response Staff</asp:ListItem><asp:ListItem Value="BankCode">Bank</asp:ListItem><asp:ListItem Value="PaymentType">Payment Type</asp:ListItem><asp:ListItem Value="DDNo">DD No</asp:ListItem><asp:ListItem Value="DDDate">DD Date</asp:ListItem><asp:ListItem Value="Paymentamount">Amount</asp:ListItem></asp:CheckBoxList>
<asp:ListBox ID="lstcolorder" runat="server" />
</asp:Panel>
<cc1:CollapsiblePanelExtender ID="cpecolumnorder" runat="server" TargetControlID="pcolumnorder" ExpandControlID="pheaderfilter" CollapseControlID="pheaderfilter" Collapsed="true" />
<asp:Label ID="lbl_err_staff" runat="server" />
<asp:Label ID="lbl_pending_staffClr" runat="server" Text="&nbsp;&nbsp;&nbsp;&nbsp;" BackColor="#F0A3CC" />
<asp:Label ID="lbl_pending_staff" runat="server" Text="Pending" />
<asp:Label ID="lbl_accept_staffClr" runat="server" Text="&nbsp;&nbsp;&nbsp;&nbsp;" BackColor="#7FFFD4" />
<asp:Label ID="lbl_accept_staff" runat="server" Text="Accepted" />
<asp:Label ID="lbl_reject_staffClr" runat="server" Text="&nbsp;&nbsp;&nbsp;&nbsp;" BackColor="#CD5C5C" />
<asp:Label ID="lbl_reject_staff" runat="server" Text="Rejected" />
<FarPoint:FpSpread ID="Fpspread2" runat="server" OnButtonCommand="fpspread2_ButtonCommand" />
</div>
<div id="div_parent" runat="server">
<asp:Panel ID="pheaderfilter1" runat="server">
<asp:Label ID="lbl_par" runat="server" Text="Column Order" />
<asp:Image ID="Image2" runat="server" AlternateText="&#9660;" />
</asp:Panel>
<asp:Panel ID="pcolumnorder1" runat="server">
<asp:CheckBox ID="CheckBox_column11" runat="server" Text="Select All" AutoPostBack="true" OnCheckedChanged="CheckBox_column1_CheckedChanged" />
<asp:LinkButton ID="LinkButton1" runat="server" Text="Remove All" OnClick="LinkButtonsremove1_Click" />
<asp:TextBox ID="tborder1" runat="server" />
<asp:CheckBoxList ID="cblcolumnorder1" runat="server" RepeatColumns="4" AutoPostBack="true" OnSelectedIndexChanged="cblcolumnorder1_SelectedIndexChanged"><asp:ListItem Value="TapalInwardDate">Date</asp:ListItem><asp:ListItem Value="TapalInwardTime">Time</asp:ListItem><asp:ListItem Value="Stud_Name">Student Name</asp:ListItem><asp:ListItem Value="parent_name">Parent Name</asp:ListItem><asp:ListItem Value="RefNo">Ref No</asp:ListItem><asp:ListItem Value="TapalSubject">Subject</asp:ListItem><asp:ListItem Value="TapalType">Document Type</asp:ListItem><asp:ListItem Value="Priority">Priority</asp:ListItem><asp:ListItem Value="type">In/Out</asp:ListItem><asp:ListItem Value="ToDeptCode">To Department</asp:ListItem><asp:ListItem Value="ToCCDeptCode">CC Department</asp:ListItem><asp:ListItem Value="individual_code">To Staff</asp:ListItem><asp:ListItem Value="ccindividual_code">CC Staff</asp:ListItem><asp:ListItem Value="MoveTo">Move To</asp:ListItem><asp:ListItem Value="ActionDesc">Action Description</asp:ListItem><asp:ListItem Value="ActionStatus">Action Status</asp:ListItem><asp:ListItem Value="ResponseStaff">Response Staff</asp:ListItem><asp:ListItem Value="BankCode">Bank</asp:ListItem><asp:ListItem Value="PaymentType">Payment Type</asp:ListItem><asp:ListItem Value="DDNo">DD No</asp:ListItem><asp:ListItem Value="DDDate">DD Date</asp:ListItem><asp:ListItem Value="Paymentamount">Amount</asp:ListItem></asp:CheckBoxList>
</asp:Panel>
<cc1:CollapsiblePanelExtender ID="cpecolumnorder1" runat="server" TargetControlID="pcolumnorder1" ExpandControlID="pheaderfilter1" CollapseControlID="pheaderfilter1" Collapsed="true" />
<asp:Label ID="lbl_err_parent" runat="server" />
<FarPoint:FpSpread ID="Fpspread3" runat="server" OnButtonCommand="fpspread3_ButtonCommand" />
</div>
<div id="div_company" runat="server">
<asp:Panel ID="pheaderfilter2" runat="server">
<asp:Label ID="lbl_com" runat="server" Text="Column Order" />
<asp:Image ID="Image3" runat="server" AlternateText="&#9660;" />
</asp:Panel>
<asp:Panel ID="pcolumnorder2" runat="server">
<asp:CheckBox ID="CheckBox_column2" runat="server" Text="Select All" AutoPostBack="true" OnCheckedChanged="CheckBox_column2_CheckedChanged" />
<asp:LinkButton ID="LinkButton4" runat="server" Text="Remove All" OnClick="LinkButtonsremove2_Click" />
<asp:TextBox ID="tborder2" runat="server" />
<asp:CheckBoxList ID="cblcolumnorder2" runat="server" RepeatColumns="4" AutoPostBack="true" OnSelectedIndexChanged="cblcolumnorder2_SelectedIndexChanged"><asp:ListItem Value="TapalInwardDate">Date</asp:ListItem><asp:ListItem Value="TapalInwardTime">Time</asp:ListItem><asp:ListItem Value="FromName">Name</asp:ListItem><asp:ListItem Value="RefNo">Ref No</asp:ListItem><asp:ListItem Value="TapalSubject">Subject</asp:ListItem><asp:ListItem Value="TapalType">Document Type</asp:ListItem><asp:ListItem Value="Priority">Priority</asp:ListItem><asp:ListItem Value="type">In/Out</asp:ListItem><asp:ListItem Value="ToDeptCode">To Department</asp:ListItem><asp:ListItem Value="MoveTo">Move To</asp:ListItem><asp:ListItem Value="ActionDesc">Action Description</asp:ListItem><asp:ListItem Value="ActionStatus">Action Status</asp:ListItem><asp:ListItem Value="ResponseStaff">Response Staff</asp:ListItem><asp:ListItem Value="BankCode">Bank</asp:ListItem></asp:CheckBoxList>
<asp:ListBox ID="lb_colordercompany" runat="server" />
</asp:Panel>
<cc1:CollapsiblePanelExtender ID="cpecolumnorder2" runat="server" TargetControlID="pcolumnorder2" ExpandControlID="pheaderfilter2" CollapseControlID="pheaderfilter2" Collapsed="true" />
<asp:Label ID="lbl_err_comp" runat="server" />
<asp:Label ID="lbl_pending_compClr" runat="server" Text="&nbsp;&nbsp;&nbsp;&nbsp;" BackColor="#F0A3CC" />
<asp:Label ID="lbl_pending_comp" runat="server" Text="Pending" />
<asp:Label ID="lbl_accept_compClr" runat="server" Text="&nbsp;&nbsp;&nbsp;&nbsp;" BackColor="#7FFFD4" />
<asp:Label ID="lbl_accept_comp" runat="server" Text="Accepted" />
<asp:Label ID="lbl_reject_compClr" runat="server" Text="&nbsp;&nbsp;&nbsp;&nbsp;" BackColor="#CD5C5C" />
<asp:Label ID="lbl_reject_comp" runat="server" Text="Rejected" />
<FarPoint:FpSpread ID="Fpspread4" runat="server" OnButtonCommand="fpspread4_ButtonCommand" />
</div>
<div id="div_individual" runat="server">
<asp:Panel ID="pheaderfilter3" runat="server">
<asp:Label ID="lbl_indi" runat="server" Text="Column Order" />
<asp:Image ID="Image4" runat="server" AlternateText="&#9660;" />
</asp:Panel>
<asp:Panel ID="pcolumnorder3" runat="server">
<asp:CheckBox ID="CheckBox_column3" runat="server" Text="Select All" AutoPostBack="true" OnCheckedChanged="CheckBox_column3_CheckedChanged" />
<asp:LinkButton ID="LinkButton5" runat="server" Text="Remove All" OnClick="LinkButtonsremove3_Click" />
<asp:TextBox ID="tborder3" runat="server" />
<asp:CheckBoxList ID="cblcolumnorder3" runat="server" RepeatColumns="4" AutoPostBack="true" OnSelectedIndexChanged="cblcolumnorder3_SelectedIndexChanged"><asp:ListItem Value="TapalInwardDate">Date</asp:ListItem><asp:ListItem Value="TapalInwardTime">Time</asp:ListItem><asp:ListItem Value="FromName">Name</asp:ListItem><asp:ListItem Value="RefNo">Ref No</asp:ListItem><asp:ListItem Value="TapalSubject">Subject</asp:ListItem><asp:ListItem Value="TapalType">Document Type</asp:ListItem><asp:ListItem Value="Priority">Priority</asp:ListItem><asp:ListItem Value="type">In/Out</asp:ListItem><asp:ListItem Value="ToDeptCode">To Department</asp:ListItem><asp:ListItem Value="MoveTo">Move To</asp:ListItem><asp:ListItem Value="ActionDesc">Action Description</asp:ListItem><asp:ListItem Value="ActionStatus">Action Status</asp:ListItem><asp:ListItem Value="ResponseStaff">Response Staff</asp:ListItem><asp:ListItem Value="BankCode">Bank</asp:ListItem></asp:CheckBoxList>
</asp:Panel>
<cc1:CollapsiblePanelExtender ID="cpecolumnorder3" runat="server" TargetControlID="pcolumnorder3" ExpandControlID="pheaderfilter3" CollapseControlID="pheaderfilter3" Collapsed="true" />
<asp:Label ID="lbl_err_indi" runat="server" />
<FarPoint:FpSpread ID="Fpspread5" runat="server" OnButtonCommand="fpspread5_ButtonCommand" />
</div>
<div id="div_mag" runat="server">
<asp:Panel ID="pheaderfilter4" runat="server">
<asp:Label ID="lbl_mag" runat="server" Text="Column Order" />
<asp:Image ID="Image5" runat="server" AlternateText="&#9660;" />
</asp:Panel>
<asp:Panel ID="pcolumnorder4" runat="server">
<asp:CheckBox ID="CheckBox_column4" runat="server" Text="Select All" AutoPostBack="true" OnCheckedChanged="CheckBox_column4_CheckedChanged" />
<asp:LinkButton ID="LinkButton6" runat="server" Text="Remove All" OnClick="LinkButtonsremove4_Click" />
<asp:TextBox ID="tborder4" runat="server" />
<asp:CheckBoxList ID="cblcolumnorder4" runat="server" RepeatColumns="4" AutoPostBack="true" OnSelectedIndexChanged="cblcolumnorder4_SelectedIndexChanged"><asp:ListItem Value="TapalInwardDate">Date</asp:ListItem><asp:ListItem Value="TapalInwardTime">Time</asp:ListItem><asp:ListItem Value="MagazineName">Magazine Name</asp:ListItem><asp:ListItem Value="RefNo">Ref No</asp:ListItem><asp:ListItem Value="TapalSubject">Subject</asp:ListItem><asp:ListItem Value="TapalType">Document Type</asp:ListItem><asp:ListItem Value="Priority">Priority</asp:ListItem><asp:ListItem Value="type">In/Out</asp:ListItem><asp:ListItem Value="ToDeptCode">To Department</asp:ListItem><asp:ListItem Value="MoveTo">Move To</asp:ListItem><asp:ListItem Value="ActionDesc">Action Description</asp:ListItem><asp:ListItem Value="ActionStatus">Action Status</asp:ListItem><asp:ListItem Value="ResponseStaff">Response Staff</asp:ListItem><asp:ListItem Value="BankCode">Bank</asp:ListItem></asp:CheckBoxList>
</asp:Panel>
<cc1:CollapsiblePanelExtender ID="cpecolumnorder4" runat="server" TargetControlID="pcolumnorder4" ExpandControlID="pheaderfilter4" CollapseControlID="pheaderfilter4" Collapsed="true" />
<asp:Label ID="lbl_err_mag" runat="server" />
<FarPoint:FpSpread ID="Fpspread6" runat="server" OnButtonCommand="fpspread6_ButtonCommand" />
</div>
<div id="div_others" runat="server">
<asp:Panel ID="pheaderfilter5" runat="server">
<asp:Label ID="lbl_oth" runat="server" Text="Column Order" />
<asp:Image ID="Image6" runat="server" AlternateText="&#9660;" />
</asp:Panel>
<asp:Panel ID="pcolumnorder5" runat="server">
<asp:CheckBox ID="CheckBox_column5" runat="server" Text="Select All" AutoPostBack="true" OnCheckedChanged="CheckBox_column5_CheckedChanged" />
<asp:LinkButton ID="LinkButton7" runat="server" Text="Remove All" OnClick="LinkButtonsremove5_Click" />
<asp:TextBox ID="tborder5" runat="server" />
<asp:CheckBoxList ID="cblcolumnorder5" runat="server" RepeatColumns="4" AutoPostBack="true" OnSelectedIndexChanged="cblcolumnorder5_SelectedIndexChanged"><asp:ListItem Value="TapalInwardDate">Date</asp:ListItem><asp:ListItem Value="TapalInwardTime">Time</asp:ListItem><asp:ListItem Value="FromName">Name</asp:ListItem><asp:ListItem Value="RefNo">Ref No</asp:ListItem><asp:ListItem Value="TapalSubject">Subject</asp:ListItem><asp:ListItem Value="TapalType">Document Type</asp:ListItem><asp:ListItem Value="Priority">Priority</asp:ListItem><asp:ListItem Value="type">In/Out</asp:ListItem><asp:ListItem Value="ToDeptCode">To Department</asp:ListItem><asp:ListItem Value="MoveTo">Move To</asp:ListItem><asp:ListItem Value="ActionDesc">Action Description</asp:ListItem><asp:ListItem Value="ActionStatus">Action Status</asp:ListItem><asp:ListItem Value="ResponseStaff">Response Staff</asp:ListItem><asp:ListItem Value="BankCode">Bank</asp:ListItem></asp:CheckBoxList>
<asp:ListBox ID="lb_colorderothers" runat="server" />
</asp:Panel>
<cc1:CollapsiblePanelExtender ID="cpecolumnorder5" runat="server" TargetControlID="pcolumnorder5" ExpandControlID="pheaderfilter5" CollapseControlID="pheaderfilter5" Collapsed="true" />
<asp:Label ID="lbl_err_other" runat="server" />
<asp:Label ID="lbl_pending_otherClr" runat="server" Text="&nbsp;&nbsp;&nbsp;&nbsp;" BackColor="#F0A3CC" />
<asp:Label ID="lbl_pending_other" runat="server" Text="Pending" />
<asp:Label ID="lbl_accept_otherClr" runat="server" Text="&nbsp;&nbsp;&nbsp;&nbsp;" BackColor="#7FFFD4" />
<asp:Label ID="lbl_accept_other" runat="server" Text="Accepted" />
<asp:Label ID="lbl_reject_otherclr" runat="server" Text="&nbsp;&nbsp;&nbsp;&nbsp;" BackColor="#CD5C5C" />
<asp:Label ID="lbl_reject_other" runat="server" Text="Rejected" />
<FarPoint:FpSpread ID="Fpspread7" runat="server" OnButtonCommand="fpspread7_ButtonCommand" />
</div>
<div id="div_all" runat="server">
<asp:Panel ID="pheaderfilterall" runat="server">
<asp:Label ID="Labelfilterall" runat="server" Text="Column Order" />
<asp:Image ID="Imagefilterall" runat="server" AlternateText="&#9660;" />
</asp:Panel>
<asp:Panel ID="pcolumnorderall" runat="server">
<asp:CheckBox ID="CheckBox_columnall" runat="server" Text="Select All" AutoPostBack="true" OnCheckedChanged="CheckBox_columnall_CheckedChanged" />
<asp:LinkButton ID="lnk_columnorderall" runat="server" Text="Remove All" OnClick="LinkButtonsremoveall_Click" />
<asp:TextBox ID="tborderall" runat="server" />
<asp:CheckBoxList ID="cblcolumnorderall" runat="server" RepeatColumns="4" AutoPostBack="true" OnSelectedIndexChanged="cblcolumnorderall_SelectedIndexChanged"><asp:ListItem Value="MemType">Member Type</asp:ListItem><asp:ListItem Value="FromName">Name</asp:ListItem><asp:ListItem Value="TapalInwardDate">Date</asp:ListItem><asp:ListItem Value="TapalInwardTime">Time</asp:ListItem><asp:ListItem Value="TapalCode">Tapal Code</asp:ListItem><asp:ListItem Value="RefNo">Ref No</asp:ListItem><asp:ListItem Value="TapalSubject">Subject</asp:ListItem><asp:ListItem Value="TapalType">Document Type</asp:ListItem><asp:ListItem Value="Priority">Priority</asp:ListItem><asp:ListItem Value="type">In/Out</asp:ListItem><asp:ListItem Value="ToDeptCode">To Department</asp:ListItem><asp:ListItem Value="ToCCDeptCode">CC Department</asp:ListItem><asp:ListItem Value="MoveTo">Move To</asp:ListItem><asp:ListItem Value="ActionDesc">Action Description</asp:ListItem><asp:ListItem Value="ActionStatus">Action Status</asp:ListItem><asp:ListItem Value="ResponseStaff">Response Staff</asp:ListItem><asp:ListItem Value="BankCode">Bank</asp:ListItem><asp:ListItem Value="BranchName">Branch</asp:ListItem><asp:ListItem Value="PaymentType">Payment Type</asp:ListItem><asp:ListItem Value="DDNo">DD No</asp:ListItem><asp:ListItem Value="DDDate">DD Date</asp:ListItem><asp:ListItem Value="Paymentamount">Amount</asp:ListItem></asp:CheckBoxList>
<asp:ListBox ID="lb_allcollorder" runat="server" />
</asp:Panel>
<cc1:CollapsiblePanelExtender ID="cpecolumnorderall" runat="server" TargetControlID="pcolumnorderall" ExpandControlID="pheaderfilterall" CollapseControlID="pheaderfilterall" Collapsed="true" />
<asp:Label ID="lbl_all_err" runat="server" />
<asp:Label ID="lbl_pending_color" runat="server" Text="&nbsp;&nbsp;&nbsp;&nbsp;" BackColor="#F0A3CC" />
<asp:Label ID="lbl_pending" runat="server" Text="Pending" />
<asp:Label ID="lbl_ComAcc_color" runat="server" Text="&nbsp;&nbsp;&nbsp;&nbsp;" BackColor="#7FFFD4" />
<asp:Label ID="lbl_ComAcc" runat="server" Text="Accepted" />
<asp:Label ID="lbl_ComRej_color" runat="server" Text="&nbsp;&nbsp;&nbsp;&nbsp;" BackColor="#CD5C5C" />
<asp:Label ID="lbl_Rej" runat="server" Text="Rejected" />
<FarPoint:FpSpread ID="Fpspread9" runat="server" OnButtonCommand="fpspread9_ButtonCommand" />
</div>
<div id="div_report" runat="server">
<asp:Button ID="btn_del_stud" runat="server" Text="Delete" OnClick="btn_del_stud_Click" />
<asp:Label ID="lbl_norec" runat="server" />
<asp:Label ID="lbl_reportname" runat="server" Text="Report Name" />
<asp:TextBox ID="txt_excelname" runat="server" AutoPostBack="true" OnTextChanged="txtexcelname_TextChanged" />
<cc1:FilteredTextBoxExtender ID="FilteredTextBoxExtender56" runat="server" TargetControlID="txt_excelname" FilterType="UppercaseLetters, LowercaseLetters, Numbers, Custom" ValidChars=" _-" />
<asp:Button ID="btn_Excel" runat="server" Text="Export To Excel" OnClick="btnExcel_Click" />
<asp:Button ID="btn_printmaster" runat="server" Text="Print" OnClick="btn_printmaster_Click" />
<uc1:usercontrols_printmaster_ascx ID="Printcontrol" runat="server" />
</div>
<div id="popview" runat="server" class="overlay" visible="false">
<asp:ImageButton ID="imagebtnpop1" runat="server" AlternateText="Close" OnClick="btn_popclose_Click" />
<FarPoint:FpSpread ID="Fpspread8" runat="server" OnButtonCommand="fpspread8_ButtonCommand" />
<asp:Label ID="lbl_doc_state" runat="server" Text="Action Status" />
<asp:Button ID="btn_ad" runat="server" Text="+" OnClick="btn_ad_Click" />
<asp:DropDownList ID="ddl_viewdetails1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_change" />
<asp:Button ID="btn_min" runat="server" Text="-" OnClick="btn_min_Click" />
<asp:RadioButton ID="Radio_accept" runat="server" Text="Accept" GroupName="agree" AutoPostBack="true" OnCheckedChanged="radio_acceptEvent" />
<asp:RadioButton ID="Radio_reject" runat="server" Text="Reject" GroupName="agree" AutoPostBack="true" OnCheckedChanged="radio_rejectEvent" />
<asp:Label ID="lbl_remarks" runat="server" Text="Document Status" />
<asp:Button ID="btn_add1" runat="server" Text="+" OnClick="btn_ad1_Click" />
<asp:DropDownList ID="ddl_viewdetails2" runat="server" />
<asp:Button ID="btn_min1" runat="server" Text="-" OnClick="btn_min1_Click" />
<asp:Label ID="lbl_remrks" runat="server" Text="Remarks" />
<asp:TextBox ID="txt_viewdetails3" runat="server" />
<asp:Label ID="lbl_persnname" runat="server" Text="Forward To" />
<asp:TextBox ID="txt_viewdetails4" runat="server" />
<cc1:FilteredTextBoxExtender ID="FilteredTextBoxExtender2" runat="server" TargetControlID="txt_viewdetails4" FilterType="UppercaseLetters, LowercaseLetters, Custom" ValidChars=" ." />
<cc1:AutoCompleteExtender ID="auto_staff" runat="server" TargetControlID="txt_viewdetails4" ServiceMethod="Getstaffname" MinimumPrefixLength="1" />
<asp:Button ID="btn_question" runat="server" Text="?" />
<asp:Label ID="lbl_receiveperson" runat="server" Text="Received Person" />
<asp:TextBox ID="txt_receiveperson" runat="server" />
<cc1:FilteredTextBoxExtender ID="FilteredTextBoxExtender7" runat="server" TargetControlID="txt_receiveperson" FilterType="UppercaseLetters, LowercaseLetters, Custom" ValidChars=" ." />
<cc1:AutoCompleteExtender ID="auto_receiveperson" runat="server" TargetControlID="txt_receiveperson" ServiceMethod="Getstaffname" MinimumPrefixLength="1" />
<asp:Button ID="btn_received_question" runat="server" Text="?" />
<asp:Label ID="lbl_popviewdate" runat="server" Text="Date" />
<asp:TextBox ID="txt_popviewdate" runat="server" />
<cc1:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txt_popviewdate" Format="dd/MM/yyyy" />
<asp:Label ID="lbl_view_time" runat="server" Text="Time" />
<asp:TextBox ID="txt_viewtime" runat="server" />
<asp:CheckBox ID="Iscompleted" runat="server" Text="Is Completed" AutoPostBack="true" OnCheckedChanged="Iscompleted_check" />
<asp:Button ID="btn_pop1go" runat="server" Text="Save" OnClick="btn_popsave_Click" />
<asp:Button ID="btn_popexit" runat="server" Text="Exit" />
</div>
<div id="popAddStaff" runat="server" class="overlay" visible="false">
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="Close" />
<asp:Label ID="lbl_selctstaffcode" runat="server" />
<asp:Label ID="lbl_collegename2" runat="server" Text="College" />
<asp:DropDownList ID="ddl_collegename2" runat="server" />
<asp:Label ID="lbl_deptname2" runat="server" Text="Department" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
<asp:TextBox ID="txt_dept" runat="server" />
<asp:Panel ID="p1" runat="server">
<asp:CheckBox ID="cb_dept" runat="server" />
<asp:CheckBoxList ID="cbl_dept" runat="server" RepeatLayout="Flow" />
</asp:Panel>
<cc1:PopupControlExtender ID="PopupControlExtender1" runat="server" TargetControlID="txt_dept" PopupControlID="p1" />
</ContentTemplate></asp:UpdatePanel>
<asp:Label ID="lbl_search2" runat="server" />
<asp:DropDownList ID="ddl_search2" runat="server"><asp:ListItem>Staff Name</asp:ListItem><asp:ListItem>Staff Code</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txt_searchbyname" runat="server" />
<cc1:FilteredTextBoxExtender ID="ftext_searchbyname" runat="server" TargetControlID="txt_searchbyname" FilterType="UppercaseLetters, LowercaseLetters, Custom" ValidChars=" ." />
<cc1:AutoCompleteExtender ID="acext_searchbyname" runat="server" TargetControlID="txt_searchbyname" ServiceMethod="Getstaffname" MinimumPrefixLength="1" />
<asp:TextBox ID="txt_searchbycode" runat="server" />
<cc1:FilteredTextBoxExtender ID="ftext_searchbycode" runat="server" TargetControlID="txt_searchbycode" FilterType="UppercaseLetters, LowercaseLetters, Numbers" />
<cc1:AutoCompleteExtender ID="acext_searchbycode" runat="server" TargetControlID="txt_searchbycode" ServiceMethod="Getstaffname" MinimumPrefixLength="1" />
<asp:Button ID="btn_searchgo" runat="server" Text="Go" />
<asp:Label ID="lbl_search3" runat="server" />
<asp:Label ID="lbl_error3" runat="server" />
<FarPoint:FpSpread ID="Fpstaff" runat="server" />
<asp:Button ID="btn_save2" runat="server" Text="Save" />
<asp:Button ID="btn_exit2" runat="server" Text="Exit" />
</div>
<div id="imgdiv3" runat="server" class="overlay" visible="false">
<div id="panel_description" runat="server" class="box">
<asp:Label ID="lbl_description11" runat="server" Text="Action Status" />
<asp:TextBox ID="txt_description11" runat="server" />
<asp:Button ID="btn_adddesc1" runat="server" Text="Add" OnClick="btndescpopadd_Click" />
<asp:Button ID="btn_exitdesc1" runat="server" Text="Exit" OnClick="btndescpopexit_Click" />
</div>
</div>
<div id="imgdiv4" runat="server" class="overlay" visible="false">
<div id="panel_erroralert1" runat="server" class="box">
<asp:Label ID="lbl_erroralert1" runat="server" />
<asp:Button ID="btn_erroralert1" runat="server" Text="OK" OnClick="btnerrclose1_Click" />
</div>
</div>
<div id="imgdiv6" runat="server" class="overlay" visible="false">
<div id="panel_erroralert2" runat="server" class="box">
<asp:Label ID="lbl_erroralert2" runat="server" />
<asp:Button ID="btn_erroralert2" runat="server" Text="OK" OnClick="btnerrclose22_Click" />
</div>
</div>
<div id="imgdiv5" runat="server" class="overlay" visible="false">
<div id="panel_description2" runat="server" class="box">
<asp:Label ID="lbl_description12" runat="server" Text="Document Status" />
<asp:TextBox ID="txt_description12" runat="server" />
<asp:Button ID="btn_adddesc2" runat="server" Text="Add" OnClick="btn_adddesc2_Click" />
<asp:Button ID="btn_exitdesc2" runat="server" Text="Exit" OnClick="btn_exitdesc2_Click" />
</div>
</div>
<div id="Div7" runat="server" class="overlay" visible="false">
<div id="di7cnfm" runat="server" class="box">
<asp:Label ID="Label3" runat="server" />
<asp:Button ID="btn_cls_cnmf" runat="server" Text="OK" OnClick="btn_cls_cnmf_Click" />
</div>
</div>
<div id="imgdiv2" runat="server" class="overlay" visible="false">
<div id="panel_erroralert" runat="server" class="box">
<asp:Label ID="Label1" runat="server" />
<asp:Button ID="btn_erroralert" runat="server" Text="OK" OnClick="btnerrclose_Click" />
</div>
</div>
<div id="imgdivcnfm" runat="server" class="overlay" visible="false">
<div id="pnl2cnfm" runat="server" class="box">
<asp:Label ID="lbl_alertconfm" runat="server" Text="Do you want to delete this record?" />
<asp:Button ID="btn_errorclose_cnfm" runat="server" Text="Yes" OnClick="btn_errorclose_cnfm_Click" />
<asp:Button ID="btn_errorclose_cncl" runat="server" Text="No" OnClick="btn_errorclose_cncl_Click" />
</div>
</div>
<div id="imgdivcnfm2" runat="server" class="overlay" visible="false">
<div id="pnl2cnfm2" runat="server" class="box">
<asp:Label ID="lbl_alertconfm2" runat="server" Text="Do you want to delete this record?" />
<asp:Button ID="btn_errorclose_cnfm2" runat="server" Text="Yes" OnClick="btn_errorclose_cnfm_Click" />
<asp:Button ID="btn_errorclose_cncl2" runat="server" Text="No" OnClick="btn_errorclose_cncl_Click" />
</div>
</div>
<asp:Label ID="lbl_err" runat="server" />
</form>
</body>
</html>
