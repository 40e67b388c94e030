/*
 * Manages rows of YX_Store, each holding a name, money, ordinal and num, and reviews the YX_Shop
 * rows that point at a store row through YX_Shopdj. Page_Load reads the falg query value on the
 * first request only. It then either toggles the visibility of P1 to P4 and binds a grid, or at
 * once deletes a store row or approves a shop. Approving checks the user's YX_UserInfo balance
 * against the store row's yx_money, deducts that money, and sets the shop's yx_endtime to now plus
 * its yx_daytime days. Both grids page 20 rows at a time through PagedDataSource. Nearly all
 * database work goes through the shared Exc_sql, which each method opens and closes in a finally
 * block.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class Admin_YX_SitModel_YX_RankStore : System.Web.UI.Page
{
    /// <summary>
    /// Request values copied in Page_Load on every request, postbacks included; sql is scratch text
    /// reused by every query, and But_check_Click overwrites id and dj per shop.
    /// </summary>
    private string sql = "", falg = "", name = "", id = "", money = "", djstart = "", dj = "";
    /// <summary>
    /// One helper instance per page object; methods open it before queries and close it in finally,
    /// so calls must not nest across methods.
    /// </summary>
    private DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
    /// <summary>
    /// Filled from the xuehao and num query values, or from text boxes in the add and edit
    /// handlers.
    /// </summary>
    private int ordinal,num;
    private int daynum;
    /// <summary>
    /// fee is a store row's yx_money and balance a user's yx_money; an approval or renewal happens
    /// only when balance &gt;= fee.
    /// </summary>
    private double fee, balance;
    private DateTime date;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Query values are read on postbacks too, so the edit handler still sees YX_MID from the
        // URL the edit form was opened with.
        falg = System.Web.HttpContext.Current.Request["falg"];      
        id = HttpContext.Current.Request["YX_MID"];
        name = HttpContext.Current.Request["names"];
        money = HttpContext.Current.Request["moneys"];
        // Convert.ToInt32 turns a missing value (null) into 0 but throws FormatException on
        // non-numeric text, which ends the request.
        ordinal = Convert.ToInt32(HttpContext.Current.Request["xuehao"]);
        num = Convert.ToInt32(HttpContext.Current.Request["num"]);
        if (!IsPostBack)
        {

            // Each falg value keeps exactly one of P1 to P4 visible; "del" and "start" change no
            // visibility and only act and show a message.
            if (falg == "mager")
            {
                P3.Visible = true;
                P2.Visible = false;
                P1.Visible = false;
                P4.Visible = false;

                bind();
            }
            else if (falg == "add")
            {
                P3.Visible = false;
                P2.Visible = true;
                P1.Visible = false;
                P4.Visible = false;
            }
            else if (falg == "edit")
            {
                P3.Visible = false;
                P2.Visible = false;
                P1.Visible = true;
                P4.Visible = false;
                // The edit form is prefilled from the query string, so names and moneys must be
                // present; calling ToString on a missing (null) value throws.
                Text_dls.Text = name.ToString();
                Text_Jes.Text = money.ToString();
                Text_sxs.Text = ordinal.ToString();
                Text_nums.Text = num.ToString();
            }
            else if (falg == "check")
            {
                binds();
                P3.Visible = false;
                P2.Visible = false;
                P1.Visible = false;
                P4.Visible = true;
            }
            else if (falg == "del")
            {
                // id goes into SQL text below, so it must parse as a whole number first.
                if (!IsNumber(id))
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("操作失败");
                    return;
                }
                // A store row is still in use while any YX_Shop row has YX_Shopdj equal to its id;
                // deletion is refused in that case.
                sql = "Select count(0) from YX_Shop where YX_Shopdj=" + id;
                int n = Exc_sql.YX_Execint(sql);
                if (n > 0)
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("还存在该等级的会员\\n请先删除该等级的会员在删除该等级", "?");
                }
                else
                {
                    try
                    {
                        // Id "0" is the default row and is never deleted; for example a link with
                        // YX_MID=0 only shows a message.
                        if (id != "0")
                        {
                            Exc_sql.Open();
                            sql = "delete from YX_Store where yx_id=" + id + "";
                            Exc_sql.YX_ExecSql(sql);
                            DrabeTra.DrabeTra_fc.Show_Msg("删除成功", "?");
                        }
                        else
                        {
                            DrabeTra.DrabeTra_fc.Show_Msg("不能删除默认值", "?");
                        }
                    }
                    catch (Exception error)
                    {
                        DrabeTra.DrabeTra_fc.Show_Msg("操作失败");
                    }
                    finally { Exc_sql.Close(); }
                }
            }
            else if (falg == "start")
            {
                // djstart is the shop's current state as passed in the link; "0" means already
                // approved, matching Set_ZT, so nothing is charged twice from the link.
                djstart = System.Web.HttpContext.Current.Request["djstart"];
                dj = System.Web.HttpContext.Current.Request["dj"];
                if (djstart == "0")
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("已审核");
                }
                else
                {
                    try
                    {
                        // Both values are concatenated into SQL below, so both must parse as whole
                        // numbers.
                        if (!IsNumber(dj) || !IsNumber(id))
                        {
                            DrabeTra.DrabeTra_fc.Show_Msg("操作失败");
                            return;
                        }
                        Exc_sql.Open();
                        // dj is the store row id used to price the approval, and id is the user id
                        // here, not a shop id.
                        sql = "select yx_money from YX_Store where yx_id=" + dj + "";
                        fee = Convert.ToDouble(Exc_sql.YX_GetObj(sql).ToString());
                        sql = "select yx_money from YX_UserInfo where yx_userid=" + id + "";
                        balance = Convert.ToDouble(Exc_sql.YX_GetObj(sql).ToString());
                        // Example: fee 50 and balance 80 give approval, an end time of now plus
                        // yx_daytime days, and a new balance of 30; with balance 40 only a message
                        // is shown and nothing changes.
                        if (balance >= fee)
                        {
                            sql = "select yx_daytime from YX_Shop where YX_shopuserID=" + id + "";
                            daynum = Exc_sql.YX_Execint(sql);
                            // The WHERE clause matches on user id, so every YX_Shop row of that
                            // user is approved and given the same end time.
                            sql = "update YX_Shop set yx_shopdjstart=0,yx_endtime='" + DateTime.Now.AddDays(daynum) + "' where YX_shopuserID=" + id + "";
                            Exc_sql.YX_ExecSql(sql);
                            sql = "update YX_UserInfo set yx_money =yx_money-" + fee + " where yx_userid=" + id + "";
                            Exc_sql.YX_ExecSql(sql);
                            DrabeTra.DrabeTra_fc.Show_Msg("审核成功", "?falg=check");
                        }
                        else
                        {
                            DrabeTra.DrabeTra_fc.Show_Msg("该帐户余额不足");
                        }
                    }
                    catch (Exception error)
                    {
                        DrabeTra.DrabeTra_fc.Show_Msg("操作失败");
                    }
                    finally { Exc_sql.Close(); }
                }

            }
            else if (falg == null || falg == "")
            {
                P3.Visible = true;
                P2.Visible = false;
                P1.Visible = false;
                P4.Visible = false;
                bind();
            }
        }
    }
    /// <summary>
    /// Uses long.TryParse with default integer rules, so "12", "-3" and " 7 " pass, while "1.5", ""
    /// and null fail.
    /// </summary>
    private static bool IsNumber(string value)
    {
        long n;
        return long.TryParse(value, out n);
    }
    /// <summary>
    /// Every comma-separated part must pass IsNumber: "3,5" passes, "3,,5" and "3," fail on their
    /// empty part, and null fails at once.
    /// </summary>
    private static bool IsNumberList(string value)
    {
        if (value == null)
        {
            return false;
        }
        foreach (string part in value.Split(','))
        {
            if (!IsNumber(part))
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Returns the yx_name of the store row with this id; any exception during the lookup is
    /// swallowed and the empty string is returned.
    /// </summary>
    public string Set_DJ(int DJ)
    {
        string str = "";
        try
        {
            Exc_sql.Open();
            sql = "select yx_name from YX_Store where yx_id=" + DJ + "";
            str = Exc_sql.YX_GetObj(sql).ToString();
        }
        catch (Exception err) { }
        finally { Exc_sql.Close(); }
        return str;
    }
    /// <summary>
    /// Same pattern as Set_DJ but returns the row's yx_num, or the empty string on any exception.
    /// </summary>
    public string Set_SL(int dj)
    {
        string str = "";
        try
        {
            Exc_sql.Open();
            sql = "select yx_num from YX_Store where yx_id=" + dj + "";
            str = Exc_sql.YX_GetObj(sql).ToString();
        }
        catch (Exception err) { }
        finally { Exc_sql.Close(); }
        return str;
    }
    /// <summary>
    /// 0 is the approved state written by the approval code, shown in red; every other value gets
    /// the plain unapproved label.
    /// </summary>
    public string Set_ZT(int zt)
    {
        string str = "";
        if (zt == 0)
        {
            str = "<font color=red>审核</font>";
        }
        else
        {
            str = "未审核";
        }
        return str;
    }

    /// <summary>
    /// Only 1 maps to the plain label; every other value, including 0, gets the red label.
    /// </summary>
    public string Set_MS(int ms)
    {
        string str = "";
        if (ms == 1)
        {
            str = "申请";
        }
        else
        {
            str = "<font color=red>自助</font>";
        }
        return str;
    }
    /// <summary>
    /// ItemIndex is -1 for header and footer items, so only data rows get colors; the attribute
    /// name already holds "onMouseOver=this.style.backgroundColor", so rendering name="value"
    /// produces a working inline handler that sets the color.
    /// </summary>
    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        if (e.Item.ItemIndex == -1) return;
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }
    /// <summary>
    /// Same row styling as dg1_ItemDataBound, applied to dg2.
    /// </summary>
    protected void dg2_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        if (e.Item.ItemIndex == -1) return;
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }

    /// <summary>
    /// Lists every store row by ordinal; when the table is empty the grid and the pager labels are
    /// left untouched.
    /// </summary>
    public void bind()
    {
        sql = "select * from YX_Store order by YX_Ordinal asc";
        dg1.Dispose();
        Exc_sql.Open();
        try
        {
            SqlDataAdapter sda = new SqlDataAdapter(sql, Exc_sql.con);
            DataSet ds = new DataSet();
            sda.Fill(ds);
            if (ds.Tables[0].Rows.Count != 0)
            {
                dg1.DataSource = datalistbind(ds.Tables[0]);
                dg1.DataBind();
            }
        }
        finally { Exc_sql.Close(); }
    }
    /// <summary>
    /// Stat picks the filter: load is yx_shopdjstart 0, unload is 1, ato is yx_shopms 0, cal is 1,
    /// old is yx_endtime already passed, and any other value shows all; every filter leaves out
    /// rows whose YX_shopdj is 0.
    /// </summary>
    public void binds()
    {
        switch (Request["Stat"])
        {
            case "load":
                sql = "select * from YX_Shop where YX_shopdj<>0 and yx_shopdjstart=0  order by YX_ShopID desc";

                break;
            case "unload":
                sql = "select * from YX_Shop where YX_shopdj<>0 and yx_shopdjstart=1 order by YX_ShopID desc";
                break;
            case "ato":
                sql = "select * from YX_Shop where YX_shopdj<>0 and yx_shopms=0 order by YX_ShopID desc";
                break;
            case "cal":
                sql = "select * from YX_Shop where YX_shopdj<>0 and yx_shopms=1 order by YX_ShopID desc";
                break;
            case "old":
                // The current time is written into the SQL as text in the server's date format for
                // the database to compare with yx_endtime.
                sql = "select * from YX_Shop where YX_shopdj<>0 and yx_endtime<='" + DateTime.Now + "' order by YX_ShopID desc";
                break;
            default:
                sql = "select * from YX_Shop  where YX_shopdj<>0 order by YX_shopid desc";
                break;
        }
        dg2.Dispose();
        Exc_sql.Open();
        try
        {
            SqlDataAdapter sda = new SqlDataAdapter(sql, Exc_sql.con);
            DataSet ds = new DataSet();
            sda.Fill(ds);
            if (ds.Tables[0].Rows.Count != 0)
            {
                dg2.DataSource = datalistbinds(ds.Tables[0]);
                dg2.DataBind();
            }
        }
        finally { Exc_sql.Close(); }
    }
    /// <summary>
    /// Wraps the table in a 20-row page chosen by the iPage query value. Example: 45 rows give
    /// PageCount 3, iPage=2 gives CurrentPageIndex 1, and iPage=9 is clamped to page 3; non-numeric
    /// iPage text throws in Convert.ToInt32.
    /// </summary>
    private PagedDataSource datalistbind(DataTable dt)
    {
        PagedDataSource objPds = new PagedDataSource();
        objPds.DataSource = dt.DefaultView;
        objPds.AllowPaging = true;
        objPds.PageSize = 20;
        int iPageIndex;
        // Without an iPage parameter the first page is shown, and past the last page the last.
        if (Request["iPage"] != null && Convert.ToInt32(Request["iPage"]) <= objPds.PageCount)
        {
            iPageIndex = Convert.ToInt32(Request["iPage"]);
        }
        else if (Convert.ToInt32(Request["iPage"]) > objPds.PageCount)
        {
            iPageIndex = objPds.PageCount;
        }
        else
        {
            iPageIndex = 1;
        }
        // PagedDataSource counts pages from 0 while the URL and labels count from 1.
        objPds.CurrentPageIndex = iPageIndex - 1;
        this.Label1.Text = "当前：" + iPageIndex.ToString() + "/" + objPds.PageCount + "页";
        this.Label2.Text = "共有   " + objPds.DataSourceCount + "   记录　" + objPds.PageSize + "/页";
        if (objPds.IsFirstPage == false)
        {
            // Links are only set when a neighbouring page exists; otherwise they keep the
            // NavigateUrl from markup.
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (iPageIndex - 1);
        }
        this.start.NavigateUrl = this.Request.CurrentExecutionFilePath + "?iPage=1";
        if (objPds.IsLastPage == false)
        {
            // The lower-case "ipage" still works, because ASP.NET query-string lookups ignore
            // case.
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (iPageIndex + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + objPds.PageCount;
        // Adds one item per page, values 1 through PageCount, appended after any items already in
        // the list.
        for (int i = 1; i < objPds.PageCount + 1; i++)
        {
            iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
        }
        return objPds;
    }

    /// <summary>
    /// Same paging as datalistbind but for dg2 with the iPages value; every link repeats falg=check
    /// and the current Stat, so the next request reopens the review view with the same filter.
    /// </summary>
    private PagedDataSource datalistbinds(DataTable dt)
    {
        PagedDataSource objPds = new PagedDataSource();
        objPds.DataSource = dt.DefaultView;
        objPds.AllowPaging = true;
        objPds.PageSize = 20;
        int iPageIndex;
        if (Request["iPages"] != null && Convert.ToInt32(Request["iPages"]) <= objPds.PageCount)
        {
            iPageIndex = Convert.ToInt32(Request["iPages"]);
        }
        else if (Convert.ToInt32(Request["iPages"]) > objPds.PageCount)
        {
            iPageIndex = objPds.PageCount;
        }
        else
        {
            iPageIndex = 1;
        }
        objPds.CurrentPageIndex = iPageIndex - 1;
        this.Label3.Text = "当前：" + iPageIndex.ToString() + "/" + objPds.PageCount + "页";
        this.Label4.Text = "共有   " + objPds.DataSourceCount + "   记录　" + objPds.PageSize + "/页";
        if (objPds.IsFirstPage == false)
        {
            prevs.NavigateUrl = Request.CurrentExecutionFilePath + "?falg=check&Stat=" + Request["Stat"] + "&iPages=" + (iPageIndex - 1);
        }
        this.starts.NavigateUrl = this.Request.CurrentExecutionFilePath + "?falg=check&Stat=" + Request["Stat"] + "&iPages=1";
        if (objPds.IsLastPage == false)
        {
            nexts.NavigateUrl = Request.CurrentExecutionFilePath + "?falg=check&Stat=" + Request["Stat"] + "&ipages=" + (iPageIndex + 1);
        }
        maxs.NavigateUrl = Request.CurrentExecutionFilePath + "?falg=check&Stat=" + Request["Stat"] + "&iPages=" + objPds.PageCount;
        for (int i = 1; i < objPds.PageCount + 1; i++)
        {
            iPages.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
        }
        return objPds;
    }


    /// <summary>
    /// Rebuilds the dg1 page on a postback, when Page_Load binds nothing. It queries through
    /// DrabeTra.SolsaLio_DB into a table named tab2 instead of using Exc_sql, and takes the page
    /// number from the iPage selection.
    /// </summary>
    protected void sic(object sender, EventArgs e)
    {
        sql = "select * from YX_Store order by YX_Ordinal asc";
        DrabeTra.SolsaLio_DB DB = new DrabeTra.SolsaLio_DB();

        DataSet ds = DB.Db_ds(sql, "tab2");

        PagedDataSource objPds = new PagedDataSource();
        objPds.DataSource = ds.Tables["tab2"].DefaultView;
        objPds.AllowPaging = true;
        objPds.PageSize = 20;
        int iPageIndex;
        if (iPage.SelectedValue != null)
        {
            iPageIndex = Convert.ToInt32(iPage.SelectedValue);
        }
        else
        {
            iPageIndex = 1;
        }
        objPds.CurrentPageIndex = iPageIndex - 1;
        this.Label1.Text = "当前：" + iPageIndex.ToString() + "/" + objPds.PageCount + "页";
        this.Label2.Text = "共有   " + objPds.DataSourceCount + "   记录　" + objPds.PageSize + "/页";
        if (objPds.IsFirstPage == false)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (iPageIndex - 1);
        }
        this.start.NavigateUrl = this.Request.CurrentExecutionFilePath + "?iPage=1";
        if (objPds.IsLastPage == false)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (iPageIndex + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + objPds.PageCount;
        // Items are added only outside postbacks, so the list keeps the entries it already has
        // when this runs on a postback.
        if (!IsPostBack)
        {
            for (int i = 1; i < objPds.PageCount; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        dg1.DataSource = objPds;
        dg1.DataBind();
    }

    /// <summary>
    /// Postback counterpart of binds and datalistbinds for dg2: the same Stat filters, the table
    /// named tab, and the page number from the iPages selection.
    /// </summary>
    protected void sics(object sender, EventArgs e)
    {
        switch (Request["Stat"])
        {
            case "load":
                sql = "select * from YX_Shop where YX_shopdj<>0 and yx_shopdjstart=0  order by YX_ShopID desc";
                break;
            case "unload":
                sql = "select * from YX_Shop where YX_shopdj<>0 and yx_shopdjstart=1 order by YX_ShopID desc";
                break;
            case "ato":
                sql = "select * from YX_Shop where YX_shopdj<>0 and yx_shopms=0 order by YX_ShopID desc";
                break;
            case "cal":
                sql = "select * from YX_Shop where YX_shopdj<>0 and yx_shopms=1 order by YX_ShopID desc";
                break;
            case "old":
                sql = "select * from YX_Shop where YX_shopdj<>0 and yx_endtime<='" + DateTime.Now + "' order by YX_ShopID desc";
                break;
            default:
                sql = "select * from YX_Shop  where YX_shopdj<>0 order by YX_shopid desc";
                break;
        }
        DrabeTra.SolsaLio_DB DB = new DrabeTra.SolsaLio_DB();

        DataSet ds = DB.Db_ds(sql, "tab");

        PagedDataSource objPds = new PagedDataSource();
        objPds.DataSource = ds.Tables["tab"].DefaultView;
        objPds.AllowPaging = true;
        objPds.PageSize = 20;
        int iPageIndex;
        if (iPages.SelectedValue != null)
        {

            iPageIndex = Convert.ToInt32(iPages.SelectedValue);
        }
        else
        {
            iPageIndex = 1;
        }
        objPds.CurrentPageIndex = iPageIndex - 1;
        this.Label3.Text = "当前：" + iPageIndex.ToString() + "/" + objPds.PageCount + "页";
        this.Label4.Text = "共有   " + objPds.DataSourceCount + "   记录　" + objPds.PageSize + "/页";
        if (objPds.IsFirstPage == false)
        {
            prevs.NavigateUrl = Request.CurrentExecutionFilePath + "?falg=check&Stat=" + Request["Stat"] + "&iPages=" + (iPageIndex - 1);
        }
        this.starts.NavigateUrl = this.Request.CurrentExecutionFilePath + "?falg=check&Stat=" + Request["Stat"] + "&iPages=1";
        if (objPds.IsLastPage == false)
        {
            nexts.NavigateUrl = Request.CurrentExecutionFilePath + "?falg=check&Stat=" + Request["Stat"] + "&ipages=" + (iPageIndex + 1);
        }
        maxs.NavigateUrl = Request.CurrentExecutionFilePath + "?falg=check&Stat=" + Request["Stat"] + "&iPages=" + objPds.PageCount;
        if (!IsPostBack)
        {
            for (int i = 1; i < objPds.PageCount; i++)
            {
                iPages.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        dg2.DataSource = objPds;
        dg2.DataBind();
    }
    /// <summary>
    /// Trims, cuts to maxlength characters, drops double quotes, angle brackets and spaces, then
    /// removes single quotes. Example: a "b"&lt;c&gt; 'd' becomes abcd; null or empty input gives
    /// "".
    /// </summary>
    private string ClearInputString(string inputstring, int maxlength)
    {
        StringBuilder sb = new StringBuilder();

        if (inputstring != null && inputstring != String.Empty)
        {
            inputstring = inputstring.Trim();

            if (inputstring.Length > maxlength)
                inputstring = inputstring.Substring(0, maxlength);

            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case '"':
                        sb.Append("");
                        break;
                    case '>':
                        sb.Append("");
                        break;
                    case '<':
                        sb.Append("");
                        break;
                    case ' ':
                        sb.Append("");
                        break;
                    default:
                        sb.Append(inputstring[i]);
                        break;
                }

            }
            sb.Replace("'", "");



        }
        return sb.ToString();
    }
    /// <summary>
    /// Adds a store row from the add form; a parse failure in any field jumps to the catch, which
    /// shows the format message and inserts nothing.
    /// </summary>
    protected void But_add_Click(object sender, EventArgs e)
    {
        name = "";
        money = "";
        try
        {
            Exc_sql.Open();
            // Passing the text's own length as maxlength means nothing is cut, only cleaned.
            name = ClearInputString(YX_Dl.Text.Trim(), YX_Dl.Text.Trim().Length);
            // Parsing and reprinting normalizes the amount, for example "12.50" becomes "12.5"
            // before it goes into the SQL.
            money = Convert.ToDouble(YX_Je.Text.Trim()).ToString();
            ordinal = Convert.ToInt32(Text_sx.Text.Trim());
            num = Convert.ToInt32(Text_num.Text.Trim());
            // YX_Ordinal must be unique among store rows, so the insert runs only when no row
            // already has this ordinal.
            sql = "select count(0) from YX_Store where YX_Ordinal=" + ordinal + "";
            if (Exc_sql.YX_Execint(sql) == 0)
            {
                sql = "insert into YX_Store(yx_name,yx_money,YX_Ordinal,YX_Num)values('" + name + "'," + money + "," + ordinal + "," + num + ")";
                Exc_sql.YX_ExecSql(sql);
                DrabeTra.DrabeTra_fc.Show_Msg("添加成功");
            }
            else
            {
                DrabeTra.DrabeTra_fc.Show_Msg("店铺优先级已存在");
            }

        }
        catch (Exception err) { DrabeTra.DrabeTra_fc.Show_Msg("请注意各项格式"); }
        finally { Exc_sql.Close(); }
    }
    /// <summary>
    /// Updates the store row named by YX_MID in the URL, keeping YX_Ordinal unique across rows.
    /// </summary>
    protected void But_edit_Click(object sender, EventArgs e)
    {
        try
        {
            Exc_sql.Open();
            if (!IsNumber(id))
            {
                DrabeTra.DrabeTra_fc.Show_Msg("操作失败");
                return;
            }
            name = ClearInputString(Text_dls.Text.Trim(), Text_dls.Text.Trim().Length);
            money = Convert.ToDouble(Text_Jes.Text.Trim()).ToString();
            ordinal = Convert.ToInt32(Text_sxs.Text.Trim());
            num = Convert.ToInt32(Text_nums.Text.Trim());
            sql = "select YX_Ordinal from YX_Store where yx_id=" + id + "";
            // An unchanged ordinal can be saved directly. Example: row 7 has ordinal 3 and the
            // others have 1 and 2; saving 3 updates directly, 5 passes the count check, and 2 is
            // refused.
            if (Exc_sql.YX_Execint(sql) == ordinal)
            {
                sql = "update YX_Store set yx_name='" + name + "',yx_money=" + money + ",YX_Ordinal=" + ordinal + ",YX_Num=" + num + " where yx_id=" + id + "";
                Exc_sql.YX_ExecSql(sql);
                DrabeTra.DrabeTra_fc.Show_Msg("修改成功");
            }
            else
            {
                sql = "select count(0) from YX_Store where YX_Ordinal=" + ordinal + "";
                if (Exc_sql.YX_Execint(sql) == 0)
                {
                    sql = "update YX_Store set yx_name='" + name + "',yx_money=" + money + ",YX_Ordinal=" + ordinal + ",YX_Num=" + num + " where yx_id=" + id + "";
                    Exc_sql.YX_ExecSql(sql);
                    DrabeTra.DrabeTra_fc.Show_Msg("修改成功");
                }
                else
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("店铺优先级已存在");
                }
            }

        }
        catch (Exception err) { DrabeTra.DrabeTra_fc.Show_Msg("操作失败"); }
        finally { Exc_sql.Close(); }
    }

    /// <summary>
    /// Deletes every checked store row in one statement, after all checks pass.
    /// </summary>
    protected void But_del_Click(object sender, EventArgs e)
    {
        try
        {
            Exc_sql.Open();
            // Several posted fields named yx_id arrive as one comma-joined string, for example
            // "4,6".
            string ids = System.Web.HttpContext.Current.Request.Form["yx_id"];
            if (!IsNumberList(ids))
            {
                DrabeTra.DrabeTra_fc.Show_Msg("操作失败");
                return;
            }
            // As in the single delete, the default tier 0 and a tier still used by a shop are kept.
            SqlCommand cmd = new SqlCommand("select count(0) from YX_Shop where YX_Shopdj=@dj", Exc_sql.con);
            cmd.Parameters.Add("@dj", SqlDbType.Int);
            // The parameterized count command is reused with only the value swapped; the first id
            // that fails stops the loop, so one bad id blocks the whole batch.
            foreach (string part in ids.Split(','))
            {
                cmd.Parameters["@dj"].Value = Convert.ToInt32(part);
                if (Convert.ToInt32(part) == 0)
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("不能删除默认值", "?");
                    return;
                }
                if (Convert.ToInt32(Exc_sql.YX_GetObj(cmd)) > 0)
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("还存在该等级的会员\\n请先删除该等级的会员在删除该等级", "?");
                    return;
                }
            }
            // IsNumberList has already limited ids to numbers and commas, which makes up the IN
            // list.
            sql = "delete from YX_Store where yx_id in(" + ids + ")";
            Exc_sql.YX_ExecSql(sql);
            DrabeTra.DrabeTra_fc.Show_Msg("操作成功", "?");
        }
        catch (Exception err) { DrabeTra.DrabeTra_fc.Show_Msg("操作失败"); }
        finally { Exc_sql.Close(); }

    }

    /// <summary>
    /// Works on the shop ids checked in the posted YX_CH fields; DropD_type picks one of three
    /// batch modes, and an unknown mode does nothing.
    /// </summary>
    protected void But_check_Click(object sender, EventArgs e)
    {
        string ids = System.Web.HttpContext.Current.Request.Form["YX_CH"];
        if (ids != "" && ids != null)
        {
            if (!IsNumberList(ids))
            {
                DrabeTra.DrabeTra_fc.Show_Msg("操作失败");
                return;
            }
            string[] sArray = ids.Split(',');
            if (DropD_type.SelectedValue == "0")
            {
                try
                {
                    Exc_sql.Open();
                    for (int i = 0; i < sArray.Length; i++)
                    {
                        // Mode 0 approves: every selected shop whose yx_shopdjstart lookup does
                        // not yield "0" is priced and charged like the "start" branch of
                        // Page_Load; shops with too little balance are skipped without a message.
                        if (Convert.ToString(Exc_sql.YX_GetObj("select YX_Shopdjstart from YX_Shop where yx_shopdj<>0 and yx_shopid="+ sArray[i] +"")) !="0")
                        {
                            sql = "select YX_Shopdj from YX_Shop where yx_shopid=" + sArray[i] + "";
                            dj = Exc_sql.YX_GetObj(sql).ToString();
                            sql = "select YX_SHOPUserID from YX_Shop where yx_shopid=" + sArray[i] + "";
                            // id now holds the shop's user id, which both updates below match on.
                            id = Exc_sql.YX_GetObj(sql).ToString();
                            sql = "select yx_money from YX_Store where yx_id=" + dj + "";
                            fee = Convert.ToDouble(Exc_sql.YX_GetObj(sql).ToString());
                            sql = "select yx_money from YX_UserInfo where yx_userid=" + id + "";
                            balance = Convert.ToDouble(Exc_sql.YX_GetObj(sql).ToString());
                            if (balance >= fee)
                            {
                                sql = "select yx_daytime from YX_Shop where YX_shopuserID=" + id + "";
                                daynum = Exc_sql.YX_Execint(sql);
                                sql = "update YX_Shop set yx_shopdjstart=0,yx_endtime='" + DateTime.Now.AddDays(daynum) + "' where YX_shopuserID=" + id + "";
                                Exc_sql.YX_ExecSql(sql);
                                sql = "update YX_UserInfo set yx_money =yx_money-" + fee + " where yx_userid=" + id + "";
                                Exc_sql.YX_ExecSql(sql);
                            }
                        }
                    }
                    DrabeTra.DrabeTra_fc.Show_Msg("自动筛选操作完成", "?falg=check");
                }
                catch (Exception error)
                {
                    // The full exception text, stack trace included, is shown in the message.
                    DrabeTra.DrabeTra_fc.Show_Msg(error.ToString());
                }
                finally { Exc_sql.Close(); }
            }
            else if (DropD_type.SelectedValue == "1")
            {
                try
                {
                    Exc_sql.Open();
                    for (int i = 0; i < sArray.Length; i++)
                    {
                        // Mode 1 renews expired shops whose yx_shopms is "0". Every selected shop
                        // whose lookup does not yield "0", including one the WHERE clause filters
                        // out as not yet expired, goes to the else branch.
                        if (Convert.ToString(Exc_sql.YX_GetObj("select yx_shopms from YX_Shop where yx_shopdj<>0 and yx_endtime<='" + DateTime.Now + "' and yx_shopid=" + sArray[i] + "")) == "0")
                        {
                            sql = "select YX_Shopdj from YX_Shop where yx_shopid=" + sArray[i] + "";
                            dj = Exc_sql.YX_GetObj(sql).ToString();
                            sql = "select YX_SHOPUserID from YX_Shop where yx_shopid=" + sArray[i] + "";
                            id = Exc_sql.YX_GetObj(sql).ToString();
                            sql = "select yx_money from YX_Store where yx_id=" + dj + "";
                            fee = Convert.ToDouble(Exc_sql.YX_GetObj(sql).ToString());
                            sql = "select yx_money from YX_UserInfo where yx_userid=" + id + "";
                            balance = Convert.ToDouble(Exc_sql.YX_GetObj(sql).ToString());
                            if (balance >= fee)
                            {
                                sql = "select yx_daytime from YX_Shop where YX_shopuserID=" + id + "";
                                daynum = Exc_sql.YX_Execint(sql);

                                // Renewal moves the end time only and leaves yx_shopdjstart as it
                                // is.
                                sql = "update YX_Shop set yx_endtime='" + DateTime.Now.AddDays(daynum) + "' where YX_shopuserID=" + id + "";
                                Exc_sql.YX_ExecSql(sql);

                                sql = "update YX_UserInfo set yx_money =yx_money-" + fee + " where yx_userid=" + id + "";
                                Exc_sql.YX_ExecSql(sql);
                            }
                        }
                        else
                        {
                            // Sets the shop's tier and day count to 0, which also removes it from
                            // every filter in binds.
                            sql = "update YX_Shop set YX_Shopdj=0,yx_daytime=0 where yx_shopid=" + sArray[i] + "";
                            Exc_sql.YX_ExecSql(sql);
                        }
                    }
                    DrabeTra.DrabeTra_fc.Show_Msg("自动筛选操作完成", "?falg=check");
                }
                catch (Exception error)
                {
                    DrabeTra.DrabeTra_fc.Show_Msg(error.ToString());
                }
                finally { Exc_sql.Close(); }

            }
            else if (DropD_type.SelectedValue == "2")
            {
                try
                {
                    Exc_sql.Open();
                    for (int i = 0; i < sArray.Length; i++)
                    {

                        // Mode 2 acts only on shops whose end time has passed; other selected
                        // shops are left unchanged.
                        if (Convert.ToString(Exc_sql.YX_GetObj("select yx_shopid from YX_Shop where YX_shopdj<>0 and yx_endtime<='" + DateTime.Now + "' and yx_shopid=" + sArray[i] + "")) != "")
                        {

                            // Expired shops with yx_shopms "0" are renewed when the balance covers
                            // the fee; other expired shops are set to tier 0, day count 0 and
                            // yx_shopms 0.
                            if (Exc_sql.YX_GetObj("select yx_shopms from YX_Shop where yx_shopdj<>0 and yx_shopid=" + sArray[i] + "").ToString() == "0")
                            {
                                sql = "select YX_Shopdj from YX_Shop where yx_shopid=" + sArray[i] + "";
                                dj = Exc_sql.YX_GetObj(sql).ToString();

                                sql = "select YX_SHOPUserID from YX_Shop where yx_shopid=" + sArray[i] + "";
                                id = Exc_sql.YX_GetObj(sql).ToString();

                                sql = "select yx_money from YX_Store where yx_id=" + dj + "";
                                fee = Convert.ToDouble(Exc_sql.YX_GetObj(sql).ToString());
                                sql = "select yx_money from YX_UserInfo where yx_userid=" + id + "";
                                balance = Convert.ToDouble(Exc_sql.YX_GetObj(sql).ToString());
                                if (balance >= fee)
                                {
                                    sql = "select yx_daytime from YX_Shop where YX_shopuserID=" + id + "";
                                    daynum = Exc_sql.YX_Execint(sql);
                                    sql = "update YX_Shop set yx_endtime='" + DateTime.Now.AddDays(daynum) + "' where YX_shopuserID=" + id + "";
                                    Exc_sql.YX_ExecSql(sql);
                                    sql = "update YX_UserInfo set yx_money =yx_money-" + fee + " where yx_userid=" + id + "";
                                    Exc_sql.YX_ExecSql(sql);
                                }
                            }
                            else
                            {
                                sql = "update YX_Shop set YX_Shopdj=0,yx_daytime=0,yx_shopms=0 where yx_shopid=" + sArray[i] + "";
                                Exc_sql.YX_ExecSql(sql);
                            }
                        }
                    }
                    DrabeTra.DrabeTra_fc.Show_Msg("自动筛选操作完成", "?falg=check");
                }
                catch (Exception error)
                {
                    DrabeTra.DrabeTra_fc.Show_Msg(error.ToString());
                }
                finally { Exc_sql.Close(); }
            }
        }
        else
        {
            DrabeTra.DrabeTra_fc.Show_Msg("请选择要操作的项");
        }

    }
}
