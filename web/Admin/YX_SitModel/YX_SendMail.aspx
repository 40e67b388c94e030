<%@ Page Language="C#" AutoEventWireup="true" Src="YX_SendMail.aspx.cs" Inherits="Admin_YX_SitModel_YX_SendMail" %>

<%@ Register Src="../../Controls/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<%@ Register Src="../../Controls/Admin_Btm.ascx" TagName="Admin_Btm" TagPrefix="uc2" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>邮件订阅</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:YX_CheckLogin ID="chk1" runat="server" />
        <asp:Panel ID="Panel1" runat="server">
            <asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="4" style="text-align:center; font-size:12px;">
                <Columns>
                    <asp:TemplateColumn HeaderText="选择">
                        <ItemTemplate><input type="checkbox" name="yx_id" value="<%# Eval("yx_id") %>" /></ItemTemplate>
                    </asp:TemplateColumn>
                    <asp:BoundColumn DataField="yx_id" HeaderText="ID"></asp:BoundColumn>
                    <asp:BoundColumn DataField="yx_mail" HeaderText="订阅邮箱"></asp:BoundColumn>
                    <asp:TemplateColumn HeaderText="操作">
                        <ItemTemplate><a href="YX_SendMail.aspx?YX_FS=Del&amp;YX_MID=<%# Eval("yx_id") %>">删除</a></ItemTemplate>
                    </asp:TemplateColumn>
                </Columns>
                <HeaderStyle BackColor="#42A44C" Font-Bold="True" ForeColor="White" Height="30px" />
            </asp:DataGrid>
            <div style="font-size:12px; padding:4px;">
                <asp:Label ID="Label1" runat="server"></asp:Label> <asp:Label ID="Label2" runat="server"></asp:Label>
                <asp:HyperLink ID="start" runat="server">首页</asp:HyperLink>
                <asp:HyperLink ID="prev" runat="server">上一页</asp:HyperLink>
                <asp:HyperLink ID="next" runat="server">下一页</asp:HyperLink>
                <asp:HyperLink ID="max" runat="server">尾页</asp:HyperLink>
                <asp:DropDownList ID="iPage" runat="server" AutoPostBack="True" OnSelectedIndexChanged="sic"></asp:DropDownList>
            </div>
            <table style="font-size:12px;" cellpadding="3">
                <tr><td><asp:Label ID="Label3" runat="server" Text="发件邮箱："></asp:Label></td><td><asp:TextBox ID="TextBox1" runat="server"></asp:TextBox></td></tr>
                <tr><td><asp:Label ID="Label5" runat="server" Text="发件人："></asp:Label></td><td><asp:TextBox ID="TextBox3" runat="server"></asp:TextBox></td></tr>
                <tr><td><asp:Label ID="Label7" runat="server" Text="主题："></asp:Label></td><td><asp:TextBox ID="TextBox4" runat="server"></asp:TextBox></td></tr>
                <tr><td><asp:Label ID="Label8" runat="server" Text="正文："></asp:Label></td><td><asp:TextBox ID="TextBox5" runat="server" TextMode="MultiLine" Rows="8" Columns="80"></asp:TextBox></td></tr>
                <tr><td><asp:Label ID="Label6" runat="server" Text="邮件末尾附上最新的十件商品"></asp:Label></td><td><asp:Button ID="Button2" runat="server" Text="发送给选中的订阅者" OnClick="Button2_Click" /></td></tr>
            </table>
            <asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="YX_SendMail.aspx">返回列表</asp:HyperLink>
        </asp:Panel>
        <uc2:Admin_Btm ID="chp1" runat="server" />
    </form>
</body>
</html>
