<%@ Page Language="C#" AutoEventWireup="true" CodeFile="index.aspx.cs" Inherits="admin_index" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>后台登录</title>
</head>
<body>
    <form id="form1" runat="server">
        <table style="margin:100px auto; font-size:12px;" cellpadding="4">
            <tr><td colspan="2" style="font-weight:700;">后台管理登录</td></tr>
            <tr><td>用户名：</td><td><asp:TextBox ID="TextBox1" runat="server"></asp:TextBox></td></tr>
            <tr><td>密码：</td><td><asp:TextBox ID="TextBox2" runat="server" TextMode="Password"></asp:TextBox></td></tr>
            <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="登录" OnClick="Button1_Click" /></td></tr>
        </table>
    </form>
</body>
</html>
