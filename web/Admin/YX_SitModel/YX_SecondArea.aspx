<%@ Page Language="C#" AutoEventWireup="true" Src="YX_SecondArea.aspx.cs" Inherits="Admin_YX_SitModel_YX_SecondArea" %>

<%@ Register Src="../../Controls/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<%@ Register Src="../../Controls/Admin_Btm.ascx" TagName="Admin_Btm" TagPrefix="uc2" %>
<%@ Register Assembly="Standny.WebControls" Namespace="Standny.WebControls" TagPrefix="cc1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>店铺管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:YX_CheckLogin ID="chk1" runat="server" />
        <asp:Panel ID="Panel1" runat="server">
            <div style="font-size:12px; padding:4px;">
                <input type="text" id="keyword" />
                <asp:DropDownList ID="DropDownList1" runat="server">
                    <asp:ListItem Value="1">店铺编号</asp:ListItem>
                    <asp:ListItem Value="2">店主</asp:ListItem>
                    <asp:ListItem Value="3">店铺名称</asp:ListItem>
                    <asp:ListItem Value="4">开通状态</asp:ListItem>
                </asp:DropDownList>
                <input type="button" value="搜索" onclick="location.href='YX_SecondArea.aspx?keyword='+encodeURIComponent(document.getElementById('keyword').value)+'&amp;searchtype='+document.getElementById('DropDownList1').value;" />
            </div>
            <asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="4"
                style="text-align:center; font-size:12px;" OnSelectedIndexChanged="dg1_SelectedIndexChanged">
                <Columns>
                    <asp:TemplateColumn HeaderText="选择">
                        <ItemTemplate><input type="checkbox" name="yx_id" value="<%# Eval("yx_shopid") %>" /></ItemTemplate>
                    </asp:TemplateColumn>
                    <asp:BoundColumn DataField="yx_shopid" HeaderText="编号"></asp:BoundColumn>
                    <asp:BoundColumn DataField="yx_shopuser" HeaderText="店主"></asp:BoundColumn>
                    <asp:BoundColumn DataField="yx_shopname" HeaderText="店铺名称"></asp:BoundColumn>
                    <asp:TemplateColumn HeaderText="状态">
                        <ItemTemplate><%# setstat(Convert.ToInt32(Eval("yx_stat"))) %></ItemTemplate>
                    </asp:TemplateColumn>
                    <asp:TemplateColumn HeaderText="操作">
                        <ItemTemplate>
                            <a href="YX_SecondArea.aspx?YX_FS=edit&amp;YX_MID=<%# Eval("yx_shopid") %>&amp;falg=<%# Eval("yx_stat") %>"><%# Convert.ToInt32(Eval("yx_stat")) == 1 ? "关闭" : "开通" %></a>
                        </ItemTemplate>
                    </asp:TemplateColumn>
                </Columns>
                <HeaderStyle BackColor="#42A44C" Font-Bold="True" ForeColor="White" Height="30px" />
            </asp:DataGrid>
            <div style="font-size:12px; padding:4px;">
                <cc1:WebPager ID="WebPager1" runat="server" PageSize="20" OnPageChanged="WebPager1_PageChanged" />
                <asp:Button ID="Button2" runat="server" Text="开通选中的店铺" OnClick="Button2_Click" />
            </div>
        </asp:Panel>
        <uc2:Admin_Btm ID="chp1" runat="server" />
    </form>
</body>
</html>
