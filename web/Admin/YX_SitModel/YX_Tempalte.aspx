<%@ Page Language="C#" AutoEventWireup="true" CodeFile="YX_Tempalte.aspx.cs" Inherits="Admin_YX_SitModel_YX_Tempalte" %>

<%@ Register Src="../../Controls/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<%@ Register Src="../../Controls/Admin_Btm.ascx" TagName="Admin_Btm" TagPrefix="uc2" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>模板方案管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:YX_CheckLogin ID="chk1" runat="server" />
        <div style="font-size:12px; line-height:25px;">
            <a href="YX_Tempalte.aspx?Flag=Admin">模板方案列表</a> | <a href="YX_Tempalte.aspx?Flag=Add">添加模板方案</a>
        </div>
        <asp:Panel ID="Panel1" runat="server">
            <asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="4"
                style="text-align:center; font-size:12px;" OnItemDataBound="dg1_ItemDataBound">
                <Columns>
                    <asp:TemplateColumn HeaderText="选择">
                        <ItemTemplate>
                            <input type="checkbox" name="YX_CH" value="<%# DataBinder.Eval(Container, "DataItem.YX_ID") %>" />
                        </ItemTemplate>
                    </asp:TemplateColumn>
                    <asp:BoundColumn DataField="YX_ID" HeaderText="ID"></asp:BoundColumn>
                    <asp:BoundColumn DataField="YX_Template_Name" HeaderText="方案名称"></asp:BoundColumn>
                    <asp:BoundColumn DataField="YX_Template_Dir" HeaderText="目录"></asp:BoundColumn>
                    <asp:BoundColumn DataField="YX_Template_Desc" HeaderText="说明"></asp:BoundColumn>
                    <asp:TemplateColumn HeaderText="状态">
                        <ItemTemplate><%# Stat(Convert.ToInt32(DataBinder.Eval(Container, "DataItem.YX_Template_SelectedFlag"))) %></ItemTemplate>
                    </asp:TemplateColumn>
                    <asp:TemplateColumn HeaderText="操作">
                        <ItemTemplate>
                            <a href="YX_Tempalte.aspx?Flag=Edit&amp;YX_FX=<%# DataBinder.Eval(Container, "DataItem.YX_ID") %>">修改</a>
                        </ItemTemplate>
                    </asp:TemplateColumn>
                </Columns>
                <HeaderStyle BackColor="#42A44C" Font-Bold="True" ForeColor="White" Height="30px" />
                <ItemStyle Height="25px" />
            </asp:DataGrid>
            <div style="font-size:12px; padding:4px;">
                选中的方案：
                <asp:DropDownList ID="DropDownList1" runat="server">
                    <asp:ListItem Value="0">请选择操作</asp:ListItem>
                    <asp:ListItem Value="1">设为当前方案</asp:ListItem>
                    <asp:ListItem Value="2">删除</asp:ListItem>
                </asp:DropDownList>
                <asp:Button ID="Button2" runat="server" Text="执行" OnClick="Button2_Click" />
            </div>
        </asp:Panel>
        <asp:Panel ID="Panel2" runat="server">
            <table style="font-size:12px;" cellpadding="3">
                <tr><td>方案名称：</td><td><asp:TextBox ID="t1" runat="server"></asp:TextBox></td></tr>
                <tr><td>目录：</td><td><asp:TextBox ID="t2" runat="server"></asp:TextBox></td></tr>
                <tr><td>说明：</td><td><asp:TextBox ID="t3" runat="server"></asp:TextBox></td></tr>
                <tr><td></td><td><asp:Button ID="Button3" runat="server" Text="添加" OnClick="Button3_Click" /></td></tr>
            </table>
        </asp:Panel>
        <asp:Panel ID="panel4" runat="server">
            <table style="font-size:12px;" cellpadding="3">
                <tr><td>方案名称：</td><td><asp:TextBox ID="et1" runat="server"></asp:TextBox></td></tr>
                <tr><td>目录：</td><td><asp:TextBox ID="et2" runat="server"></asp:TextBox></td></tr>
                <tr><td>说明：</td><td><asp:TextBox ID="et3" runat="server"></asp:TextBox></td></tr>
                <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></td></tr>
            </table>
        </asp:Panel>
        <uc2:Admin_Btm ID="chp1" runat="server" />
    </form>
</body>
</html>
