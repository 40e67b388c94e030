<%@ Page Language="C#" AutoEventWireup="true" CodeFile="YX_Module.aspx.cs" Inherits="Admin_YX_SitModel_YX_Module" %>

<%@ Register Src="../../Controls/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<%@ Register Src="../../Controls/Admin_Btm.ascx" TagName="Admin_Btm" TagPrefix="uc2" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>模块管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:YX_CheckLogin ID="chk1" runat="server" />
        <div style="font-size:12px; line-height:25px;">
            <asp:HyperLink ID="HyperLink1" runat="server">模块列表</asp:HyperLink> | <asp:HyperLink ID="HyperLink2" runat="server">添加模块</asp:HyperLink>
        </div>
        <asp:Panel ID="Panel1" runat="server">
            <div style="font-size:12px; padding:4px;">
                <select id="sclass" runat="server">
                    <option value="1">编号</option>
                    <option value="2">名称</option>
                    <option value="3">说明</option>
                </select>
                <asp:TextBox ID="sj" runat="server"></asp:TextBox>
                <asp:Button ID="Button4" runat="server" Text="搜索" OnClick="Button4_Click" />
            </div>
            <asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="4"
                style="text-align:center; font-size:12px;" OnItemDataBound="dg1_ItemDataBound">
                <Columns>
                    <asp:TemplateColumn HeaderText="选择">
                        <ItemTemplate><input type="checkbox" name="YX_CH" value="<%# DataBinder.Eval(Container, "DataItem.YX_ID") %>" /></ItemTemplate>
                    </asp:TemplateColumn>
                    <asp:BoundColumn DataField="YX_ID" HeaderText="ID"></asp:BoundColumn>
                    <asp:BoundColumn DataField="YX_ModCMSName" HeaderText="模块名称"></asp:BoundColumn>
                    <asp:BoundColumn DataField="YX_ModCMSSM" HeaderText="说明"></asp:BoundColumn>
                    <asp:TemplateColumn HeaderText="操作">
                        <ItemTemplate><a href="YX_Edit_Module.aspx?YX_FS=<%# DataBinder.Eval(Container, "DataItem.YX_ID") %>">修改</a></ItemTemplate>
                    </asp:TemplateColumn>
                </Columns>
                <HeaderStyle BackColor="#42A44C" Font-Bold="True" ForeColor="White" Height="30px" />
            </asp:DataGrid>
            <asp:Button ID="Button2" runat="server" Text="删除选中" OnClick="Button2_Click" />
        </asp:Panel>
        <asp:Panel ID="Panel2" runat="server">
            <table style="font-size:12px;" cellpadding="3">
                <tr><td>模块名称：</td><td><asp:TextBox ID="t1" runat="server"></asp:TextBox></td></tr>
                <tr><td>频道：</td><td><asp:DropDownList ID="DropDownList2" runat="server"></asp:DropDownList></td></tr>
                <tr><td>说明：</td><td><asp:TextBox ID="t3" runat="server"></asp:TextBox></td></tr>
                <tr><td>模块代码：</td><td><asp:TextBox ID="t4" runat="server" TextMode="MultiLine" Rows="15" Columns="100"></asp:TextBox></td></tr>
                <tr><td></td><td><asp:Button ID="Button3" runat="server" Text="添加" OnClick="Button3_Click" /></td></tr>
            </table>
        </asp:Panel>
        <uc2:Admin_Btm ID="chp1" runat="server" />
    </form>
</body>
</html>
