<%@ Page Language="C#" AutoEventWireup="true" Src="YX_Rui.aspx.cs" Inherits="Admin_YX_SitModel_YX_Rui" %>

<%@ Register Src="../../Controls/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<%@ Register Src="../../Controls/Admin_Btm.ascx" TagName="Admin_Btm" TagPrefix="uc2" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>充值记录</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:YX_CheckLogin ID="chk1" runat="server" />
        <div style="font-size:12px; line-height:25px;">
            <a href="YX_Rui.aspx">全部</a> | <a href="YX_Rui.aspx?Stat=Payed">已入帐</a> | <a href="YX_Rui.aspx?Stat=Paying">处理中</a>
        </div>
        <asp:Panel ID="Panel1" runat="server">
            <asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="4" style="text-align:center; font-size:12px;" OnItemDataBound="dg1_ItemDataBound">
                <Columns>
                    <asp:BoundColumn DataField="yx_id" HeaderText="ID"></asp:BoundColumn>
                    <asp:BoundColumn DataField="yx_user" HeaderText="会员"></asp:BoundColumn>
                    <asp:BoundColumn DataField="yx_orderid" HeaderText="订单号"></asp:BoundColumn>
                    <asp:BoundColumn DataField="yx_money" HeaderText="金额"></asp:BoundColumn>
                    <asp:BoundColumn DataField="yx_rui" HeaderText="实际金额"></asp:BoundColumn>
                    <asp:BoundColumn DataField="yx_time" HeaderText="时间"></asp:BoundColumn>
                    <asp:TemplateColumn HeaderText="状态">
                        <ItemTemplate><%# RelSecces(Convert.ToInt32(DataBinder.Eval(Container, "DataItem.yx_start"))) %></ItemTemplate>
                    </asp:TemplateColumn>
                    <asp:TemplateColumn HeaderText="操作">
                        <ItemTemplate>
                            <a href="YX_Rui.aspx?YX_FS=edit&amp;YX_MID=<%# DataBinder.Eval(Container, "DataItem.yx_id") %>&amp;userid=<%# DataBinder.Eval(Container, "DataItem.yx_userid") %>">支付</a>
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
        <uc2:Admin_Btm ID="Admin_Btm1" runat="server" />
    </form>
</body>
</html>
