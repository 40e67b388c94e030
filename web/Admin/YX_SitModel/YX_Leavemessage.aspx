<%@ Page Language="C#" AutoEventWireup="true" CodeFile="YX_Leavemessage.aspx.cs" Inherits="Admin_YX_SitModel_YX_Leavemessage" %>

<%@ Register Src="../../Controls/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<%@ Register Src="../../Controls/Admin_Btm.ascx" TagName="Admin_Btm" TagPrefix="uc2" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>管理员留言</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:YX_CheckLogin ID="chk1" runat="server" />
        <div style="font-size:12px; line-height:25px;">
            <a href="YX_Leavemessage.aspx?Falg=views">留言列表</a> | <a href="YX_Leavemessage.aspx?Falg=edit">写留言</a>
        </div>
        <asp:Panel ID="Panel1" runat="server">
            <asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="4"
                style="text-align:center; font-size:12px;" OnItemDataBound="dg1_ItemDataBound">
                <Columns>
                    <asp:BoundColumn DataField="yx_adminuser" HeaderText="管理员"></asp:BoundColumn>
                    <asp:TemplateColumn HeaderText="帐号">
                        <ItemTemplate><%# setSatets(Convert.ToInt32(Eval("yx_stat"))) %></ItemTemplate>
                    </asp:TemplateColumn>
                    <asp:TemplateColumn HeaderText="消息">
                        <ItemTemplate><%# setSatet(Convert.ToInt32(Eval("yx_start"))) %></ItemTemplate>
                    </asp:TemplateColumn>
                    <asp:TemplateColumn HeaderText="操作">
                        <ItemTemplate>
                            <a href="YX_Leavemessage.aspx?Falg=view&amp;YX_Id=<%# Eval("yx_id") %>">查看</a>
                            <a href="YX_Leavemessage.aspx?Falg=del&amp;YX_Id=<%# Eval("yx_id") %>">清空</a>
                        </ItemTemplate>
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
        </asp:Panel>
        <asp:Panel ID="Panel2" runat="server">
            <div style="font-size:12px;">
                与 <asp:Label ID="Label3" runat="server"></asp:Label> 的留言：<br />
                <asp:TextBox ID="TextBox1" runat="server" TextMode="MultiLine" Rows="15" Columns="80" ReadOnly="True"></asp:TextBox><br />
                回复：<br />
                <asp:TextBox ID="TextBox14" runat="server" TextMode="MultiLine" Rows="5" Columns="80"></asp:TextBox><br />
                <asp:Button ID="Button1" runat="server" Text="回复" OnClick="Button1_Click" />
            </div>
        </asp:Panel>
        <asp:Panel ID="Panel4" runat="server">
            <div style="font-size:12px;">
                发给：<asp:DropDownList ID="DropDownList1" runat="server"></asp:DropDownList><br />
                <asp:TextBox ID="TextBox2" runat="server" TextMode="MultiLine" Rows="5" Columns="80"></asp:TextBox><br />
                <asp:Button ID="Button4" runat="server" Text="发送" OnClick="Button4_Click" />
            </div>
        </asp:Panel>
        <uc2:Admin_Btm ID="chp1" runat="server" />
    </form>
</body>
</html>
