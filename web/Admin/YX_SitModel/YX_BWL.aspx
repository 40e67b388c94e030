<%@ Page Language="C#" AutoEventWireup="true" CodeFile="YX_BWL.aspx.cs" Inherits="Admin_YX_SitModel_YX_BWL" %>

<%@ Register Src="../../Controls/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<%@ Register Src="../../Controls/Admin_Btm.ascx" TagName="Admin_Btm" TagPrefix="uc2" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>备忘录</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:YX_CheckLogin ID="chk1" runat="server" />
        <div style="font-size:12px;">
            <asp:TextBox ID="TextBox1" runat="server" TextMode="MultiLine" Rows="20" Columns="100"></asp:TextBox><br />
            <asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
        </div>
        <uc2:Admin_Btm ID="chp1" runat="server" />
    </form>
</body>
</html>
