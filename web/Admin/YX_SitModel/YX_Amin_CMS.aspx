<%@ Page Language="C#" AutoEventWireup="true" CodeFile="YX_Amin_CMS.aspx.cs" Inherits="Admin_YX_SitModel_YX_Amin_CMS" %>

<%@ Register Src="../../Controls/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<%@ Register Src="../../Controls/Admin_Btm.ascx" TagName="Admin_Btm" TagPrefix="uc2" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>标签管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:YX_CheckLogin ID="chk1" runat="server" />
        <asp:Panel ID="Panel1" runat="server">
            <asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="4"
                style="text-align:center; font-size:12px;" OnItemDataBound="dg1_ItemDataBound">
                <Columns>
                    <asp:TemplateColumn HeaderText="选择">
                        <ItemTemplate><input type="checkbox" name="YX_CH" value="<%# DataBinder.Eval(Container, "DataItem.YX_ID") %>" /></ItemTemplate>
                    </asp:TemplateColumn>
                    <asp:BoundColumn DataField="YX_ID" HeaderText="ID"></asp:BoundColumn>
                    <asp:BoundColumn DataField="YX_CMS_Name" HeaderText="标签名称"></asp:BoundColumn>
                    <asp:BoundColumn DataField="YX_CMS_SM" HeaderText="说明"></asp:BoundColumn>
                    <asp:TemplateColumn HeaderText="页面类型">
                        <ItemTemplate><%# RetStr(Convert.ToString(DataBinder.Eval(Container, "DataItem.YX_CMS_Type"))) %></ItemTemplate>
                    </asp:TemplateColumn>
                    <asp:TemplateColumn HeaderText="标签类型">
                        <ItemTemplate><%# Cmstypename(Convert.ToInt32(DataBinder.Eval(Container, "DataItem.YX_CMS_Type"))) %></ItemTemplate>
                    </asp:TemplateColumn>
                    <asp:TemplateColumn HeaderText="操作">
                        <ItemTemplate>
                            <a href="YX_Amin_CMS.aspx?YX_FX=<%# DataBinder.Eval(Container, "DataItem.YX_ID") %>&amp;ChannelID=<%# DataBinder.Eval(Container, "DataItem.ChannelType") %>">修改</a>
                        </ItemTemplate>
                    </asp:TemplateColumn>
                </Columns>
                <HeaderStyle BackColor="#42A44C" Font-Bold="True" ForeColor="White" Height="30px" />
            </asp:DataGrid>
            <asp:Button ID="Button2" runat="server" Text="删除选中" OnClick="Button2_Click" />
        </asp:Panel>
        <asp:Panel ID="Panel2" runat="server">
            <table style="font-size:12px;" cellpadding="3">
                <tr><td>标签名称：</td><td><asp:TextBox ID="t1" runat="server"></asp:TextBox></td></tr>
                <tr><td>频道：</td><td><asp:DropDownList ID="DropDownList2" runat="server"></asp:DropDownList></td></tr>
                <tr><td>说明：</td><td><asp:TextBox ID="t3" runat="server"></asp:TextBox></td></tr>
                <tr><td>标签代码：</td><td><asp:TextBox ID="t4" runat="server" TextMode="MultiLine" Rows="15" Columns="100"></asp:TextBox></td></tr>
                <tr><td></td><td><asp:Button ID="Button3" runat="server" Text="保存" OnClick="Button3_Click" /></td></tr>
            </table>
        </asp:Panel>
        <uc2:Admin_Btm ID="chp1" runat="server" />
    </form>
</body>
</html>
