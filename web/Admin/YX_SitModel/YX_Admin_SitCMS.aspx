<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" CodeFile="YX_Admin_SitCMS.aspx.cs" Inherits="Admin_YX_SitModel_YX_Admin_SitCMS" %>

<%@ Register Src="../../Controls/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>

<%@ Register Src="../../Controls/Admin_Btm.ascx" TagName="Admin_Btm" TagPrefix="uc2" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">

<html lang="gb2312" xmlns="http://www.w3.org/1999/xhtml">
    <head id="Head1" runat="server">
        <title>无标题页</title>
    </head>
<body>
    <form id="form1" runat="server">
       
        <uc1:YX_CheckLogin ID="chk1" runat="server" />
    <table width="100%" border="0" cellpadding="2" cellspacing="1" bgcolor="#F6F6F6">
        <tr>
            <td>
        <asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" BackColor="White"
            BorderColor="#DEDFDE" BorderStyle="None" BorderWidth="1px" CellPadding="4" 
                style="vertical-align: middle ; text-align: center; font-size:12px; " 
                Width="100%" onitemdatabound="dg1_ItemDataBound">
            <Columns>
                <asp:BoundColumn DataField="YX_ID" HeaderText="ID"></asp:BoundColumn>
                <asp:BoundColumn DataField="YX_CMS_Name" HeaderText="模板标识名称"></asp:BoundColumn>
                <asp:BoundColumn DataField="YX_CMS_Type" HeaderText="模板类型"></asp:BoundColumn>
                <asp:TemplateColumn HeaderText="操作">
                    <ItemTemplate>
                        <a href="YX_Admin_CMS.aspx?YX_EF=Modify&amp;YX_MoldID=<%# DataBinder.Eval(Container,"DataItem.YX_ID")%>">
                            修改</a>
                        <a href="YX_AdminCMS.aspx?YX_EF=Preview&amp;YX_MoldID=<%# DataBinder.Eval(Container,"DataItem.YX_ID")%>">
                            预览</a>
                        <a href="YX_Admin_CMS.aspx?YX_EF=Del&amp;YX_MoldID=<%# DataBinder.Eval(Container,"DataItem.YX_ID")%>">
                            删除</a>
                        <a href="../../YX_CMS/YX_CMS_JavaScript.aspx?YX_EF=YS&amp;YX_MoldID=<%# DataBinder.Eval(Container,"DataItem.YX_ID")%>">
                            JavaScript代码</a>
                        <a href="../../YX_CMS/YX_CMSLable.aspx?YX_EF=YS&amp;YX_MoldID=<%# DataBinder.Eval(Container,"DataItem.YX_ID")%>">
                            替换标签</a>
                    </ItemTemplate>
                </asp:TemplateColumn>
            </Columns>
            <FooterStyle BackColor="#CCCC99" ForeColor="Black" />
            <SelectedItemStyle BackColor="#CE5D5A" Font-Bold="True" ForeColor="White" />
            <PagerStyle BackColor="#F7F7DE" ForeColor="Black" HorizontalAlign="Right" />
            <AlternatingItemStyle BackColor="#EFF3FB" />
                <HeaderStyle BackColor="#42A44C" Font-Bold="True" ForeColor="White" Height="30px"   />
            <ItemStyle Height="25px" />
        </asp:DataGrid>
        <uc2:Admin_Btm ID="chp1" runat="server" />
            </td>
        </tr>
        <tr>
            <td class="tdbg">
        <asp:Panel ID="Panel1" runat="server">
            <table width="100%" border="0" cellpadding="3" cellspacing="1" bgcolor="#42A44C" style="font-size:12px; line-height:25px;">
                <tr  bgcolor="#ECFDDE">
                    <td style="font-weight:700;">
                    </td>
                    <td style="font-weight:700;">
                        模板标识信息</td>
                    <td>
                    </td>
                </tr>
                <tr bgcolor="#ECFDDE">
                    <td colspan="3">
                        <table width="100%" border="0" align="center" cellpadding="5" cellspacing="1" 
                            bgcolor="#CCFFCC">
                            <tr bgcolor="#F6F6F6">
                                <td height="30" align="right" style="font-weight:700;">
                                    <span >标识名称:</span>
                                </td>
                                <td>
                                    <asp:TextBox ID="YX_fcname" runat="server" Width="336px"></asp:TextBox>
                                    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" 
                                        ControlToValidate="YX_fcname" ErrorMessage="不能为空"></asp:RequiredFieldValidator>
                                </td>
                            </tr>
                            <tr bgcolor="#F6F6F6">
                                <td width="24%" height="30" align="right" style="font-weight:700;">
                                    <span  lang="zh-cn">标识类型:</span>
                                </td>
                                <td width="76%">
                                    <asp:TextBox ID="TextBox2" runat="server" Width="156px" Enabled="False"></asp:TextBox>
                                    频道:<asp:DropDownList 
                                        ID="DropDownList1" runat="server">
                                        <asp:ListItem Value="1">通用模型</asp:ListItem>
                                        <asp:ListItem Value="2">优选模型</asp:ListItem>
                                        <asp:ListItem Value="3">旅游信息模型</asp:ListItem>
                                    </asp:DropDownList>
                                </td>
                            </tr>
                            <tr bgcolor="#F6F6F6">
                                <td height="30" align="right" style="font-weight:700;">
                                    <span >标识代码:</span>
                                </td>
                                <td height="30">
                                    <textarea ID="content1" runat="server" name="content" 
                                        rows="20" style="width: 752px"></textarea>
                                </td>
                            </tr>
                            <tr bgcolor="#F6F6F6">
                                <td height="30" colspan="2" align="center">
                                    <asp:Button ID="Button1" runat="server" CssClass="buttonface" 
                                        onclick="Button1_Click" Text="修  改" />
                                </td>
                            </tr>
                        </table>
                    </td>
                </tr>
            </table>
            <asp:Panel ID="Panel2" runat="server">
                <table width="100%" border="0" cellpadding="2" cellspacing="1" bgcolor="#F6F6F6" 
                    class="border">
                    <tr>
                        <td class="title">
                            配置标识信息 </td>
                    </tr>
                    <tr>
                        <td class="tdbg">
                
                            <table width="200%" border="0" align="center" cellpadding="5" cellspacing="1" 
                                bgcolor="#fff9e6" class="border">
                                <tr valign="top" class="tdbg">
                                    <td align="center">
                                        <span class="style9">标识名称:</span>
                            <asp:TextBox ID="TextBox1" runat="server" Width="336px"></asp:TextBox>
                            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" 
                                            ControlToValidate="TextBox1" ErrorMessage="不能为空"></asp:RequiredFieldValidator>
                                    </td>
                                    <td align="center">
                                        <span class="style9"><span lang="zh-cn">标识类型:</span></span>
                                        <asp:TextBox ID="TextBox5" runat="server" Width="156px" Enabled="False"></asp:TextBox>
                                        频道:<asp:DropDownList ID="DropDownList2" runat="server"></asp:DropDownList>
                                    </td>
                                </tr>
                                <tr valign="top" class="tdbg">
                                    <td colspan="2">
                                        <span class="style9">标识代码:</span>
                                        <p align="center">
                                            <asp:TextBox ID="TextBox4" runat="server" Height="150px" Width="800px" 
                                                TextMode="MultiLine"></asp:TextBox>
                                                     <td class="td">
                                        </p>
                                    </td>
                                </tr>
                                <tr valign="top" class="tdbg">
                                    <td colspan="2" align="center">
                                        <asp:Button ID="Button3" runat="server" 
                                            CssClass="tabs" onclick="Button3_Click" Text="新 增" />
                                    </td>
                                </tr>
                            </table>
                            
                        </td>

                    </tr>
                </table>
            </asp:Panel>
        </asp:Panel>
            </td>
        </tr>
<tr>
            <td class="tdbg">
        <asp:Panel ID="Panel3" runat="server">
            <table width="100%" border="0" align="center" cellpadding="2" cellspacing="1" 
                bgcolor="#42A44C" style="font-size:12px; line-height:25px;">
                <tr bgcolor="#ECFDDE">
                    <td align="center">新增</td>
                </tr>
            </table>
        </asp:Panel>
            </td>
        </tr>
    </table>
        <uc2:Admin_Btm ID="SolsaLio_btm1" runat="server" />
    </form>
</body>
</html>
