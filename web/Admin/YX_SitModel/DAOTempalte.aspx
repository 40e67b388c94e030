<%@ Page Language="C#" AutoEventWireup="true" Src="DAOTempalte.aspx.cs" Inherits="Admin_YX_SitModel_DAOTempalte" %>

<%@ Register Src="../../Controls/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<%@ Register Src="../../Controls/Admin_Btm.ascx" TagName="Admin_Btm" TagPrefix="uc2" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>模板导出导入</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:YX_CheckLogin ID="chk1" runat="server" />
        <div style="font-size:12px; line-height:25px;">
            <asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="DAOTempalte.aspx?Flag=DaoC">导出模板</asp:HyperLink> |
            <asp:HyperLink ID="HyperLink2" runat="server" NavigateUrl="DAOTempalte.aspx?Flag=DaoR">导入模板</asp:HyperLink>
        </div>
        <asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="4" style="text-align:center; font-size:12px;">
            <Columns>
                <asp:TemplateColumn HeaderText="选择">
                    <ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("YX_ID") %>" /></ItemTemplate>
                </asp:TemplateColumn>
                <asp:BoundColumn DataField="YX_ID" HeaderText="ID"></asp:BoundColumn>
                <asp:BoundColumn DataField="YX_Template_Name" HeaderText="方案名称"></asp:BoundColumn>
                <asp:BoundColumn DataField="YX_Template_Dir" HeaderText="目录"></asp:BoundColumn>
                <asp:BoundColumn DataField="YX_Template_Desc" HeaderText="说明"></asp:BoundColumn>
            </Columns>
            <HeaderStyle BackColor="#42A44C" Font-Bold="True" ForeColor="White" Height="30px" />
        </asp:DataGrid>
        <div style="font-size:12px; padding:4px;">
            数据文件（Template_data 目录下）：<asp:TextBox ID="t1" runat="server"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="t1" ErrorMessage="不能为空"></asp:RequiredFieldValidator>
        </div>
        <asp:Panel ID="Panel2" runat="server">
            <div style="font-size:12px; padding:4px;">
                <asp:CheckBox ID="CheckBox1" runat="server" Text="先清除文件中这些模板的旧数据" />
                <asp:Button ID="Button3" runat="server" Text="导出选中的模板" OnClick="Button3_Click" />
            </div>
        </asp:Panel>
        <asp:Panel ID="Panel1" runat="server">
            <div style="font-size:12px; padding:4px;">
                文件位置：<asp:TextBox ID="TextBox1" runat="server" ReadOnly="True"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TextBox1" ErrorMessage="不能为空"></asp:RequiredFieldValidator>
                <asp:CheckBox ID="CheckBox2" runat="server" Text="先删除数据库中同编号的模板" />
                <asp:Button ID="Button1" runat="server" Text="导入" OnClick="Button1_Click" />
            </div>
        </asp:Panel>
        <uc2:Admin_Btm ID="chp1" runat="server" />
    </form>
</body>
</html>
