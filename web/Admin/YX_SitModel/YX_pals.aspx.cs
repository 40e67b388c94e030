using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using DrabeTra;
using System.Web.UI.WebControls;

public partial class Admin_YX_SitModel_YX_pals : System.Web.UI.Page
{
    
    
    YX_sql Exc_sql = new YX_sql();

    string sql="";
    protected void Page_Load(object sender, EventArgs e)
    {
        // Deletion here runs only on postback with YX_FS=Del; a failed parse of YX_MID leaves mid
        // at 0 and deletes no positive id.
        string YX_FS=Request["YX_FS"];
        if(IsPostBack)
        {
            if(YX_FS=="Del")
            {
                int mid;
                int.TryParse(Request["YX_MID"], out mid);
                sql="delete from YX_Mark where yx_id="+mid+"";
                Exc_sql.Executesql(sql);
                bind();
            }
        }
       
        // The list binds on every request, so after a delete it binds twice.
        bind();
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
    private void bind()
    {
        try
        {
           

            // Inner joins drop marks whose user or class row no longer exists, so the count can be
            // less than the table size.
            sql="select m.yx_id,u.yx_user,m.yx_name,c.yx_classname from YX_Mark as m inner join YX_UserInfo as u on m.yx_userid=u.yx_userid inner join YX_ProductClass as c on m.yx_classid=c.yx_id order by m.yx_id";
            Exc_sql.Open();
            SolsaLio_DB Ex=new SolsaLio_DB();
            DataSet dst=Ex.Db_ds(sql,"yx_pal");
            dg1.DataSource = datalistbind(dst);
            this.dg1.DataBind();

        }
        catch (Exception up)
        {
            Response.Write(up.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
    }
    /// <summary>
    /// Pages 20 rows per view from the 1-based iPage value; e.g. iPage=3 sets CurrentPageIndex 2,
    /// covering rows 41 to 60.
    /// </summary>
    private PagedDataSource datalistbind(DataSet dst)
    {
        PagedDataSource objpage = new PagedDataSource();
        objpage.DataSource = dst.Tables[0].DefaultView;
        objpage.AllowPaging = true;
        objpage.PageSize = 20;
        int Curpage;
        if (Request["iPage"] != null)
        {
            // Convert.ToInt32 throws on a non-numeric iPage, and bind's catch writes the message.
            Curpage = Convert.ToInt32(Request["iPage"]);
        }
        else
        {
            Curpage = 1;
        }
        objpage.CurrentPageIndex = Curpage - 1;
        Label1.Text = "当前页：第" + Curpage.ToString() + "/" + objpage.PageCount + "页";
        Label2.Text = "共有" + objpage.DataSourceCount + "条记录　" + objpage.PageSize + "/页";
        if (!objpage.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Curpage - 1);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1";

        if (!objpage.IsLastPage)
        {
            // This link uses "ipage"; the lookup still finds it because query-string keys are
            // case-insensitive.
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Curpage + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + objpage.PageCount;
        // The page drop-down is filled only on the first request; filling it on postback too would
        // duplicate every entry.
        if (!IsPostBack)
        {
            for (int i = 1; i < objpage.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        return objpage;
    }

    /// <summary>
    /// Same paging as datalistbind, but the page number comes from the iPage drop-down instead of
    /// the query string.
    /// </summary>
    protected void sic(object sender, EventArgs e)
    {
        sql="select m.yx_id,u.yx_user,m.yx_name,c.yx_classname from YX_Mark as m inner join YX_UserInfo as u on m.yx_userid=u.yx_userid inner join YX_ProductClass as c on m.yx_classid=c.yx_id order by m.yx_id";
        
        SolsaLio_DB Ex=new SolsaLio_DB();
        DataSet dst=Ex.Db_ds(sql,"loginfo");
        PagedDataSource objpage = new PagedDataSource();
        objpage.DataSource = dst.Tables[0].DefaultView;
        objpage.AllowPaging = true;
        objpage.PageSize = 20;
        int Curpage;
        if (iPage.SelectedValue != null)
        {
            Curpage = Convert.ToInt32(iPage.SelectedValue);
        }
        else
        {
            Curpage = 1;
        }
        objpage.CurrentPageIndex = Curpage - 1;
        Label1.Text = "当前页：第" + Curpage.ToString() + "/" + objpage.PageCount + "页";
        Label2.Text = "共有" + objpage.DataSourceCount + "条记录　" + objpage.PageSize + "/页";
        if (!objpage.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Curpage - 1);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1";

        if (!objpage.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Curpage + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + objpage.PageCount;
        if (!IsPostBack)
        {
            for (int i = 1; i < objpage.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        dg1.DataSource=objpage;
        dg1.DataBind();
    }
    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        if (e.Item.ItemIndex == -1)
        {
            return;
        }
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#DBE3FA");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        // Single & evaluates both sides, and comparing null with != does not throw, so only a
        // present, non-empty YX_CH reaches the delete.
        if (Request["YX_CH"] != "" & Request["YX_CH"] != null)
        {
            sql = "delete from YX_Mark where yx_id in(" + IdList(Request["YX_CH"]) + ")";
        
            Exc_sql.Executesql(sql);
            bind();
        }
        else
        {
            DrabeTra_fc.Show_Msg("请选择项");
        }


    }
}
