/*
 * Rebuilds static product detail pages in batches from an admin form. Each button click picks a
 * set of YX_Product rows (an id range, every row, an add-time range, or rows whose yx_sstart is 0)
 * and passes that query to SetHtml. For each row, SetHtml loads the product through pro, queries
 * its orders or bids, seller, shop, brand, attributes and messages, and fills the "ShowProduct"
 * template's {$...$} tags. It then writes shops\ShowProduct_{id}.html. Progress is streamed to the
 * browser after every product by processBar. Most per-product values live in instance fields
 * shared by all steps and iterations, so only the fields reset at the top of the loop start empty
 * for each product.
 */
using System;
using System.IO;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using ChangeHope;
using CHP.Pages;
using System.Text;
using System.Diagnostics;

public partial class Admin_YX_SitModel_YX_ShopHtml : System.Web.UI.Page
{
    protected global::Admin_YX_CheckLogin chk1;
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

    /// <summary>
    /// TextBox1 and TextBox2 hold the start and end product ids for Button1. Button2 rebuilds every
    /// product, Button3 uses an add-time range, and Button4 rebuilds products whose yx_sstart is
    /// still 0.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox TextBox1;
    protected global::System.Web.UI.WebControls.TextBox TextBox2;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Button Button3;
    protected global::System.Web.UI.WebControls.Button Button2;
    protected global::System.Web.UI.WebControls.Button Button4;

    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::Admin_Admin_Btm chp1;
	private ArticleCMS Cms_Article=new ArticleCMS();
    ChangeHope_CMS Cms = new ChangeHope_CMS();
    ChangHope_Product pro = new ChangHope_Product();
    YX_sql exsql = new YX_sql();
    /// <summary>
    /// Shared query text. Button handlers put the selection query here, and SetHtml then reuses the
    /// field for its own statements. SetHtml reads its parameter, which shadows the field, so
    /// overwriting the field inside the loop does not change the rows being processed.
    /// </summary>
    string sql = "";
    string starttime = "";
    string endtime = "";
    /// <summary>
    /// Filled only by Button1_Click from the two text boxes. They default to 0 when parsing fails.
    /// </summary>
    int startid, endid;
    string Paths = "";
    /// <summary>
    /// Per-product display strings. These fields keep their values between loop iterations unless
    /// they are reset at the top of the loop or reassigned on every path.
    /// </summary>
    string proname1, probm, prodw, prowht, procon,  YX_Bpic, YX_Spic, prospric,
        proxxcon, prodzpric, Dzstr, classname, Prokc,
        strgmfs, stryfdyf, strgmfspic, strsf, strcs, strbx, strpinpai, pinpai, strsx, strsxid, YX_sj, strxx, sysj, xxqk, proskin, yx_zffs, comity, num,
        yx_userqq;
    int classid,yx_reuserid,YXProyb, YX_Progmfs, YX_Proyfdyf,yx_sf,yx_cs, YXviewnum, userid, YX_Probx, YX_Prohp, YX_cSendType, YX_Proyxq, skinid,
        yx_zt, yx_num;
    int CH_ID;
    double YX_Propy, YX_Prokd;
    int kcnum,endnum;
    private string Hope_gmfs, Hope_xxjl;
    private string productname = "";
    private string id = "";
    /// <summary>
    /// Started once before the product loop and never reset inside it, so the elapsed value passed
    /// to processBar is cumulative for the whole batch.
    /// </summary>
    Stopwatch stw = new Stopwatch();
  
    protected new ProfileCommon Profile { get { return ((ProfileCommon)(this.Context.Profile)); } }
    protected new ASP.global_asax ApplicationInstance { get { return ((ASP.global_asax)(this.Context.ApplicationInstance)); } }
	
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the first, non-postback request raises ScriptTimeout here. The batches themselves
        // run on the button postbacks.
        if (!IsPostBack)
        {
            Server.ScriptTimeout = 9999999;
        }
    }
    /// <summary>
    /// Streams progress to the browser while the batch runs. The call for the first row (c == 0)
    /// first writes the contents of Admin\progressbar.htm, which is expected to define setPgb.
    /// Every call then writes a setPgb call with the percentage ((c + 1) * 100) / t in integer
    /// arithmetic, and flushes so it shows before the next product is built. With t = 3, the calls
    /// for c = 0, 1, 2 send 33, 66 and 100.
    /// </summary>
    protected void processBar(int c, int t,int seconds)
    {
        if (c == 0)
        {
            string p = Request.PhysicalApplicationPath + @"Admin\progressbar.htm";
            StreamReader sr = new StreamReader(p, System.Text.Encoding.Default);
            string str = sr.ReadToEnd();
            Response.Write(str);
            sr.Close();
            Response.Flush();
        }
        // The percentage uses c + 1 so that the last row (c = t - 1) reaches exactly 100. The
        // seconds argument receives stw.ElapsedMilliseconds from SetHtml.
        Response.Write("<script>setPgb('pgbMain'," + ((c + 1) * 100) / t + "," + t + "," + seconds + ");</script>");
        Response.Flush();
    }
    /// <summary>
    /// Generates one static page per row returned by the given query. The table is filled into
    /// memory first, and then each row is processed in order. For each row, product fields come
    /// from pro.SelectPro, and extra lookups go through exsql. Every {$...$} tag of the
    /// "ShowProduct" template is replaced, and the result is written with Cms.SetHtml. Failures in
    /// the product-detail block and the message block are swallowed. Failures reading the seller
    /// are rethrown and end the batch.
    /// </summary>
    private void SetHtml(string sql)
    {
        SqlDataAdapter da = new SqlDataAdapter(sql, exsql.con);
        DataSet ds = new DataSet();
        da.Fill(ds, "SetMod");
        DataTable SetMod = ds.Tables["SetMod"];

        stw.Start();

        for (int i = 0; i < SetMod.Rows.Count; i++)
        {
            DataRow Mods = SetMod.Rows[i];
            // Each product's page starts from empty values for the fields set only under a condition.
            strxx = strpinpai = strsf = strcs = strgmfspic = Hope_gmfs = classname = "";
            // Marks the product as generated before its page is built. Button4's query selects
            // only rows where yx_sstart is still 0, so a row is not picked up again even if a
            // later step fails.
            sql = "update YX_Product set yx_sstart=1 where yx_id=" + Mods["yx_id"] + "";
            exsql.YX_ExecSql(sql);
            // This initial classid from the table row is what the class-name lookup uses if the
            // product block below fails before classid is reassigned from pro.
            classid = Convert.ToInt32(Mods["yx_class"].ToString());
            productname = Mods["yx_productname"].ToString();
            id = Mods["yx_id"].ToString();
             string tmp = "";
             StringBuilder sb = new StringBuilder();
             tmp = Cms.GetAllTag("ShowProduct");            
             tmp = Cms.GetUserTag(tmp);
             tmp = Cms.ReplaceHtmlTag(tmp);
             tmp = Cms.GetStaticTag(tmp);

             pro.updatepaipai();
             // Loads the product by id. From here on, almost all product values are read from
             // pro's properties rather than from the table row.
             pro.SelectPro(Convert.ToInt32(id));
             yx_zt = pro.YXsj;
             comity = pro.comitys;
             yx_num = pro.yx_num;
             YX_sj = pro.addsj;
             YX_Proyxq = pro.YXProyxq;
             // The end time is the add time plus YX_Proyxq days. For example, a product added on
             // day D with YX_Proyxq = 7 ends on D + 7 days.
             DateTime dt1 = Convert.ToDateTime(YX_sj);
             DateTime dt2 = dt1.AddDays(YX_Proyxq);

             DateTime curdt = System.DateTime.Now;
             TimeSpan ts = dt2.Subtract(curdt);
             strxx = strxx + " <LI><B>开始时间：</B> " + YX_sj + " </LI>";
             strxx = strxx + " <LI><B>结束时间：</B> " + dt2.ToString() + " </LI>";


             // The sign of sy drives the buy-state choices and bid statuses below: above zero is
             // treated as still running, below zero as ended. It is also passed to the client
             // showtime countdown.
             int sy = pro.Getprosj(YX_sj, YX_Proyxq);

             StringBuilder showSb = new StringBuilder();
             showSb.Append("<script type='text/javascript' src='../Include/showtime.js' charset='gb2312'></script>\r\n"
                     + "<span id='time2'></span>\r\n"
                     + "<script>");
             showSb.Append("\r\nshowtime('time2',"+sy+",1);"
                     + "</script>");

             sysj = showSb.ToString();
             // A non-zero yx_zt replaces the countdown with a fixed not-listed text. The same flag
             // also selects the "not available" buy states below.
             if (yx_zt != 0)
             {
                 sysj = "暂未上架";
             }
           
            StringBuilder listSb = new StringBuilder();
            listSb.Append("<table width='100%'  border=0 cellpadding=0 cellspacing=0 id=price_list align=center>" +
                    "  <tr align=center>  <td height=24 class=price_list_head>买家</td>  <td class=price_list_head>&nbsp;</td>  <td class=price_list_head>出价</td>  \r\n    <td class=price_list_head>购买数量</td>" +
                    "  <td class=price_list_head>时间</td>  <td class=price_list_head>状 态</td>  </tr>");


            //页面内容开始
            try
            {
                // Any exception inside this block is caught and ignored. The page is still built
                // from whatever fields were set before the failure, or from the previous product's
                // values for fields not reset at the top of the loop.
                YX_Progmfs = pro.YXProgmfs;
                // YX_Progmfs 0 is the fixed-price or group-buy path, showing order history. Any
                // other value is the auction path, showing bid history.
                if (YX_Progmfs == 0)
                {
                    strgmfs = "一口价";
                    // For a listed fixed-price item, the second showBuyType argument is 1 when
                    // time remains and stock is above zero, 3 when time remains but stock is gone,
                    // and 2 otherwise. When yx_zt is non-zero, strgmfspic and Hope_gmfs stay empty
                    // from the reset at the top of the loop.
                    if (yx_zt == 0 && comity != "团购")
                    {

                        if (sy > 0 && pro.YXKcNum > 0)
                        {
                            strgmfspic = "<script language=javascript>showBuyType(1,1);\t</script>";
                            Hope_gmfs = "<script>showBuyType2(1,1);</script>";
                        }
                        else if (sy > 0 && pro.YXKcNum <= 0)
                        {
                            strgmfspic = "<script language=javascript>showBuyType(1,3);\t</script>";
                            Hope_gmfs = "<script>showBuyType2(1,3);</script>";
                        }
                        else
                        {
                            strgmfspic = "<script language=javascript>showBuyType(1,2);\t</script>";
                            Hope_gmfs = "<script>showBuyType2(1,2);</script>";
                        }
                    }
                    else if (yx_zt == 0 && comity == "团购")
                    {

                        // For group buys, the branch order matters. With yx_num = 10 and time
                        // remaining, a stock of 4 is below the target and gives (2,2). A stock of
                        // 10 falls through to (2,1), and a stock of 0 gives (2,3). Once time has
                        // run out, the result is always (2,2).
                        if (sy > 0 && pro.YXKcNum > 0 && pro.YXKcNum < pro.yx_num)
                        {
                            strgmfspic = "<script language=javascript>showBuyType(2,2);\t</script>";
                            Hope_gmfs = "<script>showBuyType2(2,2);</script>";

                        }
                        else if (sy > 0 && pro.YXKcNum > 0)
                        {
                            strgmfspic = "<script language=javascript>showBuyType(2,1);\t</script>";
                            Hope_gmfs = "<script>showBuyType2(2,1);</script>";
                        }
                        else if (sy > 0 && pro.YXKcNum <= 0)
                        {
                            strgmfspic = "<script language=javascript>showBuyType(2,3);\t</script>";
                            Hope_gmfs = "<script>showBuyType2(2,3);</script>";
                        }
                        else
                        {
                            strgmfspic = "<script language=javascript>showBuyType(2,2);\t</script>";
                            Hope_gmfs = "<script>showBuyType2(2,2);</script>";
                        }
                    }

                    prospric = pro.YXProPrice.ToString();
                    xxqk = "<DIV><SPAN class=font_gray>销售情况：</SPAN> 售出<SPAN class='number b fontOrange'> "+pro.YXXSNum+" </SPAN>&nbsp;件；还剩&nbsp;<SPAN class='number b fontOrange' id=auction_num></SPAN>"+pro.YXKcNum+"   件</DIV>";



                    // Fetches the five most recent orders for this product, joined to the buyer's
                    // user row for the display name.
                    sql = "select top 5 yx_reuserid,yx_orderdis,yx_sumprice,yx_sumcount,yx_orderdate,yx_user,yx_userqq from yx_orderform inner join yx_userinfo on yx_orderform.yx_reuserid=yx_userinfo.yx_userid where yx_proid=" + id + " order by yx_orderdate desc";

                    SqlDataReader dr = exsql.Re_dr(sql);
                    yx_userqq = "";

                    while (dr.Read())
                    {
                        // A non-zero yx_orderdis shows the buyer's contact through dis_userQQ.
                        // Zero shows a hidden marker instead. Every listed order is labelled with
                        // the same success status.
                        if (Convert.ToInt32(dr["yx_orderdis"]) != 0)
                        {
                            yx_userqq = Cms.dis_userQQ(dr["yx_user"].ToString());
                        }
                        else
                        {
                            yx_userqq = "(已隐藏)";

                        }
                        listSb.Append("<tr align=center class=LineBg0>  <td height=30 class=price_list_main width='20%'>"+dr["yx_user"]+"</td><td align=left class=price_list_main style=color:#808080>"+yx_userqq+"</td>  <td class=price_list_main>"+dr["yx_sumprice"]+" </td><td class=price_list_main>"+dr["yx_sumcount"]+"件 </td>  <td class=price_list_main>"+dr["yx_orderdate"]+"</td>  <td class=price_list_main>成功 </td>  </tr>  ");

                    }
                    listSb.Append("</table>");
                    dr.Close();
                    dr.Dispose();
                   Hope_xxjl = listSb.ToString();
                }
                else
                {
                    strgmfs = "拍卖价";
                    if (yx_zt == 0)
                    {

                        if (sy > 0 && pro.YXKcNum > 0)
                        {
                            strgmfspic = "<script language=javascript>showBuyType(3,1);</script>";
                            Hope_gmfs = "<script>showBuyType2(3,1);</script>";
                        }
                        else
                        {
                            strgmfspic = "<script language=javascript>showBuyType(3,3);</script>";
                            Hope_gmfs = "<script>showBuyType2(3,3);</script>";
                        }
                    }
                    else
                    {
                        strgmfspic = "<script language=javascript>showBuyType(3,2);</script>";
                        Hope_gmfs = "<script>showBuyType2(3,2);</script>";
                    }
                    xxqk = "<DIV id=qsjg><SPAN class=font_gray>初始价格：</SPAN><SPAN class='number b fontOrange'> "+pro.YXProPrice+"</SPAN>&nbsp;元；加价幅度&nbsp;<SPAN class='number b fontOrange' id=auction_num></SPAN>"+pro.YXProjjpd+"  元</DIV>";



                    // Fetches the five newest bids, newest first. The order is what lets the first
                    // row be treated as the leading bid.
                    sql = "select top 5 yx_reuserid,yx_reusercj,yx_adddate,yx_user,yx_userqq from yx_paipai inner join yx_userinfo on yx_paipai.yx_reuserid=yx_userinfo.yx_userid where yx_proid=" + id + " order by yx_adddate desc";

                    SqlDataReader dr = exsql.Re_dr(sql);
                    yx_userqq = "";
                    string strj = "";
                    int cjshu = 1;
                    while (dr.Read())
                    {

                        yx_userqq = Cms.dis_userQQ(dr["yx_user"].ToString());
                        // The first row (cjshu == 1) is the newest bid. It is labelled as the
                        // winning purchase when sy < 0 and as leading otherwise, and every later
                        // row is marked as out. With three bids on a running auction, the labels
                        // are leading, out and out.
                        if (cjshu == 1 && sy < 0)
                        {
                            strj = "成功购卖<img src=../images/okhank.gif>";
                        }
                        else if (cjshu == 1)
                        {
                            strj = "领先<img src=../images/okhank.gif>";
                        }
                        else
                        {
                            strj = "出局";
                        }

                        listSb.Append("<tr align=center class=LineBg0>  <td height=30 class=price_list_main width='20%'>"+dr["yx_user"]+"</td><td align=left class=price_list_main style=color:#808080>"+yx_userqq+"</td>  <td class=price_list_main>"+dr["yx_reusercj"]+" </td><td class=price_list_main>1件 </td><td class=price_list_main>"+dr["yx_adddate"]+"</td>  <td class=price_list_main> "+strj+"</td>  </tr>  ");

                        cjshu = cjshu + 1;
                    }
                    listSb.Append("</table>");
                    dr.Close();
                    dr.Dispose();
                    exsql.Close();

                    Hope_xxjl = listSb.ToString();

                    // The displayed auction price is the highest bid. When there are no bids, the
                    // MAX comes back empty and the starting price is used instead.
                    object getmaxprice = exsql.YX_GetObj("select max(yx_reusercj) from yx_paipai where yx_proid=" + id + "");
                    if (getmaxprice.ToString() != null && getmaxprice.ToString() != "")
                    {
                        prospric = getmaxprice.ToString();
                    }
                    else
                    {
                        prospric = pro.YXProPrice.ToString();
                    }
                }

                //===运费===
                YX_Proyfdyf = pro.YXProyfdyf;
                // A YX_Proyfdyf of 1 leaves the freight line empty. Any other value shows the
                // surface-mail and express rates together.
                if (YX_Proyfdyf == 1)
                {
                    stryfdyf = "";
                }
                else
                {
                    YX_Propy = pro.YXPropy;
                    YX_Prokd = pro.YXProkd;
                    stryfdyf = "<DIV id=trMailType><SPAN class=font_gray>运　　费：</SPAN> " + YX_Propy + " 元(平邮) 或 " + YX_Prokd + " 元(快递)</DIV>";
                }

                //省市
                yx_sf = pro.YXProsf;
                yx_cs = pro.YXProcs;
                // Province and city ids are each looked up only when non-zero, then joined into
                // one area string. Both strings were reset at the top of the loop, so a zero id
                // contributes nothing.
                if (yx_sf != 0)
                {
                    strsf = ChangeHope.ChangeHope_CMS.province(yx_sf);
                }
                if (yx_cs != 0)
                {
                    strcs = ChangeHope.ChangeHope_CMS.province(yx_cs);
                }
                strsf = strsf + strcs;

                //新旧程度
                YXProyb = pro.YXProyb;
                // Condition codes 0 and 1 both display as new, 2 as second-hand, and any other
                // value as display item.
                if (YXProyb == 0)
                {
                    strbx = "全新";
                }
                else if (YXProyb == 1)
                {
                    strbx = "全新";
                }
                else if (YXProyb == 2)
                {
                    strbx = "二手";
                }
                else
                {
                    strbx = "陈列品";
                }

                YX_Probx = pro.YXProbx;
                YX_Prohp = pro.YXProhp;

                YX_cSendType = pro.YXProjyfs;
                probm = pro.YBMa;
                if (YX_Probx == 1)
                {
                    strxx += "<LI><B>保　　修：</B> 有保修 </LI>";
                }
                else
                {
                    strxx += "<LI><B>保　　修：</B> 无保修 </LI>";
                }
                if (YX_Prohp == 1)
                {
                    strxx += " <LI><B>发　　票：</B> 有发票 </LI>";
                }
                else
                {
                    strxx += " <LI><B>发　　票：</B> 无发票 </LI>";
                }

                // The no-Alipay notice is the default. Only the fallback payment branch, for
                // values other than 1, 2 and 3, replaces it with the Alipay-supported notice.
                yx_zffs = "<table width='100%' style='border: 1px dashed #DDCF8F;background-color: #FFFFed;'><tr><td><img src=../images/nozfb.gif></td><td>该商品不支持支付宝，请注意交易风险！</td></table>";
                if (YX_cSendType == 1)
                {
                    strxx += " <LI><B>付款方式：</B> 款到发货</LI>";
                }
                else if (YX_cSendType == 2)
                {
                    strxx += " <LI><B>付款方式：</B> 货到付款</LI>";


                }
                else if (YX_cSendType == 3)
                {
                    strxx += " <LI><B>付款方式：</B> 见商品详情描述 </LI>";
                }
                else
                {
                    strxx += " <LI><B>付款方式：</B> 支付宝支付 </LI>";
                    yx_zffs = "<table width='100%' style='border: 1px dashed #DDCF8F;background-color: #FFFFed;'><tr><td><img src=../images/zfb.gif></td><td>此商品支持支付宝，网上汇款免手续费。收货满意后卖家才能拿钱，货款都安全！</td></table>";
                }

                YXviewnum = pro.YXViewNum;    //浏览次数
                proname1 = pro.YXProductName;    //产品名称
                //---字段内容---
                prodw = pro.YXProDw;
                prowht = pro.YXProWeight.ToString();
                procon = pro.YXProCon;
                proxxcon = pro.YXProXXCon;
                Dzstr = pro.YXProDZ;
                // Reassigns classid from the loaded product. This overrides the value taken from
                // the table row earlier.
                classid = pro.YXClass; //所属分类
                YX_Bpic = pro.YXBpic;  //大图
                YX_Spic = pro.YXSpic;  //小图
                // An empty small-picture path is replaced by a placeholder image so the template
                // never gets an empty src.
                if (YX_Spic == "")
                {
                    YX_Spic = "../images/nopic.gif";
                }
                Prokc = pro.YXKcNum.ToString();  //库存
                userid = pro.YXUserid;   //添加会员 
                pinpai = pro.YXPinPai;
                strsxid = pro.YXProsxid;
                skinid = pro.YXproskin;

            }
            catch (Exception e)
            {
            }
            //----获取分类名称----
            string classsql = "select YX_ClassName from YX_ProductClass where YX_ID=" + classid + "";
            SqlDataReader dr0 = exsql.Re_dr(classsql);
            try
            {
                if (dr0.Read())
                {
                    classname = dr0[0].ToString();

                }
            }
            finally { dr0.Close(); }
            //----获取店铺---
            ChangeHope.ChangHope_DB CHsys = new ChangeHope.ChangHope_DB();
            // Reads the seller's shop level and guarantee flag. Both stay 0 when the seller has no
            // shop row, and the store-name lookup then runs with id 0.
            string sqlShop = "select yx_shopdj,yx_guastart from YX_Shop where yx_shopuserid=" + userid + "";
            int guastart = 0;
            int shopdj = 0;
            string strStore = "";
            SqlDataReader drShop = exsql.Re_dr(sqlShop);
            try
            {
                if (drShop.Read())
                {
                    guastart = Convert.ToInt32(drShop["yx_guastart"].ToString());
                    shopdj = Convert.ToInt32(drShop["yx_shopdj"].ToString());
                }
            }
            finally { drShop.Close(); }
            string sqlStore = exsql.YX_GetObj("select YX_Name from YX_Store where yx_id=" + shopdj + "").ToString();
            strStore = "<font color=#FA7400>" + sqlStore + "</font>";
            // A guarantee flag of 1 adds the protection-plan badge. Its image URL is built from
            // CHsys.System_Http().
            if (guastart == 1)
            {
                strStore = strStore + "&nbsp;&nbsp;<a href='/Html/4216101902383.htm'><img alt=消费者保障计划 src='" + CHsys.System_Http() + "images/prepay_card_003.gif' align=absMiddle></a>";
            }
            else
            {
                strStore += "";
            }
            //卖家信息
            sql = "select yx_userid,yx_user,yx_logintime,yx_sfzpic,yx_userrank,yx_userqq,YX_Nickname,YX_Regtime,YX_Authentication,yx_credit,yx_bcredit from yx_userinfo where yx_userid=" + userid + "";
            SqlDataReader drk = exsql.Re_dr(sql);
            String struserinfo = "";
            String sellerqq = "";
            String yx_realuser = "";
            try
            {
                if (drk.Read())
                {
                    // The contact link is shown only when the seller has a non-empty yx_userqq.
                    if (drk["yx_userqq"].ToString() != null && drk["yx_userqq"].ToString() != "")
                    {
                        sellerqq = Cms.dis_userQQ(drk["yx_user"].ToString());
                    }
                    yx_realuser = drk["yx_user"].ToString();
                    struserinfo = "<DIV id=CommInfo><DIV id=UserInfoHead><B>卖家信息 </B></DIV><DIV id=UserInfo><DIV id=sellerShow>卖家昵称：<SPAN id=sellerName>&nbsp;"
                    + "<A title=" + drk["YX_Nickname"].ToString() + " href=../infouser.aspx?uin=" + drk["yx_user"].ToString() + " target=_blank>" + drk["YX_Nickname"].ToString() + " </A></SPAN></DIV>"
                    + "<DIV>咨询卖家： <SPAN align=left>" + sellerqq + "</SPAN> </DIV>"
                    + "<DIV>店铺荣誉： <SPAN align=left>" + strStore + "</SPAN> </DIV>"
                    + "<DIV>卖家信用： <SPAN align=left>" + drk["yx_credit"] + "&nbsp;" + Cms.credit(Convert.ToInt32(drk["yx_credit"])) + "</SPAN> </DIV>"
                    + "<DIV>买家信用： <SPAN align=left>" + drk["yx_bcredit"] + "&nbsp;" + Cms.credit(Convert.ToInt32(drk["yx_bcredit"])) + "</SPAN> </DIV>";

                    struserinfo = struserinfo + "<DIV>最近登录： " + drk["yx_logintime"].ToString() + " </DIV>"
                    + "<DIV>注册时间： " + drk["YX_Regtime"].ToString() + " </DIV>";
                    // The ID-card badge is shown only when YX_Authentication is 1. Otherwise the
                    // panel shows the not-verified text.
                    if (drk["yx_sfzpic"] != null && Convert.ToInt32(drk["YX_Authentication"]) == 1)
                    {
                        struserinfo = struserinfo + "<DIV>认证信息：<img alt='身份证认证' src=../images/idcard.gif></DIV>";
                    }
                    else
                    {
                        struserinfo = struserinfo + "<DIV>认证信息：暂未认证</DIV>";
                    }
                    struserinfo = struserinfo + "<DIV id=userInfoShop><A href=../showshop.aspx?uin=" + Server.UrlEncode(yx_realuser) + "><img src=../images/info_btn_shop_big.gif></A></DIV></DIV></DIV>";
                }
            }
            catch (Exception ex)
            {
                // Unlike the product block, a failure while reading the seller is rethrown with
                // the original as inner exception. This stops the whole batch, while finally still
                // closes the reader.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                drk.Close();
                drk.Dispose();
            }
            // A brand id of null, empty or "0" means no brand, and strpinpai keeps the empty value
            // from the top of the loop.
            if (pinpai != null && pinpai != "" && pinpai != "0")
            {
                sql = "select yx_pinpainame from yx_pinpai where yx_id=" + Convert.ToInt32(pinpai) + "";
                strpinpai = exsql.YX_GetObj(sql).ToString();
                strpinpai = "<DIV id=trMailType><SPAN class=font_gray>品　　牌：</SPAN> " + strpinpai + "</DIV>";
            }

            //属性开始

            String strsxn1 = "";
            String strsxn2 = "";
            // strsxid is a comma-separated list of attribute ids, and "0" entries are skipped.
            // Each remaining id yields its parent's name as the label and its own name as the
            // value. For example, "12,0,15" produces two list items. strsx accumulates across
            // items and is cleared only after its tag is replaced.
            if (strsxid != null && strsxid != "")
            {
                string[] sxarry = strsxid.Split(',');
                for (int j = 0; j < sxarry.Length; j++)
                {
                    if (sxarry[j] != "0")
                    {
                        sql = "select yx_name from yx_prosx where yx_id=(select yx_parentid from yx_prosx where yx_id=" + sxarry[j] + ") ";
                        strsxn1 = exsql.YX_GetObj(sql).ToString();
                        sql = "select yx_name from yx_prosx where yx_id=" + sxarry[j] + "";
                        strsxn2 = exsql.YX_GetObj(sql).ToString();
                        strsx = strsx + "<LI class= title=" + strsxn1 + "><B>" + strsxn1 + "：</B>" + strsxn2 + " </LI>";
                    }
                }

            }
            //属性结束
            //---商品留言开始--
            string sqlvote = "select top 5 yx_id,yx_maiuser,yx_votecontent,yx_hfContent,yx_user,yx_votetiem,yx_voidhftime from yx_vote inner join yx_userinfo on yx_vote.yx_maiuser=yx_userinfo.yx_userid where yx_proid=" + id + " and yx_voidtype=1 ";
            if (yx_reuserid == userid)
            {
                sqlvote = sqlvote + " order by yx_voidhftime desc";
            }
            else
            {
                sqlvote = sqlvote + " and yx_hfcontent<>'' order by yx_voidhftime desc";
            }
            SqlDataReader drvote = exsql.Re_dr(sqlvote);
            StringBuilder votesb = new StringBuilder();
            int atrcss = 0;
            String htmlvotes = "";
            try
            {
                while (drvote.Read())
                {
                    // Alternates row backgrounds by message index: even indexes are white and odd
                    // indexes are light grey.
                    if (atrcss % 2 == 0)
                    {
                        htmlvotes = "#ffffff";
                    }
                    else
                    {
                        htmlvotes = "#F8F8F8";
                    }
                    votesb.Append("<table width='100%' border=0 bgcolor=" + htmlvotes + ">"
                            + "<tr><td align=left><a href=../infouser.aspx?uin=" + drvote["yx_user"] + ">" + drvote["yx_user"] + "</a></td><td width=130>");

                    // Reply and delete links are added only when yx_reuserid matches the seller.
                    // The reply link appears only while the message has no reply yet.
                    if (yx_reuserid == userid)
                    {
                        if (drvote["yx_hfContent"].ToString() == "")
                        {
                            votesb.Append("<a href=../yx_provotere.aspx?proid=" + id + "&voteid=" + Convert.ToInt32(drvote["yx_id"]) + " ><img border=0 src=../images/comm_btn_reply.gif></a>"
                           + "&nbsp;<a href=../yx_provotere.aspx?Action=del&proid=" + id + "&voteid=" + Convert.ToInt32(drvote["yx_id"]) + " ><img src=../images/comm_btn_delete.gif border=0></a>");
                        }
                        else
                        {
                            votesb.Append("<a href=../yx_provotere.aspx?Action=del&proid=" + id + "&voteid=" + Convert.ToInt32(drvote["yx_id"]) + " ><img src=images/comm_btn_delete.gif></a>");
                        }
                    }

                    votesb.Append("</td></tr><tr><td align=left><img src=../images/comm_btn_question.gif align=center>&nbsp;&nbsp;" + drvote["yx_votecontent"] + "</td><td width=130 style='color:#959595'>[" + drvote["yx_votetiem"] + "]</td></tr>");
                    votesb.Append("<tr><td align=left><img src=../images/comm_btn_answer.gif align=center>&nbsp;&nbsp;" + drvote["yx_hfContent"] + "</td><td width=130 style='color:#959595'>[" + drvote["yx_voidhftime"] + "]</td></tr></table>");
                    atrcss = atrcss + 1;

                }
                // After the list, anyone other than the seller gets either a login prompt
                // (yx_reuserid 0) or a message form that posts to ShowProduct.aspx.
                if (yx_reuserid != userid)
                {
                    if (yx_reuserid == 0)
                    {
                        votesb.Append("您要先<a href=../yx_viplogin.aspx>登录</a>才能给店主留言 :)");
                    }
                    else
                    {
                        votesb.Append("<form action=ShowProduct.aspx method=post><input type=hidden name=YX_MID value=" + id + "><input type=hidden name=yx_user value=" + userid + "><input type=hidden value=ly name=action><TABLE cellSpacing=0 cellPadding=0 align=center border=0><TBODY><TR>");
                        votesb.Append("<TD align=left><IMG height=11 src=../images/logo_question.gif width=16>咨询或评论：\u00A0（字数在2~120之间） </TD>\r\n      <TD align=right></TD>\r\n    </TR>\r\n    <TR>\r\n      <TD align=middle colSpan=2><DIV id=hide_msg></DIV>\r\n          <TEXTAREA id=leavemsgarea  name=leavemsgarea rows=7 cols=80></TEXTAREA></TD>\r\n    </TR>\r\n    <TR>\r\n      <TD height=24 colspan=2 align=center>\u00A0\u00A0\r\n          <INPUT type=submit value= 确　定  name=Submit>\r\n        \u00A0\u00A0\r\n      <INPUT type=reset value= 清　空  name=Submit></TD>\r\n    </TR>\r\n  </TBODY>\r\n</TABLE></Form>\r\n");
                    }

                }
            }
            catch { }
            finally
            {
                drvote.Close();
                drvote.Dispose();
            }
            String pl = "";
            // This brand lookup also keeps the bare brand name in pl for the {$Hope_Brand$} tag,
            // and rebuilds strpinpai.
            if (pinpai != null && pinpai != "" && pinpai != "0")
            {
                sql = "select yx_pinpainame from yx_pinpai where yx_id=" + Convert.ToInt32(pinpai) + "";
                strpinpai = exsql.YX_GetObj(sql).ToString();
                pl = strpinpai;
                strpinpai = "<DIV id=trMailType><SPAN class=font_gray>品　　牌：</SPAN>" + strpinpai + "</DIV>";
            }
            //商品留言结束

            if (skinid != 0)
            {
                proskin = "procss/skin2.css";
                object skincon = exsql.YX_GetObj("select yx_skincontent from yx_proskin where YX_id=" + skinid + "");
                if (skincon != null)
                {
                    proskin = "procss/" + skincon.ToString() + ".css";
                }
                else
                {

                    proskin = defaultskin();

                }
            }
            else
            {
                proskin = defaultskin();

            }


            // Counts the generation as one view of the product.
            string ViewN = "update YX_Product set YX_ViewNum=YX_ViewNum+1 where YX_ID=" + Convert.ToInt32(id) + "";
            exsql.YX_ExecSql(ViewN);

            // Loads the "ShowProduct" template for the current template id and resolves its user,
            // HTML and static tags before product-specific tags are replaced.
            tmp = Cms.GetMob("ShowProduct", Cms.TemplateID());
           
            tmp = Cms.GetUserTag(tmp);
            tmp = Cms.ReplaceHtmlTag(tmp);
            tmp = Cms.GetStaticTag(tmp);
            sb.Append(tmp);
            // The yx_openstart of the first product row controls every page in the batch. When it
            // is 0, the message block and order or bid history are inserted. Otherwise those tags
            // become empty.
            int sr = exsql.YX_Execint("select top 1 yx_openstart from YX_Product");
            // The url and name values come from the request that started the batch, so the same
            // values are encoded into every page generated by that request. They are encoded
            // before insertion.
            if (Request["url"] != null && Request["url"] != "" && Request["name"] != null && Request["name"] != "")
            {
                sb.Replace("{$Hope_pals$}", "&nbsp;&nbsp;标记名称：");
                sb.Replace("{$Hope_pal$}", HttpUtility.HtmlAttributeEncode(Request["url"]));
                sb.Replace("{$Hope_palname$}", HttpUtility.HtmlEncode(Request["name"]));
            }
            else
            {
                sb.Replace("{$Hope_pals$}", "");
                sb.Replace("{$Hope_pal$}", "");
                sb.Replace("{$Hope_palname$}", "");
            }

            // Seller name and class id are read again from the database by product id, not taken
            // from the fields loaded earlier.
            sb.Replace("{$Hope_ShopUser$}", exsql.YX_GetObj("select yx_user from yx_userinfo where yx_userid=(select yx_userid from yx_product where yx_id=" + id + ")").ToString());
            sb.Replace("{$Hope_classid$}", exsql.YX_GetObj("select YX_Class from yx_product where yx_id=" + id + "").ToString());
            sb.Replace("{$Hope_yx_zffs$}", yx_zffs.ToString());
            sb.Replace("{$Hope_proskin$}", proskin);
            if (sr == 0)
            {
                sb.Replace("{$Hope_Votes$}", votesb.ToString());
            }
            else
            {
                sb.Replace("{$Hope_Votes$}", "");
            }
            sb.Replace("{$Hope_Voteid$}", userid.ToString());
            if (sr == 0)
            {
                sb.Replace("{$Hope_xxjls$}", Hope_xxjl.ToString());
            }
            else
            {
                sb.Replace("{$Hope_xxjls$}", "");
            }
            sb.Replace("{$Hope_Voteid$}", userid.ToString());
            sb.Replace("{$Hope_gmf$}", Hope_gmfs);
            sb.Replace("{$yx_sysj$}", sysj);
            sb.Replace("{$yx_strxx$}", strxx);
            sb.Replace("{$yx_strsx$}", strsx);
            // Cleared right after use, because strsx is not reset at the top of the loop and would
            // otherwise carry attributes into the next product's page.
            strsx = "";
            sb.Replace("{$strpinpai$}", strpinpai);
            sb.Replace("{$YX_struserinfo$}", struserinfo);
            sb.Replace("{$YX_viewnum$}", YXviewnum.ToString());
            sb.Replace("{$YX_bx$}", strbx.ToString());
            sb.Replace("{$YX_area$}", strsf);
            sb.Replace("{$YX_xxqk$}", "" + xxqk + "");
            sb.Replace("{$YX_strgmfspic$}", strgmfspic);
            sb.Replace("{$YX_Proyfdyf$}", stryfdyf);
            sb.Replace("{$YX_Progmfs$}", strgmfs);
            sb.Replace("{$Hope_Show_Prokc$}", Prokc);
            sb.Replace("{$Hope_Show_ProID$}", id);
            sb.Replace("{$Hope_Show_ClassName$}", classname);
            sb.Replace("{$Hope_Show_ClassID$}", classid.ToString());
            sb.Replace("{$Hope_Show_ProSPic$}", YX_Spic);
            sb.Replace("{$Hope_Show_ProName$}", proname1);
            sb.Replace("{$Hope_Show_ProBianMa$}", probm);
            sb.Replace("{$Hope_Show_ProDw$}", prodw);
            sb.Replace("{$Hope_Show_ProWht$}", prowht);
            sb.Replace("{$Hope_Show_Procon$}", procon);
            sb.Replace("{$Hope_Show_ProXXcon$}", proxxcon);
            // The price goes through C1Round to two decimals. For example, a highest bid of 12.345
            // is shown as 12.35.
            sb.Replace("{$Hope_Show_ProPic$}", C1Round(Convert.ToDouble(prospric), 2) + "");
            sb.Replace("{$Hope_Context$}", proname1 + "-");
            sb.Replace("{$Hope_Brand$}", pl + "-");
            sb.Replace("{$Hope_Type$}", classname + "-");
            sb.Replace("{$Hope_Skin$}", Cms.SitSkinName());
            // A separate YX_sql instance is used for this count. Remaining group-buy quantity is
            // yx_num minus the summed order quantities. For example, yx_num 10 with 7 ordered
            // gives 3. With no orders the SUM is empty and the full yx_num is shown.
            string yx_num2 = "select sum(YX_Sumcount) from YX_OrderForm where YX_Proid=" + Convert.ToInt32(id) + "";
            ChangeHope.YX_sql exsql2 = new ChangeHope.YX_sql();
            Object getcount = exsql2.YX_GetObj(yx_num2);
            if (getcount.ToString() != "")
            {
                getcount = yx_num - Convert.ToInt32(getcount);
            }
            else
            {
                getcount = yx_num;
            }
            string tgstr = "";
            // The remaining-count message is produced only for group-buy products. Other products
            // get an empty tag.
            if (comity == "团购")
            {
                tgstr = "<div id=dnum name=dnum>还差<font color=red>" + getcount + "</font>件就可以团购了</div>";
            }
            else
            {
                tgstr = "";
            }
            sb.Replace("{$yx_tgsl$}", tgstr);
            sb.Replace("{$Hope_Skin$}", Cms_Article.SitSkinName());

            // Each product overwrites its own file under the site root. For example, product id 42
            // is written to shops\ShowProduct_42.html.
            Paths = Server.MapPath("~") + "\\shops\\ShowProduct_" + id + ".html";
            Cms.SetHtml(sb, Paths);
            // Progress is reported after each page is written, using the row index and total row
            // count from this query.
            processBar(i, SetMod.Rows.Count,(int)stw.ElapsedMilliseconds);
        }
        stw.Stop();
        exsql.Close();
    }
/// <summary>
/// Returns the css path of the skin row flagged [default]=1, falling back to procss/skin1.css when
/// the lookup returns null.
/// </summary>
public string defaultskin()
{
     Object getdefault = exsql.YX_GetObj("select yx_skincontent from yx_proskin where [default]=1");
    String proskin = "";
    if (getdefault != null)
    {
        proskin = "procss/" + getdefault.ToString() + ".css";
    }
    else
    {
        proskin = "procss/skin1.css";
    }

    return proskin;
}

    /// <summary>
    /// Rounds half up by scaling, adding 0.5 and flooring. With value 12.345 and digit 2: 1234.5 +
    /// 0.5 = 1235, floor is 1235, divided by 100 gives 12.35. Negative halves round toward positive
    /// infinity: -2.5 with digit 0 becomes floor(-2.0) = -2. Binary floating-point error in the
    /// scaled value can still shift a result.
    /// </summary>
    private double C1Round(double value, int digit)
    {
        double vt = Math.Pow(10, digit);
        double vx = value * vt;
        vx += 0.5;
        return (Math.Floor(vx) / vt);
    }

    /// <summary>
    /// Regenerates products whose ids fall within the inclusive range typed into the two text
    /// boxes. For example, 10 and 20 select ids 10 through 20.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        try
        {
            startid = Convert.ToInt32(TextBox1.Text.Trim());
            endid = Convert.ToInt32(TextBox2.Text.Trim());
        }
        catch (Exception exp)
        {
            ChangeHope_fc.Show_Msg("参数不正确");
        }
        // Equal ids also trigger this message, because the test is >=.
        if (startid >= endid)
        {
            ChangeHope_fc.Show_Msg("开始ID不能大于结束ID");
        }
        sql = "select * from YX_Product where yx_id <=" + endid + " and yx_id >=" + startid + "";
        SetHtml(sql);
    }
    /// <summary>
    /// Regenerates every product.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
      
        sql = "select * from YX_Product";
        SetHtml(sql);
    }
    /// <summary>
    /// Regenerates only products not yet marked by SetHtml, which sets yx_sstart to 1 for each row
    /// it processes.
    /// </summary>
    protected void Button4_Click(object sender, EventArgs e)
    {
        sql = "select * from YX_Product where yx_sstart=0";
        SetHtml(sql);
    }
    /// <summary>
    /// Reads the range from raw request fields named starttime and endtime. Nothing is generated
    /// when either is an empty string.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {
        starttime = System.Web.HttpContext.Current.Request["starttime"];
        endtime = System.Web.HttpContext.Current.Request["endtime"];
        if (starttime != "" && endtime != "")
        {
            DateTime dt = Convert.ToDateTime(starttime);
            DateTime dt2 = Convert.ToDateTime(endtime);
            if (dt >= dt2)
            {
                ChangeHope_fc.Show_Msg("开始时间不能大于结束时间");
            }
            // Both bounds are inclusive and are written in yyyy-MM-dd HH:mm:ss form, so the
            // comparison does not depend on the server's date culture.
            sql = "select * from YX_Product where yx_addtime>='" + dt.ToString("yyyy-MM-dd HH:mm:ss") + "' and yx_addtime<='" + dt2.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            SetHtml(sql);
        }
    }
}
