using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using DrabeTra;
using DrabeTraEmail;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Runtime.CompilerServices;

/// <summary>
/// Back-office page listing mail subscribers 20 per page; staff can delete one subscriber or mail
/// the ten newest products to the ticked ones.
/// </summary>
public class Admin_YX_SitModel_YX_SendMail : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState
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
	protected global::System.Web.UI.WebControls.HyperLink HyperLink1;
	protected global::System.Web.UI.WebControls.DropDownList iPage;
	protected global::System.Web.UI.WebControls.Button Button2;
	protected global::System.Web.UI.WebControls.Label Label5;
	protected global::System.Web.UI.WebControls.Label Label6;
	protected global::System.Web.UI.WebControls.TextBox TextBox3;
	protected global::System.Web.UI.WebControls.Label Label7;
	protected global::System.Web.UI.WebControls.TextBox TextBox4;
	protected global::System.Web.UI.WebControls.Label Label8;
	protected global::System.Web.UI.WebControls.TextBox TextBox5;
	protected global::System.Web.UI.WebControls.Label Label3;
	protected global::System.Web.UI.WebControls.TextBox TextBox1;
	protected global::System.Web.UI.WebControls.Panel Panel1;
	protected global::System.Web.UI.HtmlControls.HtmlForm form1;
		private DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
		private SolsaLio_DB db = new SolsaLio_DB();
		private string sql = "";
		private string flag = "";
		private string YX_flag = System.Web.HttpContext.Current.Request.QueryString["YX_flag"];
		private string type = System.Web.HttpContext.Current.Request.QueryString["type"];
		private string YX_FS = System.Web.HttpContext.Current.Request.QueryString["YX_FS"];
		private string id = System.Web.HttpContext.Current.Request.QueryString["YX_MID"];
		protected Admin_Admin_Btm chp1;
/// <summary>
		/// DataSet
		/// </summary>
		private DataSet ds;
        private int fla;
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
		/// A delete request from the query string runs only on first load and binds the list
		/// itself; every other request binds it below.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if ( !IsPostBack && YX_FS=="Del")
			{
					sql = "delete from YX_Mailsubscribe where yx_id = "+SafeIdList(id)+"";
					Exc_sql.Executesql(sql);
					bind("select * from YX_Mailsubscribe");
				
			}
			else
				bind("select * from YX_Mailsubscribe");

		}
		/// <summary>
		/// On first load the page numbers go into the iPage drop-down; a postback keeps them.
		/// </summary>
		public void bind(string sql){
			dg1.Dispose();
			Exc_sql.Open();
			ds = db.Db_ds(sql, "Mailsubscribe");
			dg1.DataSource = datalistbind(ds.Tables["Mailsubscribe"]);
			dg1.DataBind();
			Exc_sql.Close();
		}

		/// <summary>
		/// Wraps the table in a 20-row pager. A requested page below 1 shows the first page, and a
		/// page past the end the last.
		/// </summary>
		private System.Web.UI.WebControls.PagedDataSource datalistbind(DataTable dt)
		{
			int i=0;
			System.Web.UI.WebControls.PagedDataSource pds = new System.Web.UI.WebControls.PagedDataSource ();
			pds.DataSource=dt.DefaultView;
			pds.AllowPaging=true;
			//每页显示行数
			pds.PageSize=20;
			int curpage;
			//显示当前页  
			if(Request["iPage"]!=null && Convert.ToInt32(Request["iPage"]) >= 1 && Convert.ToInt32(Request["iPage"]) <= pds.PageCount)
				curpage=Convert.ToInt32(Request["iPage"]);
			else
				if(Convert.ToInt32(Request["iPage"]) > pds.PageCount) 
				curpage = pds.PageCount;
			else
				curpage=1;
			// Page numbers in links are 1-based while CurrentPageIndex is 0-based; for example
			// page 3 of 45 rows shows rows 41 to 45.
			pds.CurrentPageIndex= curpage-1;
			//当前页, 绑定到Lable1
			Label1.Text = "当前："+curpage.ToString()+"/"+pds.PageCount+"页";
			//总条数, 绑定到Label2
			Label2.Text = "共有   "+pds.DataSourceCount+"   记录　"+pds.PageSize+"/页";
			//绑定超连接
			if(!pds.IsFirstPage)
				prev.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage="+(curpage-1)+"&YX_flag="+flag+"&type=select";
			// The links carry the page only as a query string, so following one is a fresh GET and
			// runs Page_Load again, not a postback.
			start.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage="+1+"&YX_flag="+flag+"&type=select";
			if(!pds.IsLastPage)
				next.NavigateUrl=Request.CurrentExecutionFilePath+"?ipage="+(curpage+1)+"&YX_flag="+flag+"&type=select";
			max.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage="+pds.PageCount+"&YX_flag="+flag+"&type=select";
			//绑定DrapDownList
			if(!IsPostBack)
			{
				for(i=1;i<pds.PageCount+1;i++)
				{
					iPage.Items.Add(new ListItem(i.ToString()+"页",i.ToString()));
				}
			}
			return pds;
		}
		/// <summary>
		/// Handler for choosing a page in the drop-down; it reloads every subscriber and shows the
		/// chosen page.
		/// </summary>
		protected void sic(Object sender,System.EventArgs e)
		{
			string sql = "select * from YX_Mailsubscribe";
			SolsaLio_DB YX2 = new SolsaLio_DB();
			DataSet ds = YX2.Db_ds(sql,"tab2");
			PagedDataSource pds = new PagedDataSource();
			pds.DataSource=ds.Tables["tab2"].DefaultView;
			pds.AllowPaging=true;
			//每页显示行数
			pds.PageSize=20;
			int curpage;
			//显示当前页  
			if(iPage.SelectedValue != null)
				curpage=Convert.ToInt32(iPage.SelectedValue);
			else
				curpage=1;
			pds.CurrentPageIndex= curpage-1;
			//当前页, 绑定到Lable1
			Label1.Text = "当前："+curpage.ToString()+"/"+pds.PageCount+"页";
			//总条数, 绑定到Label2
			Label2.Text = "共有   "+pds.DataSourceCount+"   记录　"+pds.PageSize+"/页";
			//绑定超连接
			if(!pds.IsFirstPage)
				prev.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage="+(curpage-1)+"&YX_flag="+flag+"&type=select";
			start.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage="+1+"&YX_flag="+flag+"&type=select";
			if(!pds.IsLastPage)
				next.NavigateUrl=Request.CurrentExecutionFilePath+"?ipage="+(curpage+1)+"&YX_flag="+flag+"&type=select";
			max.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage="+pds.PageCount+"&YX_flag="+flag+"&type=select";
			//绑定DrapDownList
			if(!IsPostBack)
			{
				for(int i=1;i<pds.PageCount+1;i++)
				{
					iPage.Items.Add(new ListItem(i.ToString()+"页",i.ToString()));
				}
			}
			dg1.DataSource=pds;
			dg1.DataBind();	
		}

		/// <summary>
		/// Builds a mail body listing up to ten of the newest products and sends it to each ticked
		/// subscriber, one message per address.
		/// </summary>
		protected void Button2_Click(object sender, System.EventArgs e)
		{
			string id=Request.Form["yx_id"];
			if (id==null || id=="") 
			{
				DrabeTra.DrabeTra_fc.Show_Msg("请选择订阅邮箱!");
				return;
			}
                // The array is sized by the count of posted ids, and the addresses found overwrite
                // it in reader order; it is then cut to the addresses found.
                string[] names = id.Split(',');
				//存值到names[];
				sql = "select yx_mail from YX_Mailsubscribe where yx_id in ("+SafeIdList(id)+")";
				SqlDataReader dr = Exc_sql.Re_dr(sql);//取出所有订阅email
				int i;
				i = -1;
				while (dr.Read()){
					i++;
					names[i]=dr["yx_mail"].ToString();//存所有订阅email到names[];
				}
				dr.Close();
				Array.Resize(ref names, i + 1);

			// All four fields must be filled, but this check runs after the address lookup, so the
			// lookup happens even when the form is incomplete.
			if((TextBox1.Text=="")|| (TextBox1.Text==null) || (TextBox3.Text=="")|| (TextBox3.Text==null)|| (TextBox4.Text=="")|| (TextBox4.Text==null)|| (TextBox5.Text=="")|| (TextBox5.Text==null))
			{
				DrabeTra.DrabeTra_fc.Show_Msg("邮件内容填写完整!");
				return;
			}
			string mail = TextBox1.Text.Trim();// 发送哪个邮箱
			string aname = TextBox3.Text.Trim();// 发送人
			string subject = TextBox4.Text.Trim();//邮件主题
			string body = TextBox5.Text.Trim();//正文	
			string content = "";
			// The ten rows with the highest yx_id count as the newest products.
			sql = "select top 10  yx_id,yx_productname from YX_Product order by yx_id desc";
            SqlDataAdapter da = new SqlDataAdapter(sql, Exc_sql.con);

            DataSet ds=new DataSet();
                    da.Fill(ds);
			// With no products the content stays empty and the mail holds only the entered body.
			if (ds.Tables[0].Rows.Count != 0) 
			{
				content = "本商城刚上市的新品：<br>";
				for ( i=0;i< ds.Tables[0].Rows.Count ;i++)
				{

					SolsaLio_DB tx = new SolsaLio_DB();
					content = content+"<a href='" + tx.System_Http() + "ShowProduct.aspx?YX_MID=" + ds.Tables[0].Rows[i]["yx_id"] + "' target='_blank'>" + ds.Tables[0].Rows[i]["yx_productname"] + "</a><br>";

					
				}
				content += "欢迎光临选购！";
			}
			
			// The first failed send stops the loop, so later addresses get nothing.
			try
			{
				for (i = 0; i < names.Length ; i++ )//开始发送;
				{
					DrabeTraEmail.DrabeTramail cdos = new DrabeTraEmail.DrabeTramail();
					cdos.sendmail(aname, subject, body, names[i].ToString(), mail, content);

				}
			}
			catch (Exception sendex)
			{
				DrabeTra.DrabeTra_fc.Show_Msg("发送失败！");
				return;
			}
			DrabeTra.DrabeTra_fc.Show_Msg("发送成功！");
		}

		/// <summary>
		/// Keeps only the comma-separated parts that parse as int and rejoins them, so "3, x,7"
		/// becomes "3,7". With no valid part it returns an empty string, and null comes back
		/// unchanged.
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
    }
