using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using DrabeTra;

public partial class Admin_YX_SitModel_YX_Admin_SitModel : System.Web.UI.Page
{
    /// <summary>
    /// Each page instance opens and closes this one connection wrapper per step, so every handler
    /// must close it before returning.
    /// </summary>
    YX_sql Exc_sql = new YX_sql();

    DrabeTra_CMS Cms = new DrabeTra_CMS();
    /// <summary>
    /// The YX_FS query value picks the mode: Add shows Panel2, Edit loads one row into Panel3, Del
    /// deletes and reloads, anything else lists rows in Panel1.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        String id;
        id = Request["YX_ID"];
        if (!IsPostBack)
        {
            //获取频道参数
            HiddenField1.Value = Request["ChannelID"];
            if ((Request.QueryString["YX_FS"]) == "Add")
            {
                Panel1.Visible = false;
                Panel2.Visible = true;
                Panel3.Visible = false;
            }
            else if ((Request.QueryString["YX_FS"]) == "Edit")
            {
                DrabeTra_fc.Check_num(id);
                Panel1.Visible = false;
                Panel2.Visible = false;
                Panel3.Visible = true;
                Exc_sql.Open();
                // Convert.ToInt16 throws on text or values outside -32768..32767, so only a short
                // integer ever reaches this SQL string.
                string sql = "select * from YX_CMSModel where YX_ID=" + Convert.ToInt16(id) + "";
                SqlDataReader dr = Exc_sql.Re_dr(sql);
                try
                {
                    // Fields are read partly by position (2, 3, 5), so this depends on the column
                    // order of YX_CMSModel.
                    if (dr.Read())
                    {
                        TextBox1.Text = dr[2].ToString();
                        // A stored type that is not in the list leaves the list as it is.
                        if (DropDownList3.Items.FindByValue(dr[3].ToString()) != null)
                        {
                            DropDownList3.SelectedValue = dr[3].ToString();
                        }
                        TextBox5.Text = dr["YX_CMSSM"].ToString();
                        TextBox4.Text = dr[5].ToString();
                    }
                }
                catch
                {
                }
                finally
                {
                    dr.Close();
                    Exc_sql.Close();
                }
            }
            else if (Request.QueryString["YX_FS"] == "Del")
            {
                //调用删除方法
                string sql;
                Exc_sql.Open();
                string YX_CH = Request["YX_CH"];
                // IdList yields only parsed integers, so the posted YX_CH value can shape only the
                // number list.
                sql = "delete from YX_CMSModel where YX_ID in (" + IdList(YX_CH) + ")";

                Exc_sql.YX_ExecSql(sql);
                // The script alert redirects back to the plain list, dropping the YX_FS=Del query
                // so a refresh does not delete again.
                Response.Write("<script>alert('操作成功！');location.href='YX_Admin_SitModel.aspx'</script>");

                Exc_sql.Close();
            }
            else
            {

                Panel1.Visible = true;
                Panel2.Visible = false;
                Panel3.Visible = false;
                bind();
            }
        }

    }
    /// <summary>
    /// Turns a comma list into digits only, e.g. " 3, x,12 ," gives "3,12"; if nothing parses it
    /// returns "0", so "in (0)" stays valid SQL and matches no positive id.
    /// </summary>
    private static string IdList(string ids)
    {
        string list = "";
        if (ids != null)
        {
            foreach (string s in ids.Split(','))
            {
                int n;
                if (int.TryParse(s.Trim(), out n))
                {
                    list += (list == "" ? "" : ",") + n;
                }
            }
        }
        return list == "" ? "0" : list;
    }
    private void bind()
    {
        try
        {
            Exc_sql.Open();
            String sql;
            // Only rows of the current template with ChannelID 0 are listed, newest id first;
            // inserts and updates always write ChannelID 0 so they stay in this list.
            sql = "select * from YX_CMSModel where YX_TemplateType=" + Cms.TemplateID() + " and ChannelID=0 order by yx_id desc";

            SqlDataAdapter Ad = new SqlDataAdapter(sql, Exc_sql.con);
            DataSet ds = new DataSet();
            Ad.Fill(ds, "CMS_1");

            dg1.DataSource = ds.Tables["CMS_1"].DefaultView;
            dg1.DataBind();
        }
        catch (Exception err)
        {
            Response.Write(err.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
    }
    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {

        // Header and footer rows have ItemIndex -1 and keep their own styling.
        if (e.Item.ItemIndex == -1)
        {
            return;
        }
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("style", "cursor:hand");

        // The attribute name carries the script itself, so it renders as
        // onMouseOver=this.style.backgroundColor="#EDEBEF".
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");


    }


    protected void Button2_Click(object sender, EventArgs e)
    {
        //调用删除方法
        string sql;
        Exc_sql.Open();
        try
        {
            string YX_CH = Request.Form["YX_CH"];
            sql = "delete from YX_CMSModel where YX_ID in (" + IdList(YX_CH) + ")";

            Exc_sql.YX_ExecSql(sql);
            // Response.Redirect ends the request by default; the finally still closes the connection.
            Response.Redirect("YX_Admin_SitModel.aspx");
        }
        finally
        {
            Exc_sql.Close();
        }

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        string sql;
        string YX_CMSModelName = YX_fcname.Text;
        string YX_CMSType = DropDownList2.SelectedValue;
        string YX_CMSSM = TextBox2.Text;
        string YX_CMSContent = content1.Value;
        try
        {
            sql = "insert into YX_CMSModel (YX_CMSModelName,YX_CMSType,YX_CMSSM,YX_CMSContent,YX_TemplateType,ChannelID) values (@YX_CMSModelName,@YX_CMSType,@YX_CMSSM,@YX_CMSContent,@YX_TemplateType,@ChannelID)";

            Exc_sql.Open();
            SqlCommand cmds = new SqlCommand(sql, Exc_sql.con);
            cmds.Parameters.Add(new SqlParameter("@YX_CMSModelName", System.Data.SqlDbType.VarChar, 50));
            cmds.Parameters["@YX_CMSModelName"].Value = YX_CMSModelName;
            cmds.Parameters.Add(new SqlParameter("@YX_CMSType", System.Data.SqlDbType.VarChar, 50));
            cmds.Parameters["@YX_CMSType"].Value = YX_CMSType;
            cmds.Parameters.Add(new SqlParameter("@YX_CMSSM", System.Data.SqlDbType.VarChar, 50));
            cmds.Parameters["@YX_CMSSM"].Value = YX_CMSSM;
            // Text parameter sized 50000; longer content is cut to that length when sent.
            cmds.Parameters.Add(new SqlParameter("@YX_CMSContent", System.Data.SqlDbType.Text, 50000));
            cmds.Parameters["@YX_CMSContent"].Value = YX_CMSContent;
            cmds.Parameters.Add(new SqlParameter("@YX_TemplateType", System.Data.SqlDbType.SmallInt));
            cmds.Parameters["@YX_TemplateType"].Value = Cms.TemplateID();
            cmds.Parameters.Add(new SqlParameter("@ChannelID", System.Data.SqlDbType.SmallInt));
            // ChannelID is fixed at 0 so the new row appears in bind's list.
            cmds.Parameters["@ChannelID"].Value = 0;
            cmds.ExecuteNonQuery();
            Response.Write("<script>alert('操作成功！');location.href='YX_Admin_SitModel.aspx'</script>");
        }
        catch
        {
            DrabeTra_fc.Show_Msg("系统发生错误！");
        }
        finally
        {
            Exc_sql.Close();
        }
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        string sql;

        try
        {
            Exc_sql.Open();

            // Only the record id is concatenated, after Convert.ToInt16; all edited fields go in
            // as parameters.
            sql = "Update YX_CMSModel set YX_CMSModelName=@YX_CMSModelName,YX_CMSType=@YX_CMSType,YX_CMSSM=@YX_CMSSM,YX_CMSContent=@YX_CMSContent,ChannelID=@ChannelID where YX_Id=" + Convert.ToInt16(Request["YX_ID"]) + "";
            SqlCommand cmds1 = new SqlCommand(sql, Exc_sql.con);
            cmds1.Parameters.Add(new SqlParameter("@YX_CMSModelName", System.Data.SqlDbType.VarChar, 50));
            cmds1.Parameters["@YX_CMSModelName"].Value = TextBox1.Text;
            cmds1.Parameters.Add(new SqlParameter("@YX_CMSType", System.Data.SqlDbType.VarChar, 50));
            cmds1.Parameters["@YX_CMSType"].Value = DropDownList3.SelectedValue;
            cmds1.Parameters.Add(new SqlParameter("@YX_CMSSM", System.Data.SqlDbType.VarChar, 50));
            cmds1.Parameters["@YX_CMSSM"].Value = TextBox5.Text;
            cmds1.Parameters.Add(new SqlParameter("@YX_CMSContent", System.Data.SqlDbType.Text, 50000));
            cmds1.Parameters["@YX_CMSContent"].Value = TextBox4.Text;
            cmds1.Parameters.Add(new SqlParameter("@ChannelID", System.Data.SqlDbType.SmallInt));
            cmds1.Parameters["@ChannelID"].Value = 0;
            cmds1.ExecuteNonQuery();
            Exc_sql.Close();
            Response.Write("<script>alert('操作成功！');location.href='YX_Admin_SitModel.aspx'</script>");


        }
        catch
        {
            DrabeTra_fc.Show_Msg("系统发生错误！回滚操作");
        }
        finally
        {
            Exc_sql.Close();
        }



    }
    protected void Button4_Click(object sender, EventArgs e)
    {

        string scx = "";
        if (sj.Text != "")
        {
            // sclass selects the search field: 1 matches id exactly, 2 the name, 3 the
            // description; any other value adds no filter.
            switch (sclass.Value)
            {
                case "1":
                    scx = " and yx_id=@sj";
                    break;
                case "2":
                    // The LIKE pattern is built in SQL around the @sj parameter, so the search
                    // text is never pasted into the query.
                    scx = " and yx_cmsmodelname like '%'+@sj+'%'";
                    break;
                case "3":
                    scx = " and yx_cmssm like '%'+@sj+'%'";
                    break;
            }
        }


        try
        {
            Exc_sql.Open();
            String sql;

            sql = "select * from YX_CMSModel where YX_TemplateType=" + Cms.TemplateID() + scx + " and ChannelID=0 order by yx_id desc";

            SqlDataAdapter Ad = new SqlDataAdapter(sql, Exc_sql.con);
            // @sj is added even when scx omits it; an unused parameter is ignored by SQL Server.
            Ad.SelectCommand.Parameters.AddWithValue("@sj", sj.Text);
            DataSet ds = new DataSet();
            Ad.Fill(ds, "CMS_1");

            dg1.DataSource = ds.Tables["CMS_1"].DefaultView;
            dg1.DataBind();
        }
        catch (Exception err)
        {
            Response.Write(err.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
    }
}
