<%@ Page Language="C#" AutoEventWireup="true" CodeFile="YX_Guarantee.aspx.cs" Inherits="Admin_YX_SitModel_YX_Guarantee" %>

<%@ Register Src="../../Controls/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<%@ Register Src="../../Controls/Admin_Btm.ascx" TagName="Admin_Btm" TagPrefix="uc2" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>担保交易订单</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:YX_CheckLogin ID="chk1" runat="server" />
        <div style="font-size:12px; line-height:25px;">
            <a href="YX_Guarantee.aspx?falg=mgaer">全部订单</a> | <a href="YX_Guarantee.aspx?falg=sec">买家已确认收货</a> |
            <a href="YX_Guarantee.aspx?falg=uncheck">未入帐</a> | <a href="YX_Guarantee.aspx?falg=check">已入帐</a>
        </div>
        <div style="font-size:12px; padding:4px;">
            订单号：<asp:TextBox ID="Text_orderid" runat="server"></asp:TextBox>
            卖家：<asp:TextBox ID="Text_sell" runat="server"></asp:TextBox>
            买家：<asp:TextBox ID="Text_buy" runat="server"></asp:TextBox>
            <asp:Button ID="But_sech" runat="server" Text="搜索" OnClick="But_sech_Click" />
        </div>
        <asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="4" style="text-align:center; font-size:12px;" OnItemDataBound="dg1_ItemDataBound">
            <Columns>
                <asp:TemplateColumn HeaderText="选择">
                    <ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("yx_id") %>" /></ItemTemplate>
                </asp:TemplateColumn>
                <asp:BoundColumn DataField="yx_orderformid" HeaderText="订单号"></asp:BoundColumn>
                <asp:BoundColumn DataField="yx_proname" HeaderText="商品"></asp:BoundColumn>
                <asp:BoundColumn DataField="YX_User" HeaderText="卖家"></asp:BoundColumn>
                <asp:BoundColumn DataField="yx_reluser" HeaderText="买家"></asp:BoundColumn>
                <asp:BoundColumn DataField="yx_sumcount" HeaderText="数量"></asp:BoundColumn>
                <asp:BoundColumn DataField="yx_sumprice" HeaderText="金额"></asp:BoundColumn>
                <asp:BoundColumn DataField="yx_orderdate" HeaderText="下单时间"></asp:BoundColumn>
                <asp:TemplateColumn HeaderText="订单状态">
                    <ItemTemplate><%# RelSecces(Convert.ToInt32(Eval("yx_orderstart"))) %></ItemTemplate>
                </asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="转账状态">
                    <ItemTemplate><%# RelStart(Convert.ToInt32(Eval("yx_guastart"))) %></ItemTemplate>
                </asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="操作">
                    <ItemTemplate>
                        <a href="YX_Guarantee.aspx?falg=edit&amp;YX_MID=<%# Eval("yx_id") %>&amp;orderidstart=<%# Eval("yx_orderstart") %>&amp;guastart=<%# Eval("yx_guastart") %>">入帐</a>
                        <a href="YX_Guarantee.aspx?falg=del&amp;YX_MID=<%# Eval("yx_id") %>&amp;orderidstart=<%# Eval("yx_orderstart") %>&amp;guastart=<%# Eval("yx_guastart") %>">关闭</a>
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
        <div style="font-size:12px; padding:4px;">
            选中的订单：
            <asp:DropDownList ID="DropD_type" runat="server">
                <asp:ListItem Value="0">入帐</asp:ListItem>
                <asp:ListItem Value="1">关闭</asp:ListItem>
            </asp:DropDownList>
            <asp:Button ID="But_edit" runat="server" Text="批量处理" OnClick="But_edit_Click" />
        </div>
        <uc2:Admin_Btm ID="chp1" runat="server" />
    </form>
</body>
</html>
