<%@ Page Language="C#" AutoEventWireup="true" Src="YX_ShopHtml.aspx.cs" Inherits="Admin_YX_SitModel_YX_ShopHtml" %>

<%@ Register Src="../../Controls/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<%@ Register Src="../../Controls/Admin_Btm.ascx" TagName="Admin_Btm" TagPrefix="uc2" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>生成商品静态页</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:YX_CheckLogin ID="chk1" runat="server" />
        <table style="font-size:12px;" cellpadding="4">
            <tr>
                <td>按编号：从 <asp:TextBox ID="TextBox1" runat="server" Width="60px"></asp:TextBox>
                    到 <asp:TextBox ID="TextBox2" runat="server" Width="60px"></asp:TextBox></td>
                <td><asp:Button ID="Button1" runat="server" Text="生成" OnClick="Button1_Click" /></td>
            </tr>
            <tr>
                <td>按添加时间：从 <input type="text" name="starttime" /> 到 <input type="text" name="endtime" /></td>
                <td><asp:Button ID="Button3" runat="server" Text="生成" OnClick="Button3_Click" /></td>
            </tr>
            <tr>
                <td>全部商品</td>
                <td><asp:Button ID="Button2" runat="server" Text="生成" OnClick="Button2_Click" /></td>
            </tr>
            <tr>
                <td>还没有生成的商品</td>
                <td><asp:Button ID="Button4" runat="server" Text="生成" OnClick="Button4_Click" /></td>
            </tr>
        </table>
        <uc2:Admin_Btm ID="chp1" runat="server" />
    </form>
</body>
</html>
