using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using ChangeHope;
using System.Data.SqlClient;

public partial class Admin_YX_SitModel_YX_Guarantee : System.Web.UI.Page
{
    YX_sql Exc_sql = new YX_sql();
    string falg = "";
    string str = "";  //状态描述
    string sql = "";
    string selluser = "", buyuser = "";
    int orderid, orderidstart, guastart;//订单ID,订单状态,转账状态  
    int userid;  //订单会员编号
    int proid;
    int num;
    double money; //商品价格

    protected void Page_Load(object sender, EventArgs e)
    {
        falg = System.Web.HttpContext.Current.Request["falg"];
        orderid = Convert.ToInt32(System.Web.HttpContext.Current.Request["YX_MID"]);
        if (falg == "edit" || falg == "del")   //订单状态和转账状态取自数据库中的订单
        {
            SqlCommand cmd = new SqlCommand("select yx_orderstart from YX_OrderForm where yx_id=@id", Exc_sql.con);
            cmd.Parameters.AddWithValue("@id", orderid);
            orderidstart = Convert.ToInt32(Exc_sql.YX_GetObj(cmd));
            cmd.CommandText = "select yx_guastart from YX_OrderForm where yx_id=@id";
            guastart = Convert.ToInt32(Exc_sql.YX_GetObj(cmd));
        }

        

        if (!IsPostBack)
        {
            if (falg == "mgaer")
            {
                Session["sql"] = "";
                bind();
                return;
            }
            if (falg == "sec")
            {
                Session["sql"] = "";
                bind();
                return;
            }
            if (falg == "uncheck")
            {
                Session["sql"] = "";
                bind();
                return;
            }
            if (falg == "check")
            {
                Session["sql"] = "";
                bind();
                return;
            }
            if (falg == "edit")   //入帐
            {
                if (orderidstart == 4 && guastart == 0)   //判断 如果订单为确认收货状态并且未转账 进入入帐操作
                {
                    try
                    {
                        Exc_sql.Open();
                        sql = "select yx_userid,yx_sumprice from YX_OrderForm where yx_id=" + orderid + "";
                        SqlDataReader dr = Exc_sql.Re_dr(sql);
                        if (dr.Read())
                        {
                            userid = Convert.ToInt32(dr["yx_userid"].ToString());
                            money = Convert.ToDouble(dr["yx_sumprice"].ToString());
                        }
                        dr.Close();

                        sql = "update YX_UserInfo set YX_Money=YX_Money+" + money + " where YX_UserID=" + userid + "";
                        Exc_sql.YX_ExecSql(sql);

                        sql = "update YX_OrderForm set yx_guastart=1 where yx_id=" + orderid + "";
                        Exc_sql.YX_ExecSql(sql);
                        ChangeHope_fc.Show_Msg("入帐成功","?");
                    }
                    catch (Exception)
                    {
                        ChangeHope_fc.Show_Msg("操作出错");
                    }
                    finally
                    {
                        Exc_sql.Close();
                    }
                    
                }
                else
                {
                    if (orderidstart == 4 && guastart == 1) 
                    {
                         ChangeHope_fc.Show_Msg("已经入帐订单");
                         return;
                    }
                    else
                    {
                        ChangeHope_fc.Show_Msg("交易未完成订单");
                        return;
                    }
                }
            }

            if (falg == "del")
            {
                if (orderidstart == 1 && guastart == 0)
                {
                    try
                    {
                        Exc_sql.Open();
                        sql = "select yx_proid,yx_sumcount from YX_OrderForm where yx_id=" + orderid + "";
                        SqlDataReader dr = Exc_sql.Re_dr(sql);
                        if (dr.Read())
                        {
                            proid =Convert.ToInt32( dr["yx_proid"].ToString());
                            num = Convert.ToInt32(dr["yx_sumcount"].ToString());
                        }
                        dr.Close();

                        sql = "update YX_Product set yx_kcnum =yx_kcnum+" + num + ",yx_xsnum=yx_xsnum-" + num + " where yx_id=" + proid + "";
                        Exc_sql.YX_ExecSql(sql);
                        sql = "update YX_OrderForm set yx_orderstart=6 where yx_id=" + orderid + "";
                        Exc_sql.YX_ExecSql(sql);
                        ChangeHope_fc.Show_Msg("关闭成功","?");
                    }
                    catch (Exception)
                    {
                        ChangeHope_fc.Show_Msg("操作出错");
                    }
                    finally
                    {
                        Exc_sql.Close();
                    }
                }
                else
                {
                    ChangeHope_fc.Show_Msg("只能关闭买家未付款的订单");
                    return;
                }
            }

            if (falg == null || falg == "")
            {
                Session["sql"] = "";
                bind();
            }
        }
    }

    public string RelSecces(int secc)
    {
        str = "";
        switch (secc)
        {
            case 1:
                str = "<font color=#FB910B>等待买家支付</font>";
                break;
            case 2:
                str = "<font color=#8BC76A>等待卖家发货</font>";
                break;
            case 3:
                str = "<font color=#EB5EE6>确认收货</font>";
                break;
            case 4:
                str = "<font color=red>买家已确认收货</font>";
                break;
            case 5:
                str = "<font color=red>交易完成</font>";
                break;
            case 6:
                str = "<font color=#6B090F>交易关闭</font>";
                break;

            default: str = "<font color=#FB910B>等待买家支付</font>"; break;
        }
        return str;
    }

    public string RelStart(int rel)
    {
        str = "";
        if (rel == 0)
        {
            str = "<font color=#D4D0C8>未处理</font>";
        }
        else
        {
            str = "<font color=red>已入帐</font>";
        }
        return str;
    }

    private void bind()
    {
        try
        {
            if (Session["sql"] != "" && Session["sql"] != null)
            {
                this.sql = Session["sql"].ToString();
            }
            else
            {
                switch (Request["falg"])
                {
                    case "mgaer":
                        sql = "select o.yx_id,o.yx_orderformid,o.yx_proid,o.yx_proname,u.YX_User,uu.YX_User as yx_reluser,o.yx_sumcount,o.yx_sumprice,o.yx_orderdate,o.yx_orderstart,o.yx_guastart from YX_OrderForm as o inner join YX_UserInfo as u on u.YX_UserID=o.yx_userid inner join YX_UserInfo as uu on uu.YX_UserID=o.yx_reuserid where o.yx_zftype=1 order by o.yx_id desc";
                        break;
                    case "sec":
                        sql = "select o.yx_id,o.yx_orderformid,o.yx_proid,o.yx_proname,u.YX_User,uu.YX_User as yx_reluser,o.yx_sumcount,o.yx_sumprice,o.yx_orderdate,o.yx_orderstart,o.yx_guastart from YX_OrderForm as o inner join YX_UserInfo as u on u.YX_UserID=o.yx_userid inner join YX_UserInfo as uu on uu.YX_UserID=o.yx_reuserid where o.yx_zftype=1 and o.yx_orderstart=4 order by o.yx_id desc";
                        break;
                    case "uncheck":
                        sql = "select o.yx_id,o.yx_orderformid,o.yx_proid,o.yx_proname,u.YX_User,uu.YX_User as yx_reluser,o.yx_sumcount,o.yx_sumprice,o.yx_orderdate,o.yx_orderstart,o.yx_guastart from YX_OrderForm as o inner join YX_UserInfo as u on u.YX_UserID=o.yx_userid inner join YX_UserInfo as uu on uu.YX_UserID=o.yx_reuserid where o.yx_zftype=1 and o.yx_guastart=0 order by o.yx_id desc";
                        break;
                    case "check":
                        sql = "select o.yx_id,o.yx_orderformid,o.yx_proid,o.yx_proname,u.YX_User,uu.YX_User as yx_reluser,o.yx_sumcount,o.yx_sumprice,o.yx_orderdate,o.yx_orderstart,o.yx_guastart from YX_OrderForm as o inner join YX_UserInfo as u on u.YX_UserID=o.yx_userid inner join YX_UserInfo as uu on uu.YX_UserID=o.yx_reuserid where o.yx_zftype=1 and o.yx_guastart=1 order by o.yx_id desc";
                        break;
                    default:
                        sql = "select o.yx_id,o.yx_orderformid,o.yx_proid,o.yx_proname,u.YX_User,uu.YX_User as yx_reluser,o.yx_sumcount,o.yx_sumprice,o.yx_orderdate,o.yx_orderstart,o.yx_guastart from YX_OrderForm as o inner join YX_UserInfo as u on u.YX_UserID=o.yx_userid inner join YX_UserInfo as uu on uu.YX_UserID=o.yx_reuserid where o.yx_zftype=1 order by o.yx_id desc";
                        break;
                }
            }
            ChangHope_DB objdb = new ChangHope_DB();
            DataSet objds = objdb.Db_ds(sql, "order");
            dg1.DataSource = datalistbind(objds);
            dg1.DataBind();
        }
        catch (Exception ex)
        {
            Response.Write(ex.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
    }

    PagedDataSource datalistbind(DataSet dst)
    {
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = dst.Tables[0].DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 20; 

        int currentpage; //当前页

        //当前页
        if (Request["iPage"] != null)
        {
            currentpage = Convert.ToInt32(Request["iPage"]);
        }
        else
        {
            currentpage = 1;
        }
        pds.CurrentPageIndex = currentpage - 1; 

        Label1.Text = "当前页：第" + currentpage.ToString() + "/" + pds.PageCount + "页"; 
        Label2.Text = "共有" + pds.DataSourceCount + "条记录　" + pds.PageSize + "/页"; 
        //上一页
        if (!pds.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (currentpage - 1) + "&falg=" + Request["falg"];
        }

        //第一页
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1&falg=" + Request["falg"];

        //下一页
        if (!pds.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (currentpage + 1) + "&falg=" + Request["falg"];
        }

        //最后一页
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pds.PageCount + "&falg=" + Request["falg"]; 

        //页数列表
        if (!IsPostBack)
            for (int i = 1; i < pds.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        return pds;
    }

    protected void sic(Object sender, EventArgs e)//列表中寻找并绑定
    {
        string sql = "";
        if (Session["sql"] != "" && Session["sql"] != null)
        {
            sql = Session["sql"].ToString();
        }
        else
        {
            switch (Request["falg"])
            {
                case "mgaer":
                    sql = "select o.yx_id,o.yx_orderformid,o.yx_proid,o.yx_proname,u.YX_User,uu.YX_User as yx_reluser,o.yx_sumcount,o.yx_sumprice,o.yx_orderdate,o.yx_orderstart,o.yx_guastart from YX_OrderForm as o inner join YX_UserInfo as u on u.YX_UserID=o.yx_userid inner join YX_UserInfo as uu on uu.YX_UserID=o.yx_reuserid where o.yx_zftype=1 order by o.yx_id desc";
                    break;
                case "sec":
                    sql = "select o.yx_id,o.yx_orderformid,o.yx_proid,o.yx_proname,u.YX_User,uu.YX_User as yx_reluser,o.yx_sumcount,o.yx_sumprice,o.yx_orderdate,o.yx_orderstart,o.yx_guastart from YX_OrderForm as o inner join YX_UserInfo as u on u.YX_UserID=o.yx_userid inner join YX_UserInfo as uu on uu.YX_UserID=o.yx_reuserid where o.yx_zftype=1 and o.yx_orderstart=4 order by o.yx_id desc";
                    break;
                case "uncheck":
                    sql = "select o.yx_id,o.yx_orderformid,o.yx_proid,o.yx_proname,u.YX_User,uu.YX_User as yx_reluser,o.yx_sumcount,o.yx_sumprice,o.yx_orderdate,o.yx_orderstart,o.yx_guastart from YX_OrderForm as o inner join YX_UserInfo as u on u.YX_UserID=o.yx_userid inner join YX_UserInfo as uu on uu.YX_UserID=o.yx_reuserid where o.yx_zftype=1 and o.yx_guastart=0 order by o.yx_id desc";
                    break;
                case "check":
                    sql = "select o.yx_id,o.yx_orderformid,o.yx_proid,o.yx_proname,u.YX_User,uu.YX_User as yx_reluser,o.yx_sumcount,o.yx_sumprice,o.yx_orderdate,o.yx_orderstart,o.yx_guastart from YX_OrderForm as o inner join YX_UserInfo as u on u.YX_UserID=o.yx_userid inner join YX_UserInfo as uu on uu.YX_UserID=o.yx_reuserid where o.yx_zftype=1 and o.yx_guastart=1 order by o.yx_id desc";
                    break;
                default:
                    sql = "select o.yx_id,o.yx_orderformid,o.yx_proid,o.yx_proname,u.YX_User,uu.YX_User as yx_reluser,o.yx_sumcount,o.yx_sumprice,o.yx_orderdate,o.yx_orderstart,o.yx_guastart from YX_OrderForm as o inner join YX_UserInfo as u on u.YX_UserID=o.yx_userid inner join YX_UserInfo as uu on uu.YX_UserID=o.yx_reuserid where o.yx_zftype=1 order by o.yx_id desc";
                    break;
            }
        }
        
        ChangHope_DB objdb = new ChangHope_DB();
        DataSet objds = objdb.Db_ds(sql, "orders");
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = objds.Tables[0].DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 20; 

        int currentpage; //当前页

        //当前页
        if (iPage.SelectedValue != null)
        {
            currentpage = Convert.ToInt32(iPage.SelectedValue);
        }
        else
        {
            currentpage = 1;
        }
        pds.CurrentPageIndex = currentpage - 1; //当前页码 

        Label1.Text = "当前页：第" + currentpage.ToString() + "/" + pds.PageCount + "页"; 
        Label2.Text = "共有" + pds.DataSourceCount + "条记录　" + pds.PageSize + "/页"; 
        //上一页
        if (!pds.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (currentpage - 1) + "&falg=" + Request["falg"];
        }

        //第一页
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1&falg=" + Request["falg"];

        //下一页
        if (!pds.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (currentpage + 1) + "&falg=" + Request["falg"];
        }

        //最后一页
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pds.PageCount + "&falg=" + Request["falg"];

        //页数列表
        if (!IsPostBack)
            for (int i = 1; i < pds.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }

        dg1.DataSource = pds;
        dg1.DataBind();
    }

    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        if (e.Item.ItemIndex == -1)
            return;
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#DBE3FA");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }

    protected void But_sech_Click(object sender, EventArgs e)//搜索中
    {
        string sech = "";
        sql = "";
        try
        {
            if (Text_orderid.Text != "")
            {
                ChangeHope_fc.check_str(Text_orderid.Text.Trim());
                sech = " and o.yx_orderformid='" +  Text_orderid.Text.Trim().Replace("'", "''") + "'";
            }
            if (Text_sell.Text != "")
            {
                ChangeHope_fc.check_str(Text_sell.Text.Trim());
                selluser = Text_sell.Text.Trim();
                sech = sech + "and u.yx_user like  '%" + selluser.Replace("'", "''") + "%'";
            }
            if (Text_buy.Text != "")
            {
                ChangeHope_fc.check_str(Text_buy.Text.Trim());
                buyuser = Text_buy.Text.Trim();
                sech = sech + "and uu.yx_user like  '%" + buyuser.Replace("'", "''") + "%'";
            }

            sql = "select o.yx_id,o.yx_orderformid,o.yx_proid,o.yx_proname,u.YX_User,uu.YX_User as yx_reluser,o.yx_sumcount,o.yx_sumprice,o.yx_orderdate,o.yx_orderstart,o.yx_guastart from YX_OrderForm as o inner join YX_UserInfo as u on u.YX_UserID=o.yx_userid inner join YX_UserInfo as uu on uu.YX_UserID=o.yx_reuserid where yx_zftype=1 " + sech + " order by o.yx_id desc";
            Session["sql"] = sql;
            bind();
        }
        catch (Exception)
        {
            ChangeHope_fc.Show_Msg("注意非法输入");
        }

    }

    protected void But_edit_Click(object sender, EventArgs e)
    {      
        string[] strarr;
        int i;
        string ids = HttpContext.Current.Request.Form["YX_CH"];
        if (ids != "" && ids!=null)
        {
            Exc_sql.Open();
        try
        {
        strarr = ids.Split(',');

        if (DropD_type.SelectedValue == "0")   //入帐
        {
            for (i = 0; i < strarr.Length; i++)
            {
                int id = Convert.ToInt32(strarr[i]);
                sql = "select yx_userid,yx_sumprice,yx_orderstart,yx_guastart from YX_OrderForm where yx_id=" + id + "";
                SqlDataReader dr = Exc_sql.Re_dr(sql);
                if (dr.Read())
                {
                    userid = Convert.ToInt32(dr["yx_userid"].ToString());
                    money = Convert.ToDouble(dr["yx_sumprice"].ToString());
                    orderidstart = Convert.ToInt32(dr["yx_orderstart"].ToString());
                    guastart = Convert.ToInt32(dr["yx_guastart"].ToString());
                }
                dr.Close();
                if (orderidstart == 4 && guastart == 0)
                {
                        sql = "update YX_UserInfo set YX_Money=YX_Money+" + money + " where YX_UserID=" + userid + "";
                        Exc_sql.YX_ExecSql(sql);

                        sql = "update YX_OrderForm set yx_guastart=1 where yx_id=" + id + "";
                        Exc_sql.YX_ExecSql(sql);
                }
            }
            ChangeHope_fc.Show_Msg("批量自动筛选处理完成");
        }
        else
        {
            for (i = 0; i < strarr.Length; i++)
            {
                int id = Convert.ToInt32(strarr[i]);
                sql = "select yx_proid,yx_orderstart,yx_sumcount from YX_OrderForm where yx_id=" + id + "";
                SqlDataReader dr = Exc_sql.Re_dr(sql);
                if (dr.Read())
                {
                    proid = Convert.ToInt32(dr["yx_proid"].ToString());  
                    num = Convert.ToInt32(dr["yx_sumcount"].ToString());
                    orderidstart = Convert.ToInt32(dr["yx_orderstart"].ToString());
                }
                dr.Close();
                if (orderidstart == 1)
                {
                    sql = "update YX_Product set yx_kcnum =yx_kcnum+" + num + ",yx_xsnum=yx_xsnum-" + num + " where yx_id=" + proid + "";
                    Exc_sql.YX_ExecSql(sql);
                    sql = "update YX_OrderForm set yx_orderstart=6 where yx_id=" + id + "";
                    Exc_sql.YX_ExecSql(sql);
                }
            }
            ChangeHope_fc.Show_Msg("批量自动筛选处理完成");
        }
    }
    catch (Exception)
    {
       ChangeHope_fc.Show_Msg("连接出错");
    }
    finally
    {
        Exc_sql.Close();
    }
        }
        else
        {
            ChangeHope_fc.Show_Msg("请选择项");
        }
        
    }
}
