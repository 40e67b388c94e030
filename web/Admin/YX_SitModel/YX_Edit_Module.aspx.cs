/*
 * Loads one YX_ModCms record, chosen by the YX_FS request value, into three text boxes and a
 * channel drop-down, then saves edits back as an update of the same row. On first load, Page_Load
 * reads the row, closes its reader and calls bindDropdownlist, which fills the list from
 * YX_Channel and adds a value-0 item for rows with no channel. Button3_Click reads YX_FS again on
 * postback rather than from page state, so the request must carry it on both loads.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using ChangeHope;

public partial class Admin_YX_SitModel_YX_Edit_Module : System.Web.UI.Page
{
    /// <summary>
    /// Shared by all handlers on the page, and each handler opens it and closes it when done.
    /// </summary>
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Passed through Convert.ToInt16 below, so a value that is not a number in the Int16
            // range throws there.
            string id = Request["YX_FS"];
            int ChannelID = 0;
            //防注射
            ChangeHope_fc.Check_num(id);
            Exsql.Open();
            string query = "select * from YX_ModCms where YX_ID=" + Convert.ToInt16(id) + "";
            SqlDataReader adr = Exsql.Re_dr(query);

            if (adr.Read())
            {
                // Columns 2, 3 and 4 are read by position, so these depend on the table's column
                // order.
                t1.Text = adr[2].ToString();
               
                t3.Text = adr[3].ToString();
                t4.Text = adr[4].ToString();
                // Stays 0 when no row matches, which makes the value-0 item the selection.
                ChannelID = Convert.ToInt16(adr["ChannelType"]);
            }

            // Closed before binding, which opens Exsql again for its own query.
            adr.Close();
            bindDropdownlist(DropDownList1, ChannelID);
            Exsql.Close();
        }

    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        Exsql.Open();
        try
        {
            // ChannelType takes the drop-down value, so choosing the value-0 item stores 0.
            string myquery = "Update YX_ModCms set YX_ModCMSName=@YX_ModCMSName,YX_ModCMSSM=@YX_ModCMSSM,YX_ModCMSCode=@YX_ModCMSCode,ChannelType=@ChannelType where YX_ID=" + Convert.ToInt16(Request["YX_FS"]) + "";
            SqlCommand cmd = new SqlCommand(myquery, Exsql.con);
            cmd.Parameters.Add(new SqlParameter("@YX_ModCMSName", System.Data.SqlDbType.VarChar, 100));
            cmd.Parameters.Add(new SqlParameter("@YX_ModCMSSM", System.Data.SqlDbType.VarChar, 50));
            cmd.Parameters.Add(new SqlParameter("@YX_ModCMSCode", System.Data.SqlDbType.Text));
            cmd.Parameters.Add(new SqlParameter("@ChannelType", System.Data.SqlDbType.SmallInt));
            cmd.Parameters["@YX_ModCMSName"].Value = t1.Text;
            cmd.Parameters["@YX_ModCMSSM"].Value = t3.Text;
            cmd.Parameters["@YX_ModCMSCode"].Value = t4.Text;
            cmd.Parameters["@ChannelType"].Value = DropDownList1.SelectedValue;
            cmd.ExecuteNonQuery();
            // A value of "0" returns to the module list with no filter, and any other value is
            // passed on as ChannelID.
            if (DropDownList1.SelectedValue == "0")
            {
                ChangeHope_fc.Show_Msg("操作成功！", "YX_Module.aspx");
            }

            if (DropDownList1.SelectedValue != "0")
            {
                ChangeHope_fc.Show_Msg("操作成功！", "YX_Module.aspx?ChannelID=" + DropDownList1.SelectedValue);
            }
        }
        catch (Exception ex)
        {
            // Errors are written into the page instead of the message.
            Response.Write(ex.Message);
        }
      
        finally
        {
            Exsql.Close();
        }
    }
    private void bindDropdownlist(DropDownList DdLIST, int id)
    {
        Exsql.Open();
        string sqlstr;
        sqlstr = @"select YX_ID,YX_ChannelName from YX_Channel";
        SqlDataAdapter ad = new SqlDataAdapter();
        ad.SelectCommand = new SqlCommand(sqlstr, Exsql.con);
        DataSet ds = new DataSet();
        ad.Fill(ds, "drop");
        DdLIST.DataSource = ds;
        DdLIST.DataTextField = "YX_ChannelName";
        DdLIST.DataValueField = "YX_ID";
        // A SelectedValue set before DataBind is held and applied once the items exist, so for id
        // 3 the item with YX_ID 3 ends up selected.
        if (id != 0)
        {
            DdLIST.SelectedValue = id.ToString();
        }
        DdLIST.DataBind();
        Exsql.Close();
        // Added after DataBind so that binding does not clear it; it lands last and is selected
        // only when id is 0.
        ListItem i = new ListItem();
        if(id==0)
        { 
            i.Selected=true;
        }
        i.Text = "无频道";
        i.Value = "0";
        DropDownList1.Items.Add(i);
    }
}
