<%@ Page Language="C#" AutoEventWireup="true" CodeFile="YX_Admin_SitModel.aspx.cs" Inherits="Admin_YX_SitModel_YX_Admin_SitModel" %>

<%@ Register Src="../../Controls/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<%@ Register Src="../../Controls/Admin_Btm.ascx" TagName="Admin_Btm" TagPrefix="uc2" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>页面模型管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:YX_CheckLogin ID="chk1" runat="server" />
        <asp:HiddenField ID="HiddenField1" runat="server" />
        <div style="font-size:12px; line-height:25px;">
            <a href="YX_Admin_SitModel.aspx">页面模型列表</a> | <a href="YX_Admin_SitModel.aspx?YX_FS=Add">添加页面模型</a>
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
                    <asp:BoundColumn DataField="YX_CMSModelName" HeaderText="模型名称"></asp:BoundColumn>
                    <asp:BoundColumn DataField="YX_CMSType" HeaderText="模型类型"></asp:BoundColumn>
                    <asp:BoundColumn DataField="YX_CMSSM" HeaderText="说明"></asp:BoundColumn>
                    <asp:TemplateColumn HeaderText="操作">
                        <ItemTemplate>
                            <a href="YX_Admin_SitModel.aspx?YX_FS=Edit&amp;YX_ID=<%# DataBinder.Eval(Container, "DataItem.YX_ID") %>">修改</a>
                            <a href="YX_Admin_SitModel.aspx?YX_FS=Del&amp;YX_CH=<%# DataBinder.Eval(Container, "DataItem.YX_ID") %>">删除</a>
                        </ItemTemplate>
                    </asp:TemplateColumn>
                </Columns>
                <HeaderStyle BackColor="#42A44C" Font-Bold="True" ForeColor="White" Height="30px" />
            </asp:DataGrid>
            <asp:Button ID="Button2" runat="server" Text="删除选中" OnClick="Button2_Click" />
        </asp:Panel>
        <asp:Panel ID="Panel2" runat="server">
            <table style="font-size:12px;" cellpadding="3">
                <tr><td>模型名称：</td><td><asp:TextBox ID="YX_fcname" runat="server"></asp:TextBox></td></tr>
                <tr><td>模型类型：</td><td><asp:DropDownList ID="DropDownList2" runat="server">
                        <asp:ListItem Value="Index">首页</asp:ListItem>
                        <asp:ListItem Value="ProductList">商品列表页</asp:ListItem>
                        <asp:ListItem Value="ShowProduct">商品详细页</asp:ListItem>
                        <asp:ListItem Value="ShowNews">资讯详细页</asp:ListItem>
                    </asp:DropDownList></td></tr>
                <tr><td>说明：</td><td><asp:TextBox ID="TextBox2" runat="server"></asp:TextBox></td></tr>
                <tr><td>模型内容：</td><td><textarea id="content1" runat="server" rows="20" cols="100"></textarea></td></tr>
                <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" /></td></tr>
            </table>
        </asp:Panel>
        <asp:Panel ID="Panel3" runat="server">
            <table style="font-size:12px;" cellpadding="3">
                <tr><td>模型名称：</td><td><asp:TextBox ID="TextBox1" runat="server"></asp:TextBox></td></tr>
                <tr><td>模型类型：</td><td><asp:DropDownList ID="DropDownList3" runat="server">
                        <asp:ListItem Value="Index">首页</asp:ListItem>
                        <asp:ListItem Value="ProductList">商品列表页</asp:ListItem>
                        <asp:ListItem Value="ShowProduct">商品详细页</asp:ListItem>
                        <asp:ListItem Value="ShowNews">资讯详细页</asp:ListItem>
                    </asp:DropDownList></td></tr>
                <tr><td>说明：</td><td><asp:TextBox ID="TextBox5" runat="server"></asp:TextBox></td></tr>
                <tr><td>模型内容：</td><td><asp:TextBox ID="TextBox4" runat="server" TextMode="MultiLine" Rows="20" Columns="100"></asp:TextBox></td></tr>
                <tr><td></td><td><asp:Button ID="Button3" runat="server" Text="保存" OnClick="Button3_Click" /></td></tr>
            </table>
        </asp:Panel>
        <uc2:Admin_Btm ID="chp1" runat="server" />
    </form>
</body>
</html>
