<%@ Page Language="C#" AutoEventWireup="true" CodeFile="YX_RankStore.aspx.cs" Inherits="Admin_YX_SitModel_YX_RankStore" %>

<%@ Register Src="../../Controls/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<%@ Register Src="../../Controls/Admin_Btm.ascx" TagName="Admin_Btm" TagPrefix="uc2" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>店铺等级</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:YX_CheckLogin ID="chk1" runat="server" />
        <div style="font-size:12px; line-height:25px;">
            <a href="YX_RankStore.aspx?falg=mager">店铺等级</a> | <a href="YX_RankStore.aspx?falg=add">添加等级</a> |
            <a href="YX_RankStore.aspx?falg=check">店铺审核</a>:
            <a href="YX_RankStore.aspx?falg=check&amp;Stat=load">已审核</a>
            <a href="YX_RankStore.aspx?falg=check&amp;Stat=unload">未审核</a>
            <a href="YX_RankStore.aspx?falg=check&amp;Stat=ato">自助</a>
            <a href="YX_RankStore.aspx?falg=check&amp;Stat=cal">申请</a>
            <a href="YX_RankStore.aspx?falg=check&amp;Stat=old">已过期</a>
        </div>
        <asp:Panel ID="P3" runat="server">
            <asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="4" style="text-align:center; font-size:12px;" OnItemDataBound="dg1_ItemDataBound">
                <Columns>
                    <asp:TemplateColumn HeaderText="选择">
                        <ItemTemplate><input type="checkbox" name="yx_id" value="<%# Eval("yx_id") %>" /></ItemTemplate>
                    </asp:TemplateColumn>
                    <asp:BoundColumn DataField="yx_name" HeaderText="等级名称"></asp:BoundColumn>
                    <asp:BoundColumn DataField="yx_money" HeaderText="费用"></asp:BoundColumn>
                    <asp:BoundColumn DataField="YX_Ordinal" HeaderText="优先级"></asp:BoundColumn>
                    <asp:BoundColumn DataField="YX_Num" HeaderText="商品数量"></asp:BoundColumn>
                    <asp:TemplateColumn HeaderText="操作">
                        <ItemTemplate>
                            <a href="YX_RankStore.aspx?falg=edit&amp;YX_MID=<%# Eval("yx_id") %>&amp;names=<%# HttpUtility.UrlEncode(Convert.ToString(Eval("yx_name"))) %>&amp;moneys=<%# Eval("yx_money") %>&amp;xuehao=<%# Eval("YX_Ordinal") %>&amp;num=<%# Eval("YX_Num") %>">修改</a>
                            <a href="YX_RankStore.aspx?falg=del&amp;YX_MID=<%# Eval("yx_id") %>">删除</a>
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
            <asp:Button ID="But_del" runat="server" Text="删除选中" OnClick="But_del_Click" />
        </asp:Panel>
        <asp:Panel ID="P2" runat="server">
            <table style="font-size:12px;" cellpadding="3">
                <tr><td>等级名称：</td><td><asp:TextBox ID="YX_Dl" runat="server"></asp:TextBox></td></tr>
                <tr><td>费用：</td><td><asp:TextBox ID="YX_Je" runat="server"></asp:TextBox></td></tr>
                <tr><td>优先级：</td><td><asp:TextBox ID="Text_sx" runat="server"></asp:TextBox></td></tr>
                <tr><td>商品数量：</td><td><asp:TextBox ID="Text_num" runat="server"></asp:TextBox></td></tr>
                <tr><td></td><td><asp:Button ID="But_add" runat="server" Text="添加" OnClick="But_add_Click" /></td></tr>
            </table>
        </asp:Panel>
        <asp:Panel ID="P1" runat="server">
            <table style="font-size:12px;" cellpadding="3">
                <tr><td>等级名称：</td><td><asp:TextBox ID="Text_dls" runat="server"></asp:TextBox></td></tr>
                <tr><td>费用：</td><td><asp:TextBox ID="Text_Jes" runat="server"></asp:TextBox></td></tr>
                <tr><td>优先级：</td><td><asp:TextBox ID="Text_sxs" runat="server"></asp:TextBox></td></tr>
                <tr><td>商品数量：</td><td><asp:TextBox ID="Text_nums" runat="server"></asp:TextBox></td></tr>
                <tr><td></td><td><asp:Button ID="But_edit" runat="server" Text="修改" OnClick="But_edit_Click" /></td></tr>
            </table>
        </asp:Panel>
        <asp:Panel ID="P4" runat="server">
            <asp:DataGrid ID="dg2" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="4" style="text-align:center; font-size:12px;" OnItemDataBound="dg2_ItemDataBound">
                <Columns>
                    <asp:TemplateColumn HeaderText="选择">
                        <ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("YX_ShopID") %>" /></ItemTemplate>
                    </asp:TemplateColumn>
                    <asp:BoundColumn DataField="YX_ShopName" HeaderText="店铺"></asp:BoundColumn>
                    <asp:BoundColumn DataField="YX_ShopUser" HeaderText="店主"></asp:BoundColumn>
                    <asp:TemplateColumn HeaderText="等级">
                        <ItemTemplate><%# Set_DJ(Convert.ToInt32(Eval("YX_Shopdj"))) %></ItemTemplate>
                    </asp:TemplateColumn>
                    <asp:TemplateColumn HeaderText="商品数量">
                        <ItemTemplate><%# Set_SL(Convert.ToInt32(Eval("YX_Shopdj"))) %></ItemTemplate>
                    </asp:TemplateColumn>
                    <asp:TemplateColumn HeaderText="状态">
                        <ItemTemplate><%# Set_ZT(Convert.ToInt32(Eval("YX_ShopdjStart"))) %></ItemTemplate>
                    </asp:TemplateColumn>
                    <asp:TemplateColumn HeaderText="方式">
                        <ItemTemplate><%# Set_MS(Convert.ToInt32(Eval("YX_ShopMs"))) %></ItemTemplate>
                    </asp:TemplateColumn>
                    <asp:BoundColumn DataField="YX_DayTime" HeaderText="天数"></asp:BoundColumn>
                    <asp:BoundColumn DataField="YX_EndTime" HeaderText="到期时间"></asp:BoundColumn>
                    <asp:TemplateColumn HeaderText="操作">
                        <ItemTemplate>
                            <a href="YX_RankStore.aspx?falg=start&amp;YX_MID=<%# Eval("YX_ShopUserID") %>&amp;dj=<%# Eval("YX_Shopdj") %>&amp;djstart=<%# Eval("YX_ShopdjStart") %>">审核</a>
                        </ItemTemplate>
                    </asp:TemplateColumn>
                </Columns>
                <HeaderStyle BackColor="#42A44C" Font-Bold="True" ForeColor="White" Height="30px" />
            </asp:DataGrid>
            <div style="font-size:12px; padding:4px;">
                <asp:Label ID="Label3" runat="server"></asp:Label> <asp:Label ID="Label4" runat="server"></asp:Label>
                <asp:HyperLink ID="starts" runat="server">首页</asp:HyperLink>
                <asp:HyperLink ID="prevs" runat="server">上一页</asp:HyperLink>
                <asp:HyperLink ID="nexts" runat="server">下一页</asp:HyperLink>
                <asp:HyperLink ID="maxs" runat="server">尾页</asp:HyperLink>
                <asp:DropDownList ID="iPages" runat="server" AutoPostBack="True" OnSelectedIndexChanged="sics"></asp:DropDownList>
            </div>
            <div style="font-size:12px; padding:4px;">
                选中的店铺：
                <asp:DropDownList ID="DropD_type" runat="server">
                    <asp:ListItem Value="0">审核</asp:ListItem>
                    <asp:ListItem Value="1">续费或取消过期店铺</asp:ListItem>
                    <asp:ListItem Value="2">续费或重置过期店铺</asp:ListItem>
                </asp:DropDownList>
                <asp:Button ID="But_check" runat="server" Text="执行" OnClick="But_check_Click" />
            </div>
        </asp:Panel>
        <uc2:Admin_Btm ID="chp1" runat="server" />
    </form>
</body>
</html>
