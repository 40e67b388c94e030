/*
 * An admin page for YX_CMS entries that picks its view from the YX_FS request value when first
 * loaded, not on postbacks. With no YX_FS it shows Panel1 and a grid of type '1' rows. With any
 * YX_FS it fills the channel list, and for "CurCMS" it also shows only Panel3 and reads
 * YX_PageType. Button3 inserts a type "2" row built from the text boxes, the channel list and
 * Cms.TemplateID(). Each database step opens the shared Exsql connection and closes it in a
 * finally block.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
using System.Data.SqlClient;
public partial class Admin_YX_SitModel_YX_Admin_SitCMS : System.Web.UI.Page
{

    DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    DrabeTra.DrabeTra_CMS Cms = new DrabeTra.DrabeTra_CMS();
    protected void Page_Load(object sender, EventArgs e)
    {
       // Request[...] searches the query string, form, cookies and server variables, and gives
       // null when the key is missing.
       string F = Request["YX_FS"];
        if (!IsPostBack)
        {
            if (F != null)
            {
                bindDropdownlist(DropDownList2);
                if (F == "CurCMS")
                {
                    Panel1.Visible = false;
                    Panel2.Visible = false;
                    Panel3.Visible = true;
                    Exsql.Open();
                    try
                    {
                        string exstr = "select * from YX_PageType";
                        SqlDataAdapter exdata = new SqlDataAdapter(exstr, Exsql.con);
                        DataSet exds = new DataSet();
                        exdata.Fill(exds, "tab1");
                    }
                    catch
                    { }
                    finally
                    {
                        Exsql.Close();
                    }
                 
                }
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

    private void bind()
    {
        try 
        {
            Exsql.Open();
            // Only rows whose YX_CMS_Type is '1' reach the grid, so the type "2" rows inserted by
            // Button3_Click are not listed here.
            string exstr = "select * from YX_CMS where YX_CMS_Type='1'";
            SqlDataAdapter exdata = new SqlDataAdapter(exstr,Exsql.con);
            DataSet exds = new DataSet();
            exdata.Fill(exds,"Cms2");
            dg1.DataSource = exds.Tables["Cms2"].DefaultView;
            dg1.DataBind();
        }
        catch (Exception err)
        {
            // Errors are written into the page output instead of being rethrown, so the page still
            // renders without the grid.
            Response.Write(err.Message);
        }
        finally
        {
            Exsql.Close();
        }
    }
    protected void Button1_Click(object sender, System.EventArgs e)
    {
        
    }
    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // Header, footer and pager items have ItemIndex -1, so only data rows get the row color
        // and hover attributes.
        if (e.Item.ItemIndex== -1)
        {
            return;
        }
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("style", "cursor:hand");
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }

    protected void Button3_Click(object sender, System.EventArgs e)
    {
        try 
        {
            Exsql.Open();
            string exstr = "insert into YX_CMS (YX_CMS_Name,YX_CMS_Code,YX_CMS_SM,YX_CMS_Type,YX_TemplateType,ChannelType) values (@YX_CMS_Name,@YX_CMS_Code,@YX_CMS_SM,@YX_CMS_Type,@YX_TemplateType,@ChannelType)";

            SqlCommand sqlcom = new SqlCommand(exstr, Exsql.con);

            sqlcom.Parameters.Add(new SqlParameter("@YX_CMS_Name", SqlDbType.VarChar, 50));
            sqlcom.Parameters["@YX_CMS_Name"].Value = TextBox1.Text;

            sqlcom.Parameters.Add(new SqlParameter("@YX_CMS_Code", SqlDbType.Text));
            sqlcom.Parameters["@YX_CMS_Code"].Value = TextBox4.Text;

            sqlcom.Parameters.Add(new SqlParameter("@YX_CMS_SM", SqlDbType.VarChar, 5000));
            sqlcom.Parameters["@YX_CMS_SM"].Value = TextBox5.Text;

            sqlcom.Parameters.Add(new SqlParameter("@YX_CMS_Type", SqlDbType.VarChar, 50));
            sqlcom.Parameters["@YX_CMS_Type"].Value = "2";

            sqlcom.Parameters.Add(new SqlParameter("@YX_TemplateType", SqlDbType.SmallInt));
            // The template number comes from the shared Cms instance, not from any control on the
            // page.
            sqlcom.Parameters["@YX_TemplateType"].Value = Cms.TemplateID();

            sqlcom.Parameters.Add(new SqlParameter("@ChannelType", SqlDbType.SmallInt));
            // An empty, non-numeric or out-of-range value (over 32767) makes Convert.ToInt16 throw
            // before ExecuteNonQuery runs. The catch block then writes the message and no row is
            // inserted.
            sqlcom.Parameters["@ChannelType"].Value = Convert.ToInt16(DropDownList2.SelectedValue);
            
            sqlcom.ExecuteNonQuery();

            DrabeTra_fc.Show_Msg("操作成功", "YX_Amin_CMS.aspx?YX_FS=Admin");

        }
        catch (Exception err)
        {
            Response.Write(err.Message);
        }
        finally
        {
            Exsql.Close();
        }
    }
    /// <summary>
    /// Loads YX_Channel into the given list, showing YX_ChannelName and using YX_ID as the value.
    /// The finally block closes the connection even when Fill throws; that exception still
    /// propagates to the caller.
    /// </summary>
    private void bindDropdownlist(DropDownList DdLIST)
    {
        Exsql.Open();
        string exstr = "select YX_ID,YX_ChannelName from YX_Channel";
        SqlDataAdapter exdata = new SqlDataAdapter();
        exdata.SelectCommand = new SqlCommand(exstr, Exsql.con);
        DataSet exds = new DataSet();
        try
        {
            exdata.Fill(exds, "drop");
        }
        finally
        {
            Exsql.Close();
        }
        DdLIST.DataSource = exds;
        DdLIST.DataTextField = "YX_ChannelName";
        DdLIST.DataValueField = "YX_ID";
        DdLIST.DataBind();

        // The extra item is added after DataBind so binding does not remove it. It is marked
        // selected, so an insert with no other choice stores ChannelType 0.
        ListItem LI = new ListItem();
        LI.Selected = true;
        LI.Text = "无频道";
        LI.Value = "0";
        DdLIST.Items.Add(LI);
    }
}
