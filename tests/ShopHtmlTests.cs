using Xunit;

/// <summary>The static product pages (YX_ShopHtml.aspx).</summary>
public class ShopHtmlTests
{
    const string Page = "/Admin/YX_SitModel/YX_ShopHtml.aspx";

    static int Product(string name, int mode, string comity, int stock, double price, DateTime? added = null) =>
        Db.Id("insert into yx_product (yx_productname, yx_userid, yx_class, yx_progmfs, yx_comity, yx_num, yx_kcnum, yx_xsnum, yx_proprice, yx_proyxq, yx_addtime) values ($1, $2, $3, $4, $5, 10, $6, 2, $7, 30, $8) returning yx_id",
            name, Seller, Class, mode, comity, stock, price, added ?? DateTime.Now);

    static int Seller, Class;

    /// <summary>A current set whose ShowProduct model uses product places and a tag; three products.</summary>
    static int[] Setup()
    {
        int set = Db.CurrentSet();
        Db.Scalar("insert into yx_cmsmodel (yx_templatetype, yx_cmsmodelname, yx_cmstype, yx_cmscontent) values ($1, 'show', 'ShowProduct', $2)", set,
            "<h1>{$Hope_Show_ProName$}</h1><p>{$Hope_Show_ProPic$}</p><p>{$YX_Progmfs$}</p><p>{$Hope_ShopUser$}</p>{$yx_sysj$}{$Hope_Show_ClassName$}{$yx_tgsl$}<div>{$shiptag$}</div><i>{$YX_area$}</i>{$strpinpai$}<ul>{$yx_strxx$}</ul>");
        Db.Scalar("insert into yx_cms (yx_cms_name, yx_cms_code, yx_cms_type, yx_templatetype) values ('shiptag', '<b>包邮</b>', '2', $1)", set);
        Seller = Db.Id("insert into yx_userinfo (yx_user, yx_userqq) values ($1, '12345') returning yx_userid", Db.Unique("卖家"));
        Class = Db.Id("insert into yx_productclass (yx_classname) values ('数码') returning yx_id");
        Db.Scalar("delete from yx_product");
        int fixedPrice = Product("一口价相机", 0, "", 5, 99.5);
        int auction = Product("拍卖手表", 1, "", 1, 10, DateTime.Now.AddDays(-40));
        int bidder = Db.Id("insert into yx_userinfo (yx_user) values ($1) returning yx_userid", Db.Unique("买家"));
        Db.Scalar("insert into yx_paipai (yx_proid, yx_reuserid, yx_reusercj) values ($1, $2, 12), ($1, $2, 15)", auction, bidder);
        int group = Product("团购耳机", 0, "团购", 8, 20);
        Db.Scalar("insert into yx_orderform (yx_proid, yx_userid, yx_reuserid, yx_sumcount) values ($1, $2, $2, 3)", group, bidder);
        return new[] { fixedPrice, auction, group };
    }

    static string Html(int id) => File.ReadAllText(Path.Combine(Web.Root, "shops", "ShowProduct_" + id + ".html"));

    static void Gone(int[] ids)
    {
        Directory.CreateDirectory(Path.Combine(Web.Root, "shops"));
        foreach (int id in ids) File.Delete(Path.Combine(Web.Root, "shops", "ShowProduct_" + id + ".html"));
    }

    [Fact]
    public async Task PagesOfARangeHoldEachProductsData()
    {
        int[] ids = Setup();
        Gone(ids);
        var b = await Browser.Admin();
        await b.Get(Page);
        await b.Post(new() { ["TextBox1"] = ids[2].ToString(), ["TextBox2"] = ids[0].ToString() }, "Button1");
        Assert.Contains("开始ID不能大于结束ID", b.Html);
        Assert.False(File.Exists(Path.Combine(Web.Root, "shops", "ShowProduct_" + ids[0] + ".html")));
        await b.Post(new() { ["TextBox1"] = ids[0].ToString(), ["TextBox2"] = ids[2].ToString() }, "Button1");
        Assert.Contains("setPgb('pgbMain',100,3,", b.Html);
        string seller = (string)Db.Scalar("select yx_user from yx_userinfo where yx_userid=$1", Seller);

        string fixedPrice = Html(ids[0]);
        Assert.Contains("<h1>一口价相机</h1><p>99.5</p><p>一口价</p><p>" + seller + "</p>", fixedPrice);
        Assert.Contains("showtime('time2',", fixedPrice);
        Assert.Contains("数码", fixedPrice);
        Assert.Contains("<b>包邮</b>", fixedPrice);

        string auction = Html(ids[1]);
        Assert.Contains("<h1>拍卖手表</h1><p>15</p><p>拍卖价</p>", auction);
        Assert.Contains("暂未上架", auction);
        Assert.Equal(1, Db.Scalar("select yx_sj from yx_product where yx_id=$1", ids[1]));

        Assert.Contains("还差<font color=red>7</font>件就可以团购了", Html(ids[2]));
        Assert.Equal(3L, Db.Scalar("select count(*) from yx_product where yx_sstart=1 and yx_id between $1 and $2", ids[0], ids[2]));
    }

    [Fact]
    public async Task PagesOfAllNotYetMadeAndDatedProducts()
    {
        int[] ids = Setup();
        int old = Product("旧商品", 0, "", 1, 1, new DateTime(2020, 5, 1)), big = 40000;
        Db.Scalar("update yx_product set yx_id=$1 where yx_id=$2", big, Product("大编号", 0, "", 1, 1));
        Db.Scalar("update yx_product set yx_sstart=1 where yx_id=$1", ids[0]);
        Gone(ids.Append(old).Append(big).ToArray());
        var b = await Browser.Admin();
        await b.Get(Page);
        await b.Post(new(), "Button4");
        Assert.False(File.Exists(Path.Combine(Web.Root, "shops", "ShowProduct_" + ids[0] + ".html")));
        Assert.Contains("团购耳机", Html(ids[2]));
        Assert.Contains("大编号", Html(big));
        Assert.Equal(0L, Db.Scalar("select count(*) from yx_product where yx_sstart=0"));

        await b.Post(new() { ["starttime"] = "2020-04-30", ["endtime"] = "2020-05-02" }, "Button3");
        Assert.Contains("旧商品", Html(old));
        Assert.False(File.Exists(Path.Combine(Web.Root, "shops", "ShowProduct_" + ids[0] + ".html")));

        await b.Post(new(), "Button2");
        Assert.Contains("一口价相机", Html(ids[0]));
    }

    [Fact]
    public async Task EachPageHasItsOwnDetailsBrandAndArea()
    {
        Setup();
        int brand = Db.Id("insert into yx_pinpai (yx_pinpainame) values ('索尼') returning yx_id");
        string insert = "insert into yx_product (yx_productname, yx_userid, yx_class, yx_proprice, yx_proyxq, yx_addtime, yx_pinpai, yx_prosf, yx_procs, yx_probx, yx_prohp) values ($1, $2, $3, 5, 30, now(), $4, $5, 3, 1, 0) returning yx_id";
        int first = Db.Id(insert, "有品牌", Seller, Class, brand, 2), second = Db.Id(insert, "无品牌", Seller, Class, 0, 0);
        var b = await Browser.Admin();
        await b.Get(Page);
        await b.Post(new() { ["TextBox1"] = first.ToString(), ["TextBox2"] = second.ToString() }, "Button1");
        Assert.Matches("<ul> <LI><B>开始时间：</B>[^<]*</LI> <LI><B>结束时间：</B>[^<]*</LI><LI><B>保　　修：</B> 有保修 </LI> <LI><B>发　　票：</B> 无发票 </LI> <LI><B>付款方式：</B> 支付宝支付 </LI></ul>", Html(first));
        Assert.Contains("<i>天津河北</i>", Html(first));
        Assert.Contains("索尼", Html(first));
        Assert.Matches("<ul> <LI><B>开始时间：</B>[^<]*</LI> <LI><B>结束时间：</B>[^<]*</LI><LI>", Html(second));
        Assert.Contains("<i>河北</i>", Html(second));
        Assert.DoesNotContain("品　　牌", Html(second));
    }

    [Fact]
    public async Task ProgressBarShowsTheWholeTime()
    {
        int[] ids = Setup();
        var b = await Browser.Admin();
        await b.Get(Page);
        using var con = new Npgsql.NpgsqlConnection(Db.Connection);
        con.Open();
        using (var hold = con.BeginTransaction())
        {
            new Npgsql.NpgsqlCommand("select 1 from yx_product where yx_id=" + ids[0] + " for update", con, hold).ExecuteNonQuery();
            var made = b.Post(new() { ["TextBox1"] = ids[0].ToString(), ["TextBox2"] = ids[2].ToString() }, "Button1");
            await Task.Delay(1500);
            hold.Commit();
            await made;
        }
        var last = System.Text.RegularExpressions.Regex.Matches(b.Html, @"setPgb\('pgbMain',\d+,\d+,(\d+)\)").Last();
        Assert.InRange(int.Parse(last.Groups[1].Value), 1500, 60000);
    }
}
