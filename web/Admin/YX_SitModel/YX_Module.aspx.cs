/*
 * Manages YX_ModCms rows, each a name, a description and a code block tied to the current template
 * from Cms.TemplateID() and to a channel. On first load the YX_FS query value picks the mode:
 * AddCMS or EditCMS shows the entry form in Panel2 with the channel list, and any other value
 * shows Panel1 with the grid filled by bind(). Button3 inserts a row from the form, Button2
 * deletes the rows checked in the grid, and Button4 refills the grid through a search filter. Each
 * database step opens the shared Exsql connection and closes it when done.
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

public partial class Admin_YX_SitModel_YX_Module : System.Web.UI.Page
{
    /// <summary>
    /// This helper is shared by every handler, and each step calls Open before using con and Close
    /// afterwards.
    /// </summary>
    DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    DrabeTra.DrabeTra_CMS Cms = new DrabeTra_CMS();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Convert.ToInt32 turns a missing ChannelID into 0. An empty or non-numeric ChannelID
        // throws here uncaught, so the page fails to load.
        HyperLink1.NavigateUrl = "YX_Module.aspx?ChannelID=" + Convert.ToInt32(Request["ChannelID"]) + "";
        HyperLink2.NavigateUrl = "YX_Module.aspx?YX_FS=AddCMS&ChannelID=" + Convert.ToInt32(Request["ChannelID"]) + "";
        string GetID = Request["YX_FS"];
        if (!IsPostBack)
        {
            if (GetID == "EditCMS")
            {
                bindDropdownlist(DropDownList2);
                Panel1.Visible = false;
                Panel2.Visible = true;
                // The record is named by YX_FX, as on the other edit pages; the reader opens and
                // closes its own connection.
                string GetSql = "Select* from YX_CMS where YX_ID=" + Convert.ToInt16(Request["YX_FX"]) + "";
                // The Convert.ToInt16 above keeps the id numeric. Non-numeric text or a value over
                // 32767 throws before the query runs.
                SqlDataReader Tydr;
                Tydr = Exsql.Re_dr(GetSql);
                // With no matching row, the form fields stay empty.
                if (Tydr.Read())
                {
                    t1.Text = Tydr["YX_CMS_Name"].ToString();
                    t3.Text = Tydr["YX_CMS_SM"].ToString();
                    t4.Text = Tydr["YX_CMS_Code"].ToString();
                }
                Tydr.Close();
                // Any error from this lookup is swallowed, and the finally block still closes the
                // connection.
                try
                {
                    Exsql.Open();
                    //初始化链接类型
                    string c1;
                    c1 = "select * from YX_PageType";
                    SqlDataAdapter adapter1 = new SqlDataAdapter(c1, Exsql.con);
                    DataSet temptab1 = new DataSet();
                    adapter1.Fill(temptab1, "tab1");
                }
                catch
                {
                }
                finally
                {
                    Exsql.Close();
                }
            }
            else if (GetID == "AddCMS")
            {
                bindDropdownlist(DropDownList2);
                Panel1.Visible = false;
                Panel2.Visible = true;
            }
            else
            {
                Panel1.Visible = true;
                Panel2.Visible = false;
                bind();
            }
        }
    }
    private void bind()
    {
        try
        {
            Exsql.Open();
            string c1 = "";
            // Without ChannelID the grid shows channel 0. Otherwise the value goes through
            // Convert.ToInt16, so only a number reaches the SQL, and a bad value lands in the
            // catch below.
            if (Request["ChannelID"] == null)
            {
                c1 = "select * from YX_ModCms where YX_TemplateType=" + Cms.TemplateID() + " and ChannelType=0";
            }
            else
            {
                c1 = "select * from YX_ModCms where YX_TemplateType=" + Cms.TemplateID() + " and ChannelType=" + Convert.ToInt16(Request["ChannelID"]) + "";
            }
            SqlDataAdapter adapter1 = new SqlDataAdapter(c1, Exsql.con);
            DataSet temptab1 = new DataSet();
            adapter1.Fill(temptab1, "Cms");
            dg1.DataSource = temptab1.Tables["Cms"].DefaultView;
            dg1.DataBind();
        }
        catch (Exception exp)
        {
            // The raw exception message is written into the response, and the grid stays unbound.
            Response.Write(exp.Message);
        }
        finally
        {
            Exsql.Close();
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
    }
    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // Header, footer and pager items have ItemIndex -1 and keep their own styling.
        if (e.Item.ItemIndex == -1) return;
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        // The handler is packed into the attribute name, so together with the value this renders
        // onMouseOver=this.style.backgroundColor="#EDEBEF" on the row.
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }
    public string Cmstypename(int inc)
    {
        string c1 = "";
        // Only 1 has a label, and every other value gives an empty string.
        if (inc == 1)
        {
            c1 = "全局标签";
        }
        return (c1);
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        // Open sits before the try, so a failed open skips the finally. Errors inside the try are
        // not caught here; they propagate once the connection is closed.
        Exsql.Open();
        try
        {
            string str1 = "Insert into YX_ModCms (YX_ModCMSName,YX_ModCMSSM,YX_ModCMSCode,YX_TemplateType,ChannelType) values(@YX_ModCMSName,@YX_ModCMSSM,@YX_ModCMSCode,@YX_TemplateType,@ChannelType)";
            SqlCommand cmd1 = new SqlCommand(str1, Exsql.con);
            cmd1.Parameters.Add(new SqlParameter("@YX_ModCMSName", System.Data.SqlDbType.VarChar, 100));
            cmd1.Parameters.Add(new SqlParameter("@YX_ModCMSSM", System.Data.SqlDbType.VarChar, 50));
            cmd1.Parameters.Add(new SqlParameter("@YX_ModCMSCode", System.Data.SqlDbType.Text, 30000));
            cmd1.Parameters.Add(new SqlParameter("@YX_TemplateType", System.Data.SqlDbType.SmallInt));
            cmd1.Parameters.Add(new SqlParameter("@ChannelType", System.Data.SqlDbType.SmallInt));
            cmd1.Parameters[0].Value = t1.Text;
            cmd1.Parameters[1].Value = t3.Text;
            cmd1.Parameters[2].Value = t4.Text;
            // The row is stored under the current template. ChannelType takes the drop-down's
            // string value, which is converted to smallint when the command runs.
            cmd1.Parameters[3].Value = Cms.TemplateID();
            cmd1.Parameters[4].Value = DropDownList2.SelectedValue;
            cmd1.ExecuteNonQuery();
            DrabeTra_fc.Show_Msg("操作成功！", "YX_Module.aspx");
        }
        finally
        {
            Exsql.Close();
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        Exsql.Open();
        try
        {
            // YX_CH arrives as a comma-separated list of checked IDs, and only integers reach the
            // IN list. With nothing checked the statement fails, and the catch shows the error.
            string Iid = SafeIdList(Request.Form["YX_CH"]);
            string c1 = "";
            c1 = "delete from YX_ModCms where YX_ID in (" + Iid + ")";
            Exsql.YX_ExecSql(c1);
            // Redirect ends the request by throwing ThreadAbortException. The first catch rethrows
            // it, so a successful delete is not reported as a failure.
            Response.Redirect("YX_Module.aspx");
        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception exp)
        {
            DrabeTra_fc.Show_Msg("操作失败：" + exp.Message);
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
        // Null input, which means no checkbox was posted, passes through as null.
        if (ids == null) return null;
        System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
        // Each piece is trimmed and kept only if it parses as an int, then written back from the
        // number. For example, " 05,x,-2" becomes "5,-2". If nothing parses, the result is an
        // empty string.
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
    /// 绑定频道
    /// </summary>
    private void bindDropdownlist(DropDownList DropDownList)
    {
        // The argument is not used, and DropDownList2 is always the control that gets filled.
        Exsql.Open();
        string c1 = "select YX_ID,YX_ChannelName from YX_Channel";
        SqlDataAdapter adapter1 = new SqlDataAdapter();
        adapter1.SelectCommand = new SqlCommand(c1, Exsql.con);
        DataSet tempdrop = new DataSet();
        adapter1.Fill(tempdrop, "drop");
        DropDownList2.DataSource = tempdrop;
        DropDownList2.DataTextField = "YX_ChannelName";
        DropDownList2.DataValueField = "YX_ID";
        DropDownList2.DataBind();
        Exsql.Close();
        // The no-channel item, value 0, is added after DataBind, which would otherwise clear it,
        // and it becomes the default selection.
        DropDownList2.Items.Add(new ListItem("无频道", "0"));
        DropDownList2.SelectedValue = "0";
    }
    protected void Button4_Click(object sender, EventArgs e)
    {
        string Wsql = "";
        object sjValue = null;
        // An empty search box, or an sclass value other than 1 to 3, adds no filter, so the grid
        // shows the same rows as bind().
        if (sj.Text != "")
        {
            switch (sclass.Value)
            {
                case "1":
                    // For an id search the text is passed as a string, and SQL Server converts it
                    // for the comparison. Text that is not a number fails and lands in the catch.
                    Wsql = Wsql + " and yx_id=@sj";
                    sjValue = sj.Text;
                    break;
                case "2":
                    // For example, sj "ab" with sclass 2 appends " and yx_modcmsname like @sj" and
                    // binds "%ab%", which matches names containing ab.
                    Wsql = Wsql + " and yx_modcmsname like @sj";
                    sjValue = "%" + sj.Text + "%";
                    break;
                case "3":
                    Wsql = Wsql + " and yx_modcmssm like @sj";
                    sjValue = "%" + sj.Text + "%";
                    break;
            }
        }
        try
        {
            Exsql.Open();
            String SqlStr = "";
            if (Request["ChannelID"] == null)
            {
                SqlStr = "select * from YX_ModCms where YX_TemplateType=" + Cms.TemplateID() + " and ChannelType=0" + Wsql;
            }
            else
            {
                SqlStr = "select * from YX_ModCms where YX_TemplateType=" + Cms.TemplateID() + " and ChannelType=" + Convert.ToInt16(Request["ChannelID"]) + "" + Wsql;
            }
            SqlDataAdapter adapter1 = new SqlDataAdapter(SqlStr, Exsql.con);
            // sjValue is set exactly when Wsql names @sj, so the parameter is added only when the
            // query uses it.
            if (sjValue != null)
            {
                adapter1.SelectCommand.Parameters.AddWithValue("@sj", sjValue);
            }
            DataSet temptab1 = new DataSet();
            adapter1.Fill(temptab1, "Cms");
            dg1.DataSource = temptab1.Tables["Cms"].DefaultView;
            dg1.DataBind();
        }
        catch (Exception exp)
        {
            Response.Write(exp.Message);
        }
        finally
        {
            Exsql.Close();
        }
    }
}
