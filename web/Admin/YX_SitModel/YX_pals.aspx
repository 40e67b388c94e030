<%@ Page Language="C#" AutoEventWireup="true" CodeFile="YX_pals.aspx.cs" Inherits="Admin_YX_SitModel_YX_pals" %>

<%@ Register Src="../../Controls/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<%@ Register Src="../../Controls/Admin_Btm.ascx" TagName="Admin_Btm" TagPrefix="uc2" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>收藏夹</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:YX_CheckLogin ID="chk1" runat="server" />
        <asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="4" style="text-align:center; font-size:12px;" OnItemDataBound="dg1_ItemDataBound">
            <Columns>
                <asp:TemplateColumn HeaderText="选择">
                    <ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("yx_id") %>" /></ItemTemplate>
                </asp:TemplateColumn>
                <asp:BoundColumn DataField="yx_id" HeaderText="ID"></asp:BoundColumn>
                <asp:BoundColumn DataField="yx_user" HeaderText="会员"></asp:BoundColumn>
                <asp:BoundColumn DataField="yx_name" HeaderText="收藏"></asp:BoundColumn>
                <asp:BoundColumn DataField="yx_classname" HeaderText="分类"></asp:BoundColumn>
                <asp:TemplateColumn HeaderText="操作">
                    <ItemTemplate>
                        <a href="#" onclick="var f=document.getElementById('form1');f.action='YX_pals.aspx?YX_FS=Del&amp;YX_MID=<%# Eval("yx_id") %>';f.submit();return false;">删除</a>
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
        <asp:Button ID="Button2" runat="server" Text="删除选中" OnClick="Button2_Click" />
        <uc2:Admin_Btm ID="chp1" runat="server" />
    </form>
</body>
</html>
