using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using Standny.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Runtime.CompilerServices;
using System.Data.SqlClient;

/// <summary>
/// admin_YX_SitModel_YX_SecondArea 的摘要说明
/// </summary>
public class Admin_YX_SitModel_YX_SecondArea : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState
{
	protected Admin_YX_CheckLogin chk1;
	protected HtmlHead Head1;
	protected DataGrid dg1;
	protected global::System.Web.UI.WebControls.Button Button2;
	protected WebPager WebPager1;
	protected global::System.Web.UI.WebControls.Panel Panel1;
	protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
		private DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
		private string sql = "";
		private string str = "";
		private int id;
		private int falg;
		private string YX_FS = "";
		private string keyword = "";
		private string searchtype = "";
		private string temp = "";
		protected Admin_Admin_Btm chp1;
protected global::System.Web.UI.HtmlControls.HtmlForm form1;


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
        
		#region//直接输出语句
		/// <summary>
		/// 直接输出语句
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			YX_FS = Request["YX_FS"];
			id = Convert.ToInt32(Request["YX_MID"]);
			falg = Convert.ToInt32(Request["falg"]);
			keyword = HttpUtility.UrlDecode(Request["keyword"] ?? "");
			searchtype = Request["searchtype"];
			//判断关键字为空时不需要执行sql
			if (keyword != "")
			{
				switch (searchtype)
				{
					case "1":
						temp = " where yx_shopid=" + keyword + "";
						break;
					case "2":
						temp = " where yx_shopuser like '%" + keyword + "%'";
						break;
					case "3":
						temp = " where yx_shopname like '%" + keyword + "%'";
						break;
					case "4":
						if (keyword == "1" || keyword.Equals("开通"))
							temp = " where yx_stat=1";
						else
							temp = " where yx_stat<>1";
						break;
				}
			}

			if (!IsPostBack)
			{
				if (YX_FS == "edit")
				{
					// Acts as a toggle: falg=1 switches the shop off and any other value switches
					// it on.
					if (falg == 1)
						sql = "update YX_Shop set yx_stat=0 where yx_shopid=" + id + "";
					else
						sql = "update YX_Shop set yx_stat=1 where yx_shopid=" + id + "";
					Exc_sql.YX_ExecSql(sql);
                    // After the message the page goes to "?", so a refresh does not repeat the
                    // toggle.
                    DrabeTra.DrabeTra_fc.Show_Msg("设置成功", "?");
				}
			}
			// Errors from binding are dropped here; manage_band writes its own errors to the page.
			try
			{
				manage_band();
			}
			catch
			{
			}
		}
		#endregion

		#region//店铺开通判断
		public string setstat(int id)
		{
			if (id == 1)
				str = "<font color=red>开通</font>";
			else
				str = "<font color=silver>未开通</font>";
			return str;
		}
		#endregion

		#region//批量开通
		/// <summary>
		/// 批量开通
		/// </summary>
		protected void Button2_Click(object sender, System.EventArgs e)
		{
			// yx_id carries the values of the ticked boxes as a comma-separated list; with nothing
			// ticked nothing is done.
			string strid = Request["yx_id"];
			if (string.IsNullOrEmpty(SafeIdList(strid)))
			{
				DrabeTra.DrabeTra_fc.Show_Msg("请选择要操作的项");
				return;
			}
			sql = "update YX_Shop set yx_stat=1 where yx_shopid in(" + SafeIdList(strid) + ")";
            Exc_sql.YX_ExecSql(sql);
            DrabeTra.DrabeTra_fc.Show_Msg("操作成功", "?");
		}
		#endregion

		#region//dg1 选定
		protected void dg1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
		#endregion

		#region//绑定
		/// <summary>
		/// 绑定
		/// </summary>
		private void manage_band()
		{
			try
			{
				string colstr;
				colstr = "yx_shopid,yx_shopuser,yx_shopname,yx_stat";
				string wherestr;
				wherestr = "";
				// Text searches are escaped by doubling quotes, and an id search keeps only the
				// numeric parts, with 0, which no shop has, so that the list is never empty. Search
				// type 4 counts "1" or 开通 as switched on and anything else as not switched on.
				if (keyword != "")
				{
					switch (searchtype)
					{
						case "1":
							wherestr = " yx_shopid in(" + SafeIdList(keyword + ",0") + ")";
							break;
						case "2":
							wherestr = " yx_shopuser like '%" + SqlText(keyword) + "%'";
							break;
						case "3":
							wherestr = " yx_shopname like '%" + SqlText(keyword) + "%'";
							break;
						case "4":
							if (keyword == "1" || keyword.Equals("开通"))
								wherestr = " yx_stat=1";
							else
								wherestr = " yx_stat<>1";
							break;
					}
				}
				
                //分页控件
				Pager.Paging(dg1, WebPager1, "yx_shop", "yx_shopid", 0, "yx_shopid", wherestr, WebPager1.PageSize, WebPager1.CurrentPageIndex, colstr);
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

		#region//触发WebPager源事件
		/// <summary>
		/// 触发WebPager源事件
		/// </summary>
		protected void WebPager1_PageChanged(object src, WebPager.PageChangedEventArgs e)
		{
			WebPager1.CurrentPageIndex = e.NewPageIndex;
			manage_band();
		}
		#endregion

		/// <summary>
		/// Same filter as on the subscriber page: non-numeric parts are dropped, so "5,a" becomes
		/// "5".
		/// </summary>
		private static string SafeIdList(string ids)
		{
			if (ids == null)
				return ids;
			System.Collections.Generic.List<string> parts = new System.Collections.Generic.List<string>();
			foreach (string part in ids.Split(','))
			{
				int value;
				if (int.TryParse(part.Trim(), out value))
					parts.Add(value.ToString());
			}
			return string.Join(",", parts.ToArray());
		}

		/// <summary>
		/// Doubling single quotes keeps the text inside the SQL string literal; LIKE wildcards such
		/// as % and _ still act as wildcards.
		/// </summary>
		private static string SqlText(string text)
		{
			return text == null ? text : text.Replace("'", "''");
		}
    }
