/*
 * Administers the template sets stored in YX_Template. On first load the Flag query value picks
 * the panel: Admin lists every set in dg1, Add shows the empty form, and Edit fills the edit form
 * from the row named by YX_FX. Button3 inserts a set and Button1 updates the YX_FX row. Button2
 * applies the drop-down action to the checked IDs, either making them the selected set or deleting
 * them with their dependent rows. Each successful change reloads the left frame of the top window
 * and returns to the Admin list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;
using DrabeTra;

public partial class Admin_YX_SitModel_YX_Tempalte : System.Web.UI.Page
{
    DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Any other or missing Flag matches no branch, so the panels are left as declared.
            if (Request["Flag"] == "Admin")
            {
                BindTemplate();
                Panel1.Visible = true;
                Panel2.Visible = false;
                panel4.Visible = false;
            }
            else if (Request["Flag"] == "Add")
            {
                Panel2.Visible = true;
                Panel1.Visible = false;
                panel4.Visible = false;
            }
            else if (Request["Flag"] == "Edit")
            {
                Exsql.Open();
                // Convert.ToInt16 lets only a number into the SQL. Non-numeric text or a value
                // over 32767 throws before the query.
                string c1 = "select * from YX_Template where YX_ID=" + Convert.ToInt16(Request["YX_FX"]) + "";
                SqlDataReader dr;
                dr = Exsql.Re_dr(c1);
                // With no matching row, the edit fields stay empty.
                if (dr.Read())
                {
                    et1.Text = dr["YX_Template_Name"].ToString();
                    et2.Text = dr["YX_Template_Dir"].ToString();
                    et3.Text = dr["YX_Template_Desc"].ToString();
                }
                dr.Close();
                Exsql.Close();

                panel4.Visible = true;
                Panel2.Visible = false;
                Panel1.Visible = false;
            }
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        Exsql.Open();

        try
        {
            // The list is reduced to integer IDs, and it is null when no checkbox was posted.
            string Iid = SafeIdList(Request.Form["YX_CH"]);
            string c1 = "";
            // Response.End stops the page after the message. The abort passes through the catches,
            // and the finally block still closes the connection.
            if (Iid == null || Iid == "")
            {
                DrabeTra.DrabeTra_fc.Show_Msg("请至少选择一种模板方案！");
                Response.End();
            }
            // Value 1 clears the flag on every row and then sets it on the checked ones. For
            // example, checking 2 and 5 leaves exactly those two rows flagged.
            if (DropDownList1.SelectedValue == "1")
            {
                string Mstr = "Update YX_Template set YX_Template_SelectedFlag=0";
                Exsql.YX_ExecSql(Mstr);
                c1 = "Update YX_Template set YX_Template_SelectedFlag=1 where YX_ID in (" + Iid + ")";
                Exsql.YX_ExecSql(c1);
            }
            else if (DropDownList1.SelectedValue == "2")
            {
                // The max over the checked rows is 1 when any of them carries the selected flag.
                string A1 = "select max(YX_Template_SelectedFlag) from YX_Template where YX_ID in (" + Iid + ")";
                int selectFlag = Exsql.YX_Execint(A1);
                // If any checked set is the current one, the request ends and nothing is deleted.
                if (selectFlag == 1)
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("选中状态的模板不能删除！");
                    Response.End();
                }
                Exsql.Open();
                // Rows keyed by YX_TemplateType go before the template row itself. The deletes run
                // separately with no transaction, so a failure partway leaves the earlier ones
                // applied; the catch shows the error.
                c1 = "delete from YX_CMSModel where YX_TemplateType in (" + Iid + ")";//先删除给模板定义的CMS模板方案
                Exsql.YX_ExecSql(c1);
                c1 = "delete from YX_CMSCSS where YX_TemplateType in (" + Iid + ")";//先删除给模板定义的CSS模板方案
                Exsql.YX_ExecSql(c1);
                c1 = "delete from YX_ModCms where YX_TemplateType in (" + Iid + ")";
                Exsql.YX_ExecSql(c1);
                c1 = "delete from YX_Template where YX_ID in (" + Iid + ")";
                Exsql.YX_ExecSql(c1);
                c1 = "delete from YX_CMS where YX_TemplateType in (" + Iid + ")";
                Exsql.YX_ExecSql(c1);
            }
            else
            {
                // Any other drop-down value shows a message and returns before the success script,
                // and the finally block still closes the connection.
                DrabeTra.DrabeTra_fc.Show_Msg("请选择模版！");
                return;
            }
            // Reloads the frame named left in the top window so the side menu reflects the change.
            Response.Write("<script language=javascript>window.top.left.location.reload();</script>");
            DrabeTra.DrabeTra_fc.Show_Msg("操作成功！", "YX_Tempalte.aspx?Flag=Admin");
        }
        catch (System.Threading.ThreadAbortException)
        {
            // The abort raised by Response.End is rethrown, so it is not reported as a failure.
            throw;
        }
        catch (Exception ex)
        {
            DrabeTra.DrabeTra_fc.Show_Msg("操作失败：" + ex.Message);
        }
        finally
        {
            Exsql.Close();
        }
    }
    /// <summary>
    /// 只保留编号列表中的整数编号
    /// </summary>
    private static string SafeIdList(string ids)
    {
        if (ids == null) return null;
        System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
        // For example, " 05,x,-2" yields "5,-2". Input with no integers yields an empty string,
        // which the empty check in Button2_Click catches.
        foreach (string part in ids.Split(','))
        {
            int id;
            if (int.TryParse(part.Trim(), out id))
            {
                list.Add(id.ToString());
            }
        }
        return string.Join(",", list.ToArray());
    }
    /// <summary>
    /// 绑定模板方案
    /// </summary>
    private void BindTemplate()
    {
        // This binds every row of YX_Template with no filter.
        Exsql.Open();
        string str1 = "Select * from YX_Template";
        DataSet temptab = new DataSet();
        SqlDataAdapter adapter = new SqlDataAdapter(str1, Exsql.con);
        adapter.Fill(temptab, "Temptab");
        dg1.DataSource = temptab.Tables[0].DefaultView;
        dg1.DataBind();
        Exsql.Close();
    }
    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // Header, footer and pager items (ItemIndex -1) are skipped. The attribute names carry the
        // mouse handlers, rendering for example onMouseOut=this.style.backgroundColor="#F6F6F6".
        if (e.Item.ItemIndex == -1) return;
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }
    public string Stat(int Code)
    {
        string c1 = "";
        // Only a Code of 1 colours the first label red, and the second label is grey in both
        // cases.
        if (Code == 1)
        {
            c1 = "<font color=red>选中状态</font>&nbsp<font color=#cccccc>未选种</font>";
        }
        else
        {
            c1 = "<font color=#cccccc>选中状态</font>&nbsp<font color=#cccccc>未选种</font>";
        }
        return c1;
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        // There is no catch here. An insert error propagates once finally closes the connection,
        // so the script and success message below run only when the insert succeeded.
        Exsql.Open();
        try
        {
            string c1 = "insert into YX_Template (YX_Template_Name,YX_Template_Dir,YX_Template_Desc) values (@YX_Template_Name,@YX_Template_Dir,@YX_Template_Desc)";
            SqlCommand cmd = new SqlCommand(c1, Exsql.con);
            // The name, folder and description all go in as VarChar(50) parameters, so the form
            // text never becomes SQL.
            cmd.Parameters.Add(new SqlParameter("@YX_Template_Name", System.Data.SqlDbType.VarChar, 50));
            cmd.Parameters.Add(new SqlParameter("@YX_Template_Dir", System.Data.SqlDbType.VarChar, 50));
            cmd.Parameters.Add(new SqlParameter("@YX_Template_Desc", System.Data.SqlDbType.VarChar, 50));
            cmd.Parameters[0].Value = t1.Text;
            cmd.Parameters[1].Value = t2.Text;
            cmd.Parameters[2].Value = t3.Text;
            cmd.ExecuteNonQuery();
        }
        finally
        {
            Exsql.Close();
        }
        Response.Write("<script language=javascript>window.top.left.location.reload();</script>");
        DrabeTra.DrabeTra_fc.Show_Msg("操作成功！", "YX_Tempalte.aspx?Flag=Admin");

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        Exsql.Open();
        // Only the id from YX_FX is placed in the SQL text, after Convert.ToInt16, and the three
        // fields are parameters.
        string c1 = "update YX_Template set YX_Template_Name=@YX_Template_Name,YX_Template_Dir=@YX_Template_Dir,YX_Template_Desc=@YX_Template_Desc where YX_ID=" + Convert.ToInt16(Request["YX_FX"]) + "";
        SqlCommand cmd = new SqlCommand(c1, Exsql.con);
        cmd.Parameters.Add(new SqlParameter("@YX_Template_Name", System.Data.SqlDbType.VarChar, 50));
        cmd.Parameters.Add(new SqlParameter("@YX_Template_Dir", System.Data.SqlDbType.VarChar, 50));
        cmd.Parameters.Add(new SqlParameter("@YX_Template_Desc", System.Data.SqlDbType.VarChar, 50));
        cmd.Parameters[0].Value = et1.Text;
        cmd.Parameters[1].Value = et2.Text;
        cmd.Parameters[2].Value = et3.Text;
        cmd.ExecuteNonQuery();
        Exsql.Close();
        // This refreshes the left frame, as the other change handlers do, before the message sends
        // the browser back to the list.
        Response.Write("<script language=javascript>window.top.left.location.reload();</script>");
        DrabeTra.DrabeTra_fc.Show_Msg("操作成功！", "YX_Tempalte.aspx?Flag=Admin");
    }
}
