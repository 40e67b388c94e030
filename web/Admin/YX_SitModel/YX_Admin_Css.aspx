<%@ Page Language="C#" AutoEventWireup="true" CodeFile="YX_Admin_Css.aspx.cs" Inherits="Admin_YX_SitModel_YX_Admin_Css" %>

<%@ Register Src="../../Controls/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<%@ Register Src="../../Controls/Admin_Btm.ascx" TagName="Admin_Btm" TagPrefix="uc2" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>CSS管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:YX_CheckLogin ID="chk1" runat="server" />
        <div style="font-size:12px; line-height:25px;">
            <a href="YX_Admin_Css.aspx">当前方案的CSS</a> | <a href="YX_Admin_Css.aspx?Flag=Add">添加CSS</a>
        </div>
        <asp:Panel ID="Panel3" runat="server">
            <table style="font-size:12px;" cellpadding="3">
                <tr><td>CSS文件名：</td><td><asp:TextBox ID="TextBox1" runat="server"></asp:TextBox>.css</td></tr>
                <tr><td>CSS内容：</td><td><asp:TextBox ID="TextBox4" runat="server" TextMode="MultiLine" Rows="20" Columns="100"></asp:TextBox></td></tr>
                <tr><td></td><td><asp:Button ID="Button3" runat="server" Text="保存" OnClick="Button3_Click" /></td></tr>
            </table>
        </asp:Panel>
        <asp:Panel ID="Panel1" runat="server">
            <table style="font-size:12px;" cellpadding="3">
                <tr><td>CSS文件名：</td><td><asp:TextBox ID="TextBox2" runat="server"></asp:TextBox>.css</td></tr>
                <tr><td>CSS内容：</td><td><asp:TextBox ID="TextBox3" runat="server" TextMode="MultiLine" Rows="20" Columns="100"></asp:TextBox></td></tr>
                <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" /></td></tr>
            </table>
        </asp:Panel>
        <uc2:Admin_Btm ID="chp1" runat="server" />
    </form>
</body>
</html>
