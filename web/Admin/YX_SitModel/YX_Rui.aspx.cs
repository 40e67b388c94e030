using System;
using System.Web.UI;
using System.Security.Cryptography;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DrabeTra;
using DrabeTraEmail;
using System.Runtime.CompilerServices;
using System.Data.SqlClient;
using System.Data;
using System.Web.Security;

/// <summary>
/// admin_YX_SitModel_YX_Rui 的摘要说明
/// </summary>
public class Admin_YX_SitModel_YX_Rui : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState
{
	protected Admin_YX_CheckLogin chk1;
	protected HtmlHead Head1;
	protected DataGrid dg1;
	protected global::System.Web.UI.WebControls.Label Label1;
	protected global::System.Web.UI.WebControls.Label Label2;
	protected global::System.Web.UI.WebControls.HyperLink start;
	protected global::System.Web.UI.WebControls.HyperLink prev;
	protected global::System.Web.UI.WebControls.HyperLink next;
	protected global::System.Web.UI.WebControls.HyperLink max;
	protected global::System.Web.UI.WebControls.DropDownList iPage;
	protected global::System.Web.UI.WebControls.Panel Panel1;
	protected global::System.Web.UI.HtmlControls.HtmlForm form1;
		private SolsaLio_DB db = new SolsaLio_DB();
		private DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
		private string sql = "";
		private string falg = "";
		private string str = "";
		private string partner = "";
		private string v_md5info = "";
		protected Admin_Admin_Btm Admin_Btm1;
private int id;


        protected new ProfileCommon Profile
        {
            get
            {
                return ((ProfileCommon)(this.Context.Profile));
            }
        }
        
        protected new ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
		/// <summary>
		/// Page_Load 事件处理程序
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{// 在此处放置用户代码以初始化页面
			falg = System.Web.HttpContext.Current.Request["YX_FS"];
			// YX_MID becomes 0 when it is missing; a non-number throws here, outside the try block
			// below.
			id = Convert.ToInt32(System.Web.HttpContext.Current.Request["YX_MID"]);
				if (!IsPostBack)
				{
					// An edit request gives the order a new order number, a net amount and a
					// payment link, and it does this only on first load.
					if (falg == "edit")
					{
						try
						{
							Exc_sql.Open();
							string orderid;

							// The order number joins year, month, day, hour, minute, second and
							// millisecond of one moment, each padded to its full width. For example
							// 2024-03-05 09:07:03, 42 ms gives "20240305090703042".
							DateTime now = DateTime.Now;
							string[] arrtim = new string[7];
							arrtim[0] = now.Year.ToString();
							arrtim[1] = now.Month.ToString("00");
							arrtim[2] = now.Day.ToString("00");
							arrtim[3] = now.TimeOfDay.Hours.ToString("00");
							arrtim[4] = now.TimeOfDay.Minutes.ToString("00");
							arrtim[5] = now.TimeOfDay.Seconds.ToString("00");
							arrtim[6] = now.TimeOfDay.Milliseconds.ToString("000");
							orderid = string.Concat(arrtim);
							double yx_rmb;
							sql = "select yx_money from yx_rui where yx_id="+id+"";
							yx_rmb = System.Convert.ToDouble(Exc_sql.YX_GetObj(sql).ToString());
							double YX_cb;
							sql = "select YX_Ratio from YX_WebInfo";
							YX_cb = System.Convert.ToDouble(Exc_sql.YX_GetObj(sql).ToString());
							// YX_Ratio is a percentage taken off the amount. For example 200 with
							// a ratio of 5 gives 200*95/100 = 190.00.
							yx_rmb = yx_rmb*(100-YX_cb)/100;
						
							// The new order number and net amount are saved before the payment
							// link opens, so the order row holds the same values that the link
							// sends.
							sql = "update yx_rui set yx_orderid='"+orderid+"',yx_rui="+yx_rmb.ToString("0.00")+" where yx_id="+id+"";
							Exc_sql.YX_ExecSql(sql);
							//更新定单信息表。
							sql = "select yx_hankuser,yx_hankxx from YX_Onlinepayment where yx_id=2";	
							SqlDataReader dr=Exc_sql.Re_dr(sql);
							if (dr.Read())
							{
								v_md5info = dr["yx_hankuser"].ToString();
								partner = dr["yx_hankxx"].ToString();
							}
							dr.Close();
							string urlstr;
							// The amount is sent with two decimals in CNY, and falg=rui marks the
							// payment as a recharge for the receive page.
							urlstr = "" + db.System_Http() + "payonline/chinabank/Send.aspx?v_mid=" + partner + "&v_oid=" + orderid + "&v_amount=" + yx_rmb.ToString("0.00") + "&v_moneytype=CNY&v_url=" + db.System_Http() + "payonline/chinabank/Receive.asp&v_md5info=" + v_md5info + "&falg=rui&userid=" + System.Web.HttpUtility.UrlEncode(System.Web.HttpContext.Current.Request["userid"]) + "";
							// The URL is escaped for JavaScript so that quotes in userid or the
							// settings cannot close the script string.
							Response.Write("<script language=javascript>window.open('"+System.Web.HttpUtility.JavaScriptStringEncode(urlstr)+"','_blank');</script>");
							bind();
						}
						catch(Exception ex)
						{
							// Every failure in this block, including a missing order or a database
							// error, shows the same message about a bad currency format.
							DrabeTra.DrabeTra_fc.Show_Msg("货币格式不对");
							return;
						}
						finally
						{
							Exc_sql.Close();
						}
					}
					else
					{
						bind();
					}


				}
			}
		#region//判断订单状态
		/// <summary>
		/// Turns the status code into coloured text. Both 20 and 30 read as credited and differ
		/// only in colour; any other code gives an empty string.
		/// </summary>
		public string RelSecces(int start)
		{
			str = "";
			//判断订单状态
			if (start == 0)
			{
				str = "<font color=#4EAB27>等待处理</font>";
			}
			else if (start == 20)
			{
				str = "<font color=red>已入帐</font>";
			}
			else if (start == 30)
			{
				str = "<font color=#F7C480>已入帐</font>";
			}

			return str;
		}
		#endregion
		#region//绑定数据
		/// <summary>
		/// 绑定数据
		/// </summary>
		private void bind()
		{
			try
			{
				sql = "";
				Exc_sql.Open();
                // Stat=Payed shows status 20 and Stat=Paying shows status 30; any other value
                // shows every order.
                switch(Request["Stat"])
                {
                    case "Payed":
                        sql = "select r.yx_userid,r.yx_id,r.yx_rui,r.yx_money,r.yx_start,r.yx_time,u.yx_user,r.yx_orderid from YX_Rui as r inner join YX_UserInfo as u on r.yx_userid=u.yx_userid where yx_start=20 order by r.yx_id desc";
                        break;
                    case "Paying":
                        sql = "select r.yx_userid,r.yx_id,r.yx_rui,r.yx_money,r.yx_start,r.yx_time,u.yx_user,r.yx_orderid  from YX_Rui as r inner join YX_UserInfo as u on r.yx_userid=u.yx_userid where yx_start=30 order by r.yx_id desc";
                        break;
                    default:
                        sql = "select r.yx_userid,r.yx_id,r.yx_rui,r.yx_money,r.yx_start,r.yx_time,u.yx_user,r.yx_orderid  from YX_Rui as r inner join YX_UserInfo as u on r.yx_userid=u.yx_userid order by r.yx_id desc";
                        break;
                }
                    

			

				SolsaLio_DB CDB = new SolsaLio_DB();
				DataSet ds = CDB.Db_ds(sql, "rui");

				dg1.DataSource = datalistbind(ds);
				dg1.DataBind();
			}
			catch (Exception E)
			{
				Response.Write(E.Message);
			}
			finally
			{
				Exc_sql.Close();

			}

		}
		#endregion
		#region//绑定
		/// <summary>
		/// The pager links keep Stat so that moving between pages keeps the status filter.
		/// </summary>
		private PagedDataSource datalistbind(DataSet dst)
		{
			PagedDataSource pds = new PagedDataSource();
			pds.DataSource = dst.Tables[0].DefaultView;
			pds.AllowPaging = true;
			//每页显示行数
			pds.PageSize = 20;
			int curpage;
			//显示当前页  
			if (Request["iPage"] != null)
				curpage = Convert.ToInt32(Request["iPage"]);
			else
				curpage = 1;
			pds.CurrentPageIndex = curpage - 1;
			//当前页, 绑定到Lable1
			Label1.Text = "当前页：第" + curpage.ToString() + "/" + pds.PageCount + "页";
			//总条数, 绑定到Label2
			Label2.Text = "共有" + pds.DataSourceCount + "条记录　" + pds.PageSize + "/页";
			//绑定超连接
			if (!pds.IsFirstPage)
				prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (curpage - 1) + "&Stat=" + Request["Stat"];
			start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + 1 + "&Stat=" + Request["Stat"];
			// The next link uses "ipage" in lower case; the lookup through Request[] ignores case,
			// so it still works.
			if (!pds.IsLastPage)
				next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (curpage + 1) + "&Stat=" + Request["Stat"];
			max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pds.PageCount + "&Stat=" + Request["Stat"];
			//绑定DrapDownList
			if (!IsPostBack)
			{
				for (int i = 1; i < pds.PageCount + 1; i++)
				{
					iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
				}
			}
			return pds;
		}
		#endregion

		/// <summary>
		/// sic
		/// </summary>
		protected void sic(Object sender, System.EventArgs e)
		{
			sql = "";
            switch(Request["Stat"])
            {
                case "Payed":
                    sql = "select r.yx_userid,r.yx_id,r.yx_rui,r.yx_money,r.yx_start,r.yx_time,u.yx_user,r.yx_orderid  from YX_Rui as r inner join YX_UserInfo as u on r.yx_userid=u.yx_userid where yx_start=20 order by r.yx_id desc";
                    break;
                case "Paying":
                    sql = "select r.yx_userid,r.yx_id,r.yx_rui,r.yx_money,r.yx_start,r.yx_time,u.yx_user,r.yx_orderid  from YX_Rui as r inner join YX_UserInfo as u on r.yx_userid=u.yx_userid where yx_start=30 order by r.yx_id desc";
                    break;
                default:
                    sql = "select r.yx_userid,r.yx_id,r.yx_rui,r.yx_money,r.yx_start,r.yx_time,u.yx_user,r.yx_orderid  from YX_Rui as r inner join YX_UserInfo as u on r.yx_userid=u.yx_userid order by r.yx_id desc";
                    break;
            }
                

			SolsaLio_DB CDB = new SolsaLio_DB();
			DataSet DS = CDB.Db_ds(sql, "ruis");
			PagedDataSource pds = new PagedDataSource();
			pds.DataSource = DS.Tables[0].DefaultView;
			pds.AllowPaging = true;
			//每页显示行数
			pds.PageSize = 20;
			int curpage;
			//显示当前页  
			if (iPage.SelectedValue != null)
				curpage = Convert.ToInt32(iPage.SelectedValue);
			else
				curpage = 1;
			pds.CurrentPageIndex = curpage - 1;
			//当前页, 绑定到Lable1
			Label1.Text = "当前页：第" + curpage.ToString() + "/" + pds.PageCount + "页";
			//总条数, 绑定到Label2
			Label2.Text = "共有" + pds.DataSourceCount + "条记录　" + pds.PageSize + "/页";
			//绑定超连接
			if (!pds.IsFirstPage)
				prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (curpage - 1) + "&Stat=" + Request["Stat"];
			start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + 1 + "&Stat=" + Request["Stat"];
			if (!pds.IsLastPage)
				next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (curpage + 1) + "&Stat=" + Request["Stat"];
			max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pds.PageCount + "&Stat=" + Request["Stat"];
			//绑定DrapDownList
			if (!IsPostBack)
			{
				for (int i = 1; i < pds.PageCount + 1; i++)
				{
					iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));

				}
			}
			dg1.DataSource = pds;
			dg1.DataBind();
		}
		#region//鼠标颜色
		protected void dg1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Index -1 marks the header and footer rows, which keep their default colours.
			if (e.Item.ItemIndex == -1)
			{
				return;
			}
			//当滑鼠停留时更变底色
			e.Item.Attributes.Add("bgcolor", "#EFFFDA");
			e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#DBE3FA");
			e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
		}
		#endregion
    }
