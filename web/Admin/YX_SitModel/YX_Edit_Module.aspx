<%@ Page Language="C#" AutoEventWireup="true" CodeFile="YX_Edit_Module.aspx.cs" Inherits="Admin_YX_SitModel_YX_Edit_Module" %>

<%@ Register Src="../../Controls/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<%@ Register Src="../../Controls/Admin_Btm.ascx" TagName="Admin_Btm" TagPrefix="uc2" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>修改模块</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:YX_CheckLogin ID="chk1" runat="server" />
        <table style="font-size:12px;" cellpadding="3">
            <tr><td>模块名称：</td><td><asp:TextBox ID="t1" runat="server"></asp:TextBox></td></tr>
            <tr><td>频道：</td><td><asp:DropDownList ID="DropDownList1" runat="server"></asp:DropDownList></td></tr>
            <tr><td>说明：</td><td><asp:TextBox ID="t3" runat="server"></asp:TextBox></td></tr>
            <tr><td>模块代码：</td><td><asp:TextBox ID="t4" runat="server" TextMode="MultiLine" Rows="15" Columns="100"></asp:TextBox></td></tr>
            <tr><td></td><td><asp:Button ID="Button3" runat="server" Text="保存" OnClick="Button3_Click" /></td></tr>
        </table>
        <uc2:Admin_Btm ID="chp1" runat="server" />
    </form>
</body>
</html>
