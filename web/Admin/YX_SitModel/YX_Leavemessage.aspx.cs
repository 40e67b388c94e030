/*
 * Runs an admin-to-admin message board. Each conversation is stored as text in two files under a
 * ServerTXT folder, named "<sender>send<receiver>.txt" and "<receiver>rel<sender>.txt", while a
 * YX_LeaveMS row records the sender/receiver pair and a yx_start flag that is shown as handled or
 * pending. Page_Load reads the Falg query value to pick a mode: "views" lists admins with paging,
 * "view" shows one conversation and clears its flag, "edit" fills the recipient list, and "del"
 * blanks the viewer's copy of a conversation. Button4_Click starts a conversation and
 * Button1_Click appends a reply to both files. The file helpers read the page's filename field
 * rather than their path argument, so each caller sets filename first, and TextFilePath keeps
 * every name inside ServerTXT.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using CHP.ProductPages;
using ChangeHope;

    public partial class Admin_YX_SitModel_YX_Leavemessage : System.Web.UI.Page
    {
        /// <summary>
        /// Runs the string-SQL queries; the "del" branch also builds its parameterized command on
        /// this object's con connection.
        /// </summary>
        YX_sql Exc_sql = new YX_sql();
        ChangHope_DB db = new ChangHope_DB();
        string sql = "";
        /// <summary>
        /// Bare name of the message file that CreateNewText, ReWriteReadinnerText, delText and
        /// ReaderFileData act on. These helpers ignore their FilePathName argument, so this field
        /// must be assigned before each call.
        /// </summary>
        string filename = "";
        string context="";
        /// <summary>
        /// Decrypted name of the logged-in admin taken from the adminlogin cookie. It stays empty
        /// when the cookie is missing, and the list queries then exclude only admins with an empty
        /// name.
        /// </summary>
        string yxadmin = "";
        string username = "";
        /// <summary>
        /// YX_Id from the query string. Convert.ToInt32 turns a missing value into 0 and throws on
        /// non-numeric text.
        /// </summary>
        int id;
        protected void Page_Load(object sender, EventArgs e)
        {
            string Falgs = Request["Falg"];
            id = Convert.ToInt32(Request["YX_Id"]);
            if (Request.Cookies["adminlogin"] != null && Request.Cookies["adminlogin"]["yx_admin"] != null)
            {
                yxadmin = ProductCMS.Decrypt(Request.Cookies["adminlogin"]["yx_admin"]);
            }
            // Every request, postbacks included, starts with only the list panel visible. The mode
            // branches below change this on the first load only.
            Panel1.Visible = true;
            Panel2.Visible = false;
            Panel4.Visible = false;

            if (!IsPostBack)
            {
                if (Falgs == "view")
                {
                    Panel1.Visible = false;
                    Panel2.Visible = true;
                    Panel4.Visible = false;
                    // id is an int, so it is concatenated into the query as a number.
                    sql = "select yx_adminuser,yx_lystat from YX_Manage where yx_id=" + id + "";
                    SqlDataReader dr = Exc_sql.Re_dr(sql);
                    if (dr.Read())
                    {
                        // The other admin's name does two jobs here: it is the suffix of the
                        // message file name and the name shown in Label3.
                        filename = dr["yx_adminuser"].ToString();
                        username = dr["yx_adminuser"].ToString();
                    }
                    dr.Close();
                    // View mode reads the adminlogin cookie directly, so the cookie must be
                    // present for this branch to run.
                    string admin = Request.Cookies["adminlogin"]["yx_admin"];
                    string admin2 = "";
                    admin = ProductCMS.Decrypt(admin);
                    admin2 = Exc_sql.YX_GetObj("select yx_adminuser from YX_Manage where  yx_id = " + id + "").ToString();
                  
                    // When a row has the viewer as sender and the other admin as receiver, the
                    // viewer's copy is the "send" file. For viewer "a" and other admin "b" that
                    // gives "asendb.txt".
                    if (Exc_sql.YX_Execint("select * from YX_LeaveMS where yx_senduser='" + SqlText(admin) + "' and yx_reluser='" + SqlText(admin2) + "'") != 0)
                    {
                        //如果admin是发送者
                        filename = ProductCMS.Decrypt(Request.Cookies["adminlogin"]["yx_admin"])+"send" + filename + ".txt";
                        // Opening the conversation marks the pair's row as handled (yx_start=0).
                        sql = "update YX_LeaveMS set yx_start=0 where yx_senduser='" + SqlText(ProductCMS.Decrypt(Request.Cookies["adminlogin"]["yx_admin"]))+ "' and yx_reluser='" + SqlText(Exc_sql.YX_GetObj("select yx_adminuser from YX_Manage where  yx_id = " + id + "").ToString())+ "'";
                        Exc_sql.YX_ExecSql(sql);
                    }
                    else if (Exc_sql.YX_Execint("select * from YX_LeaveMS where yx_senduser='" + SqlText(Exc_sql.YX_GetObj("select yx_adminuser from YX_Manage where  yx_id = " + id + "").ToString()) + "' and yx_reluser='" + SqlText(ProductCMS.Decrypt(Request.Cookies["adminlogin"]["yx_admin"]))+ "'") != 0)
                    {
                        //如果admin是接收者
                        filename = Session["YX_Admin"].ToString() + "rel" + filename + ".txt";
                        // The receiver branch builds its file name from Session["YX_Admin"]
                        // instead of the cookie, so that session value must be set. It then clears
                        // the flag on the row where the other admin is the sender.
                        sql = "update YX_LeaveMS set yx_start=0 where yx_senduser='" + SqlText(Exc_sql.YX_GetObj("select yx_adminuser from YX_Manage where  yx_id = " + id + "").ToString()) + "' and yx_reluser='" + SqlText(ProductCMS.Decrypt(Request.Cookies["adminlogin"]["yx_admin"]))+ "'";
                        Exc_sql.YX_ExecSql(sql);
                    }
                    Label3.Text = username;
                    // If neither pairing matched, filename is still the bare admin name with no
                    // ".txt". ReaderFileData then fails to find the file, shows "暂无消息" and leaves
                    // the text box empty.
                    TextBox1.Text = ReaderFileData(filename);
                }
                else if (Falgs == "views")
                {
                    Panel1.Visible = true;
                    Panel2.Visible = false;
                    Panel4.Visible = false;
                    // List mode binds the first page, or the page given by the iPage query value,
                    // through bind and datalistbind.
                    bind();
                }
                else if (Falgs == "edit")
                {
                    Panel1.Visible = false;
                    Panel2.Visible = false;
                    Panel4.Visible = true;
                    // The recipient list holds every admin except the viewer, so a message cannot
                    // be sent to oneself.
                    sql = "select yx_adminuser from YX_Manage where  yx_adminuser <> '"+yxadmin+"'";
                    ChangeHope.ChangHope_DB chp = new ChangeHope.ChangHope_DB();
                    DataSet ds;
                    ds = chp.Db_ds(sql, "YX_user");
                    if (ds.Tables["YX_user"].Rows.Count != 0)
                    {
                        for (int i = 0; i < ds.Tables["YX_user"].Rows.Count; i++)
                        {
                            DropDownList1.Items.Add(ds.Tables["YX_user"].Rows[i]["yx_adminuser"].ToString());
                        }
                    }
                }
                else if (Falgs == "del")
                { 
                    //清空存档记录其实并没有真正的清空 只是开始设为零,用文件写进空白的方式不管有没有文件都可以
                    sql = "select yx_adminuser,yx_lystat from YX_Manage where yx_id=" + id + "";
                    SqlDataReader dr = Exc_sql.Re_dr(sql);
                    if (dr.Read())
                    {
                        // The other admin's name, later used as the file suffix and as the @user
                        // parameter.
                        filename = dr["yx_adminuser"].ToString();
                    }
                    dr.Close();
                    //admin是发送者时清空发送的记录，是接收者时清空收到的记录
                    SqlCommand cmd = new SqlCommand("select count(0) from YX_LeaveMS where yx_senduser=@admin and yx_reluser=@user", Exc_sql.con);
                    cmd.Parameters.AddWithValue("@admin", yxadmin);
                    cmd.Parameters.AddWithValue("@user", filename);
                    // send is true when a row exists with the viewer as sender. For viewer "a" and
                    // other "b", the file is "asendb.txt" when send is true and "arelb.txt"
                    // otherwise, so only the viewer's own copy is blanked.
                    bool send = Convert.ToInt32(Exc_sql.YX_GetObj(cmd)) != 0;
                    filename = ProductCMS.Decrypt(Request.Cookies["adminlogin"]["yx_admin"]) + (send ? "send" : "rel") + filename + ".txt";
                    // delText opens its writer with append set to false, so the file is truncated,
                    // or created if absent, and then holds the empty string.
                    delText(filename, "");
                    //--------------------修改开始未0
                    cmd.CommandText = send ? "update YX_LeaveMS set yx_start=0 where yx_senduser=@admin and yx_reluser=@user" : "update YX_LeaveMS set yx_start=0 where yx_senduser=@user and yx_reluser=@admin";
                    Exc_sql.YX_ExecSql(cmd);
                    ChangeHope_fc.Show_Msg("记录清空", "YX_Leavemessage.aspx?Falg=views");
                }
            }
        }
        /// <summary>
        /// 创建文件 这里是上传有文件名字
        /// </summary>
        /// <param name="FilePathName"></param>
        /// <param name="WriteWord"></param>
        public void CreateNewText(String FilePathName, String WriteWord)
        {
            try
            {
                // FileMode.CreateNew throws IOException when the file already exists. The catch
                // then sends the user to the reply flow instead of overwriting an existing
                // conversation.
                FileStream fs = new FileStream(TextFilePath(filename), FileMode.CreateNew, FileAccess.ReadWrite);
                // Every helper uses Encoding.Default, the system code page, so text written here
                // reads back consistently through ReaderFileData.
                StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.Default);
                sw.Write(WriteWord);
                sw.Close();
                fs.Close();
            }
            catch (System.IO.IOException)
            {
                ChangeHope_fc.Show_Msg("消息已创建，请到回复里执行操作", "YX_Leavemessage.aspx?Falg=views");
            }
        }
        /// <summary>
        /// 用于第二次写入文件 
        /// </summary>
        /// <param name="FilePathName"></param>
        /// <param name="WriteWord"></param>
        public void ReWriteReadinnerText(String FilePathName, String WriteWord)
        {
            try
            {
                FileStream fs = new FileStream(TextFilePath(filename), FileMode.Open, FileAccess.ReadWrite);
                StreamReader sr = new StreamReader(fs, System.Text.Encoding.Default);
                // ReadToEnd leaves the shared FileStream positioned at its end, so the writer
                // below appends WriteWord after the existing text.
                String Str = sr.ReadToEnd();
                Str += WriteWord;
                StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.Default);
                sw.Write(WriteWord);
                sw.Close();
                sr.Close();
                fs.Close();
            }
            catch(System.IO.FileNotFoundException)
            {
                // Only a missing file is caught here; other IO errors propagate.
                ChangeHope_fc.Show_Msg("发送失败");
            }
        }
        /// <summary>
        /// 清空功能
        /// </summary>
        /// <param name="FilePathName"></param>
        /// <param name="WriteWord"></param>
        public void delText(String FilePathName, String WriteWord)
        {
            try
            {
                // With append set to false, the StreamWriter constructor creates or truncates the
                // file.
                StreamWriter sw = new StreamWriter(TextFilePath(filename), false, System.Text.Encoding.Default);
                sw.Write(WriteWord);
                sw.Close();
            }
            catch (System.IO.FileNotFoundException)
            {
                ChangeHope_fc.Show_Msg("暂无消息");
            }
        }
        /// <summary>
        /// 读取文件内容
        /// </summary>
        /// <param name="FilePathName"></param>
        /// <returns></returns>
        public string ReaderFileData(String FilePathName)
        {
            string r = "";
            try
            {
                // A missing file raises FileNotFoundException. The catch shows "暂无消息" and the
                // method returns the empty string.
                FileStream fs = new FileStream(TextFilePath(filename), FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(fs, System.Text.Encoding.Default);
                //写在客户端
                r = sr.ReadToEnd();
                sr.Close();
                fs.Close();
            }
            catch (System.IO.FileNotFoundException)
            {
                
                ChangeHope_fc.Show_Msg("暂无消息");
            }
            return r;
        }
        /// <summary>
        /// 判断文件夹是否存在
        /// </summary>
        /// <param name="FilePathName"></param>
        /// <returns></returns>
        public System.IO.DirectoryInfo checkValidSessionPath(string FilePathName)
        {
            try
            {
                // Building a DirectoryInfo does not touch the disk; whether the folder exists is
                // known only through its Exists property.
                System.IO.DirectoryInfo objFolder = new System.IO.DirectoryInfo(HttpContext.Current.Server.MapPath(FilePathName));
                return objFolder;
            }
            catch
            {
                throw;
            }
        }
        //绑定
        private void bind()
        {
            // Any exception during the query or binding is swallowed, which leaves the grid
            // unbound. Exc_sql is still closed in finally.
            try
            {
                Exc_sql.Open();
                // Joins each admin to every message row where that admin is sender or receiver,
                // across all conversations and not only the viewer's. DISTINCT runs over all four
                // columns, so an admin with one pending row (1) and one handled row (0) appears
                // twice.
                sql = "select distinct(m.yx_id),m.yx_adminuser,m.yx_stat,l.yx_start from YX_Manage as m inner join YX_LeaveMS as l on m.yx_adminuser=l.yx_senduser or m.yx_adminuser=l.yx_reluser where  m.yx_adminuser<>'"+yxadmin+"'";
                DataSet ds;
                ChangHope_DB db = new ChangHope_DB();
                ds = db.Db_ds(sql, "YX_LYsend");
                dg1.DataSource = datalistbind(ds);
                dg1.DataBind();
            }
            catch (Exception)
            {

            }
            finally
            {
                Exc_sql.Close();
            }
        }
        /// <summary>
        /// 绑定(有限控制记录)
        /// </summary>
        /// <param name="dst"></param>
        /// <returns></returns>
        private PagedDataSource datalistbind(DataSet dst)
        {
            PagedDataSource objpds = new PagedDataSource();
            // Paging is done in memory over the whole DataSet, 20 rows per page. With 45 rows
            // PageCount is 3, and iPage=3 shows rows 41 to 45 with "第3/3页".
            objpds.DataSource = dst.Tables[0].DefaultView;
            objpds.AllowPaging = true;
            objpds.PageSize = 20; 
            int page;
            if (Request["iPage"] != null)
            {
                // The iPage query value is one-based and defaults to 1. It is shifted to the
                // zero-based CurrentPageIndex below.
                page = Convert.ToInt32(Request["iPage"]);
            }
            else
            {
                page = 1;
            }
            objpds.CurrentPageIndex = page - 1;
            Label1.Text = "当前页：第" + page.ToString() + "/" + objpds.PageCount + "页";
            Label2.Text = "共有" + objpds.DataSourceCount + "条记录　" + objpds.PageSize + "/页";
            if (!objpds.IsFirstPage)
            {
                // The previous link is set only when a previous page exists. The first and last
                // links are always set.
                prev.NavigateUrl = Request.CurrentExecutionFilePath + "?Falg=views&iPage=" + (page - 1);
            }
            start.NavigateUrl = Request.CurrentExecutionFilePath +"?Falg=views&iPage=1";
            if (!objpds.IsLastPage)
            {
                next.NavigateUrl = Request.CurrentExecutionFilePath + "?Falg=views&ipage=" + (page + 1);

            }
             max.NavigateUrl = Request.CurrentExecutionFilePath + "?Falg=views&iPage=" + objpds.PageCount;
             // The page dropdown is filled only on first load, so postbacks keep the user's
             // selected page.
             if (!IsPostBack)
             {
                 for (int i = 1; i < objpds.PageCount + 1; i++)
                 {
                     //加载页数
                     iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
                 }
             }
            return objpds;
        }
        /// <summary>
        /// Runs when the page dropdown posts back. It repeats bind's query and paging, but takes
        /// the page number from iPage.SelectedValue instead of the query string.
        /// </summary>
        protected void sic(object sender, EventArgs e)
        {
            sql = "select distinct(m.yx_id),m.yx_adminuser,m.yx_stat,l.yx_start from YX_Manage as m inner join YX_LeaveMS as l on m.yx_adminuser=l.yx_senduser or m.yx_adminuser=l.yx_reluser where  m.yx_adminuser<>'"+yxadmin+"'";
            ChangHope_DB chp = new ChangHope_DB();
            DataSet ds = chp.Db_ds(sql, "loginfo");
            PagedDataSource objpds1 = new PagedDataSource();
            objpds1.DataSource = ds.Tables[0].DefaultView;
            objpds1.AllowPaging = true;
            objpds1.PageSize = 20;
            int page1;
            if (iPage.SelectedValue != null)
            {
                page1 = Convert.ToInt32(iPage.SelectedValue);
            }
            else
            {
                page1 = 1;
            }
            objpds1.CurrentPageIndex = page1 - 1;
            Label1.Text = "当前页：第" + page1.ToString() + "/" + objpds1.PageCount + "页";
            Label2.Text = "共有" + objpds1.DataSourceCount + "条记录　" + objpds1.PageSize + "/页";
            if (!objpds1.IsFirstPage)
            {
                prev.NavigateUrl = Request.CurrentExecutionFilePath + "?Falg=views&iPage=" + (page1 - 1);
            }
            start.NavigateUrl = Request.CurrentExecutionFilePath + "?Falg=views&iPage=1";
            if (!objpds1.IsLastPage)
            {
                next.NavigateUrl = Request.CurrentExecutionFilePath + "?Falg=views&ipage=" + (page1 + 1);

            }
            max.NavigateUrl = Request.CurrentExecutionFilePath + "?Falg=views&iPage=" + objpds1.PageCount;
            // sic runs only on postback, so this loop does not add items there, and the list built
            // on first load stays as it is.
            if (!IsPostBack)
            {
                for (int i = 1; i < objpds1.PageCount + 1; i++)
                {
                    //加载页数
                    iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
                }
            }
            // Binds directly here, without the empty catch used in bind, so query errors from this
            // handler propagate.
            dg1.DataSource = objpds1;
            dg1.DataBind();
        }
        protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Header and footer items have ItemIndex -1, so only data rows get the row colours.
            if (e.Item.ItemIndex == -1) return;
            e.Item.Attributes.Add("bgcolor", "#EFFFDA");
            e.Item.Attributes.Add("style", "cursor:hand");
            // The attribute name includes "=this.style.backgroundColor", so the rendered markup
            // becomes onMouseOver=this.style.backgroundColor="#EDEBEF", which is an inline colour
            // change on hover.
            e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
            e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
        }
        /// <summary>
        /// 设置消息通知
        /// </summary>
        /// <param name="stat"></param>
        public string setSatet (int stat)
        {
            string text = "";
            if (stat == 0)
            { text += "<span style=\"color:#cccccc\">"+"已处理"; }
            else
            { text += "<span style=\"color:Red\">"+"未处理"; }
            text += "</span>";
            return text;
        }
        /// <summary>
        /// Maps yx_stat to a coloured label: only 1 renders grey 冻结, and every other value renders
        /// red 正常.
        /// </summary>
        public string setSatets(int stat)
        {
            string text = "";
            if (stat == 1)
            { text += "<span style=\"color:#cccccc\">" + "冻结"; }
            else
            { text += "<span style=\"color:Red\">" + "正常"; }
            text += "</span>";
            return text;
        }
        /// <summary>
        /// Sends a new message from the logged-in admin to the admin chosen in DropDownList1.
        /// </summary>
        protected void Button4_Click(object sender, EventArgs e)
        {
            if (Request.Cookies["adminlogin"] != null && Request.Cookies["adminlogin"]["yx_admin"] != null)
            {
                yxadmin = Request.Cookies["adminlogin"]["yx_admin"];

                yxadmin = ProductCMS.Decrypt(yxadmin);
               
                // Trim never returns null, so only the empty-string test decides whether the
                // message is rejected.
                if (TextBox2.Text.Trim() != null && TextBox2.Text.Trim() != "")
                {
                    filename = yxadmin + "send" + DropDownList1.SelectedValue + ".txt";
                    // The entry has the form "a：\n<text>\n<time>". Reply entries add a leading
                    // newline so they start on their own line.
                    context = yxadmin + "：\n" + TextBox2.Text.Trim() + "\n" + DateTime.Now;
                    
                    // The file field is set before each call. For "a" sending to "b", the same
                    // text goes to "asendb.txt" and then to "brela.txt".
                    CreateNewText(filename, context);
                    filename = DropDownList1.SelectedValue + "rel" + yxadmin+ ".txt";
                    CreateNewText(filename, context);
                    // Each successful send inserts a new pair row with yx_start=1, so it shows as
                    // 未处理 in the list.
                    sql = "Insert into YX_LeaveMS (yx_senduser,yx_reluser,yx_start)values('" + SqlText(yxadmin) + "','" + SqlText(DropDownList1.SelectedValue) + "',1)";
                    Exc_sql.YX_ExecSql(sql);

                    ChangeHope_fc.Show_Msg("发送成功", "YX_Leavemessage.aspx?Falg=views");
                }
                else { ChangeHope_fc.Show_Msg("不能发送空信息"); }
            }
            else { ChangeHope_fc.Show_Msg("登陆超时，将跳转到登陆!", db.System_Http() + "/admin/index.aspx"); }
        }
        /// <summary>
        /// Replies within the conversation opened in view mode. Label3 keeps the other admin's name
        /// across the postback.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            if (Request.Cookies["adminlogin"] != null && Request.Cookies["adminlogin"]["yx_admin"] != null)
            {
                yxadmin = Request.Cookies["adminlogin"]["yx_admin"];

                yxadmin = ProductCMS.Decrypt(yxadmin);
                if (TextBox14.Text.Trim() != null && TextBox14.Text.Trim() != "")
                {
                    string admin = "";
                    // Looks up the other admin's name from Label3 to confirm the account is still
                    // in YX_Manage before the pair rows are checked.
                    admin = Exc_sql.YX_GetObj("select yx_adminuser from YX_Manage where  yx_adminuser = '" + SqlText(Label3.Text) + "'").ToString();
                    if (Exc_sql.YX_Execint("select * from YX_LeaveMS where yx_senduser='" + SqlText(yxadmin) + "' and yx_reluser='" + SqlText(admin) + "'") != 0)
                    {
                        //yxadmin是发送者
                        context = "\n" + yxadmin + "：\n" + TextBox14.Text.Trim() + "\n" + DateTime.Now;
                        filename = yxadmin + "send" + Label3.Text + ".txt";
                        ReWriteReadinnerText(filename, context);
                        // The reply is appended to both copies: the viewer's "send" file and the
                        // other admin's matching "rel" file.
                        filename = Label3.Text + "rel" + yxadmin + ".txt";
                        ReWriteReadinnerText(filename, context);
                        // Replying also sets the pair's yx_start to 0 rather than marking it
                        // pending.
                        sql = "update YX_LeaveMS set yx_start=0 where yx_senduser='" + SqlText(yxadmin) + "' and yx_reluser='" + SqlText(Exc_sql.YX_GetObj("select yx_adminuser from YX_Manage where  yx_adminuser = '" + SqlText(Label3.Text) + "'").ToString()) + "'";
                        Exc_sql.YX_ExecSql(sql);
                    }
                    else if (Exc_sql.YX_Execint("select * from YX_LeaveMS where yx_senduser='" + SqlText(Exc_sql.YX_GetObj("select yx_adminuser from YX_Manage where  yx_adminuser = '" + SqlText(Label3.Text) + "'").ToString()) + "' and yx_reluser='" + SqlText(yxadmin) + "'") != 0)
                    {
                        //如果yxadmin是接收者
                        context = "\n" + yxadmin + "：\n" + TextBox14.Text.Trim() + "\n" + DateTime.Now;
                        // When the viewer is the receiver, the other admin's "send" file and the
                        // viewer's "rel" file are the two copies that get appended.
                        filename = Label3.Text + "send" + yxadmin  + ".txt";
                        ReWriteReadinnerText(filename, context);
                        filename = yxadmin + "rel" + Label3.Text + ".txt";
                        ReWriteReadinnerText(filename, context);
                        sql = "update YX_LeaveMS set yx_start=0 where yx_senduser='" + SqlText(Exc_sql.YX_GetObj("select yx_adminuser from YX_Manage where  yx_adminuser = '" + SqlText(Label3.Text) + "'").ToString()) + "' and yx_reluser='" + SqlText(yxadmin) + "'";
                        Exc_sql.YX_ExecSql(sql);
                    }
                    ChangeHope_fc.Show_Msg("回复成功", "YX_Leavemessage.aspx?Falg=views");
                }
                else { ChangeHope_fc.Show_Msg("不能发送空信息"); }
            }
            else { ChangeHope_fc.Show_Msg("登陆超时，将跳转到登陆!", db.System_Http() + "/admin/index.aspx"); }
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles single quotes for use inside quoted SQL literals, so O'Brien becomes
            // O''Brien. A null value becomes the empty string.
            return value == null ? "" : value.Replace("'", "''");
        }
        /// <summary>
        /// 取得ServerTXT目录下消息文件的完整路径
        /// </summary>
        private static string TextFilePath(string name)
        {
            // Resolves the ServerTXT folder two levels above the page and ensures it ends with
            // exactly one separator. The prefix test below then cannot match a sibling folder such
            // as ServerTXT2.
            string baseDir = Path.GetFullPath(HttpContext.Current.Server.MapPath("..\\..\\ServerTXT\\")).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(Path.Combine(baseDir, name));
            // GetFullPath has already resolved any ".." segments in name, so a name that leads
            // outside ServerTXT fails this test and raises UnauthorizedAccessException.
            if (!full.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException();
            }
            return full;
        }
    }
