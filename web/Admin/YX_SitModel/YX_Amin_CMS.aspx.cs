using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using DrabeTra;

public partial class Admin_YX_SitModel_YX_Amin_CMS : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    DrabeTra_CMS Cms = new DrabeTra_CMS();
  
    /// <summary>
    /// YX_FS=Admin lists tags; any other value opens the edit panel for the record named by YX_FX.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        string sql;
        string YX_FS;
      

        YX_FS = Request["YX_FS"];
        int ChannelID = 0;
     

        if (!IsPostBack)
        {
            if (YX_FS == "Admin")
            {
                Panel1.Visible = true;
                Panel2.Visible = false;
                bind();
            }
            else
            {
                DrabeTra_fc.Check_num(Request["YX_FX"]);
                Panel1.Visible = false;
                Panel2.Visible = true;

                Exsql.Open();
                // Convert.ToInt16 limits YX_FX to a short integer before it joins the SQL string.
                sql = "Select* from YX_CMS where YX_ID=" + Convert.ToInt16(Request["YX_FX"]) + "";
                SqlDataReader dr = Exsql.Re_dr(sql);
                if (dr.Read())
                {
                    t1.Text = dr["YX_CMS_Name"].ToString();
                    t3.Text = dr["YX_CMS_SM"].ToString();
                    t4.Text = dr["YX_CMS_Code"].ToString();
                    // ChannelType picks the preselected channel; 0 means no channel.
                    ChannelID = Convert.ToInt16(dr["ChannelType"]);

                }
                dr.Close();
                
                try
                {
                    bindDropdownlist(DropDownList2, ChannelID);
                }
                catch
                {
                }
                finally
                {
                    Exsql.Close();
                }



            }
        }


    }
    /// <summary>
    /// 加载数据
    /// </summary>
    private void bind()
    {
        try
        {
            Exsql.Open();
            string sql;
            // Without ChannelID only channel 0 tags show; tags of type '1' are always left out.
            if (Request["ChannelID"] == null)
            {
                sql = "select * from YX_CMS where YX_CMS_Type<>'1' and YX_TemplateType=" + Cms.TemplateID() + " and ChannelType=0";
            }
            else
            {
                sql = "select * from YX_CMS where YX_CMS_Type<>'1' and YX_TemplateType=" + Cms.TemplateID() + " and ChannelType=" + Convert.ToInt16(Request["ChannelID"]) + "";
            }

            SqlDataAdapter Ac = new SqlDataAdapter(sql, Exsql.con);
            DataSet ds = new DataSet();
            Ac.Fill(ds, "Cms3");
            dg1.DataSource = ds.Tables["Cms3"].DefaultView;
            dg1.DataBind();
        }
        catch (Exception w)
        {
            Response.Write(w.Message);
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

        if (e.Item.ItemIndex == -1)
        {
            return;
        }
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }
    /// <summary>
    /// Only type 1 has a display name; every other value shows blank.
    /// </summary>
    public string Cmstypename(int inc)
    {
        string sname = "";
        if (inc == 1)
        {
            sname = "全局标签";
        }
        return sname;
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        Exsql.Open();
        try
        {
            string sql = "update YX_CMS set YX_CMS_Name=@YX_CMS_Name,YX_CMS_Code=@YX_CMS_Code,YX_CMS_SM=@YX_CMS_SM,ChannelType=@ChannelType where YX_ID=@YX_ID";
            SqlCommand cmd = new SqlCommand(sql, Exsql.con);
            cmd.Parameters.Add(new SqlParameter("@YX_CMS_Name", System.Data.SqlDbType.VarChar, 50));
            cmd.Parameters.Add(new SqlParameter("@YX_CMS_Code", System.Data.SqlDbType.Text, 50000));
            cmd.Parameters.Add(new SqlParameter("@YX_CMS_SM", System.Data.SqlDbType.VarChar, 50));
            cmd.Parameters.Add(new SqlParameter("@ChannelType", System.Data.SqlDbType.Int));
            // The id goes in as VarChar, so a non-numeric YX_FX is converted by SQL Server and the
            // update fails there.
            cmd.Parameters.Add(new SqlParameter("@YX_ID", System.Data.SqlDbType.VarChar, 50));

            cmd.Parameters[0].Value = t1.Text;
            cmd.Parameters[1].Value = t4.Text;
            cmd.Parameters[2].Value = t3.Text;
            cmd.Parameters[3].Value = DropDownList2.SelectedValue;
            cmd.Parameters[4].Value = Request["YX_FX"];
            cmd.ExecuteNonQuery();
            // Passing ChannelID back keeps the list on the channel being edited.
            DrabeTra_fc.Show_Msg("操作成功", "YX_Amin_CMS.aspx?YX_FS=Admin&ChannelID=" + Request["ChannelID"] + "");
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
            string YX_CH = Request.Form["YX_CH"];


            string sql;
            sql = "delete from YX_CMS where YX_ID in (" + IdList(YX_CH) + ")";
            Exsql.YX_ExecSql(sql);
            Response.Redirect("YX_Amin_CMS.aspx?YX_FS=Admin");
        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception ex)
        {
            DrabeTra_fc.Show_Msg("操作失败：" + ex.Message);
        }
        finally
        {
            Exsql.Close();
        }

    }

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

    public string RetStr(string typeclass)
    {
        string rev = "";
        Exsql.Open();
        string sql = "select * from YX_PageType where Page_TypeValue=@Page_TypeValue";
        SqlCommand cmd = new SqlCommand(sql, Exsql.con);
        // A null type is sent as an empty string, since a null parameter value would not be sent
        // at all.
        cmd.Parameters.AddWithValue("@Page_TypeValue", typeclass ?? "");
        SqlDataReader dr = cmd.ExecuteReader();
        try
        {
            if (dr.Read())
            {
                rev = dr["Page_Type"].ToString();
            }
        }
        catch
        {
        }
        finally
        {
            dr.Close();
            Exsql.Close();
        }
        return rev;

    }

    private void bindDropdownlist(DropDownList DdLIST,int id)
    {
        Exsql.Open();
        string sql = "select YX_ID,YX_ChannelName from YX_Channel";
        SqlDataAdapter Ad = new SqlDataAdapter();
        Ad.SelectCommand = new SqlCommand(sql, Exsql.con);
        DataSet ds = new DataSet();
        Ad.Fill(ds, "drop");
        DdLIST.DataSource = ds;
        DdLIST.DataTextField = "YX_ChannelName";
        DdLIST.DataValueField = "YX_ID";
        // The selection is set before DataBind and applied once the items exist; id 0 is left for
        // the "无频道" item below.
        if (id != 0)
        {
            DdLIST.SelectedValue = id.ToString();
        }
        DdLIST.DataBind();
        Exsql.Close();

        // The value-0 "无频道" item is added after binding, so DataBind does not wipe it and it sits
        // last in the list.
        ListItem ll = new ListItem();
        if (id == 0)
        {
            ll.Selected = true;
        }
        ll.Text = "无频道";
        ll.Value = "0";
        DropDownList2.Items.Add(ll);
    }
}
