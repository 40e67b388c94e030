using Xunit;

/// <summary>The money pages: escrow orders, shop tiers and review, recharges, bookmarks.</summary>
public class MoneyTests
{
    const string Dir = "/Admin/YX_SitModel/";

    static int User(double money = 0) => Db.Id("insert into yx_userinfo (yx_user, yx_money) values ($1, $2) returning yx_userid", Db.Unique("u"), money);

    static double Money(int user) => (double)Db.Scalar("select yx_money from yx_userinfo where yx_userid=$1", user);

    static int Order(int seller, int buyer, int start, int gua, int product = 0, int count = 1, double price = 30) =>
        Db.Id("insert into yx_orderform (yx_orderformid, yx_proid, yx_proname, yx_userid, yx_reuserid, yx_sumcount, yx_sumprice, yx_orderstart, yx_guastart, yx_zftype) values ($1, $2, 'p', $3, $4, $5, $6, $7, $8, 1) returning yx_id",
            Db.Unique("NO"), product, seller, buyer, count, price, start, gua);

    [Fact]
    public async Task EscrowOrdersAreListedByState()
    {
        int seller = User(), buyer = User();
        int open = Order(seller, buyer, 4, 0), done = Order(seller, buyer, 4, 1);
        string openNo = (string)Db.Scalar("select yx_orderformid from yx_orderform where yx_id=$1", open);
        string doneNo = (string)Db.Scalar("select yx_orderformid from yx_orderform where yx_id=$1", done);
        var b = await Browser.Admin();
        await b.Get(Dir + "YX_Guarantee.aspx?falg=uncheck");
        Assert.Contains(openNo, b.Html);
        Assert.DoesNotContain(doneNo, b.Html);
        Assert.Contains("已入帐", await b.Get(Dir + "YX_Guarantee.aspx?falg=check"));
        Assert.Contains(doneNo, b.Html);
        Assert.Contains("当前页：第1/", b.Html);
    }

    [Fact]
    public async Task ConfirmedOrderIsCreditedOnce()
    {
        int seller = User(10), buyer = User();
        int order = Order(seller, buyer, 4, 0, price: 30);
        var b = await Browser.Admin();
        await b.Get(Dir + "YX_Guarantee.aspx?falg=edit&YX_MID=" + order + "&orderidstart=4&guastart=0");
        Assert.Contains("入帐成功", b.Html);
        Assert.Equal(40.0, Money(seller));
        Assert.Equal(1, Db.Scalar("select yx_guastart from yx_orderform where yx_id=$1", order));
        Assert.Contains("已经入帐订单", await b.Get(Dir + "YX_Guarantee.aspx?falg=edit&YX_MID=" + order + "&orderidstart=4&guastart=1"));
        Assert.Contains("已经入帐订单", await b.Get(Dir + "YX_Guarantee.aspx?falg=edit&YX_MID=" + order + "&orderidstart=4&guastart=0"));
        int shipped = Order(seller, buyer, 2, 0, price: 30);
        Assert.Contains("交易未完成订单", await b.Get(Dir + "YX_Guarantee.aspx?falg=edit&YX_MID=" + shipped + "&orderidstart=4&guastart=0"));
        Assert.Equal(40.0, Money(seller));
    }

    [Fact]
    public async Task UnpaidOrderIsClosedWithItsStockBack()
    {
        int product = Db.Id("insert into yx_product (yx_productname, yx_kcnum, yx_xsnum) values ('p', 5, 3) returning yx_id");
        int order = Order(User(), User(), 1, 0, product, count: 2);
        var b = await Browser.Admin();
        await b.Get(Dir + "YX_Guarantee.aspx?falg=del&YX_MID=" + order + "&orderidstart=1&guastart=0");
        Assert.Equal(6, Db.Scalar("select yx_orderstart from yx_orderform where yx_id=$1", order));
        Assert.Equal(7, Db.Scalar("select yx_kcnum from yx_product where yx_id=$1", product));
        Assert.Equal(1, Db.Scalar("select yx_xsnum from yx_product where yx_id=$1", product));
        Assert.Contains("只能关闭买家未付款的订单", await b.Get(Dir + "YX_Guarantee.aspx?falg=del&YX_MID=" + order + "&orderidstart=4&guastart=0"));
        int paid = Order(User(), User(), 2, 0, product, count: 2);
        Assert.Contains("只能关闭买家未付款的订单", await b.Get(Dir + "YX_Guarantee.aspx?falg=del&YX_MID=" + paid + "&orderidstart=1&guastart=0"));
        Assert.Equal(2, Db.Scalar("select yx_orderstart from yx_orderform where yx_id=$1", paid));
        Assert.Equal(7, Db.Scalar("select yx_kcnum from yx_product where yx_id=$1", product));
    }

    [Fact]
    public async Task EscrowOrdersAreSearched()
    {
        int seller = User(), buyer = User();
        int order = Order(seller, buyer, 2, 0);
        string no = (string)Db.Scalar("select yx_orderformid from yx_orderform where yx_id=$1", order);
        string sellerName = (string)Db.Scalar("select yx_user from yx_userinfo where yx_userid=$1", seller);
        var b = await Browser.Admin();
        await b.Get(Dir + "YX_Guarantee.aspx");
        await b.Post(new() { ["Text_orderid"] = no }, "But_sech");
        Assert.Contains(no, b.Html);
        Assert.Contains("共有1条记录", b.Html);
        await b.Post(new() { ["Text_orderid"] = "", ["Text_sell"] = sellerName }, "But_sech");
        Assert.Contains(no, b.Html);
        await b.Post(new() { ["Text_sell"] = "", ["Text_buy"] = "x' or '1'='1" }, "But_sech");
        Assert.Contains("注意非法输入", b.Html);
    }

    [Fact]
    public async Task CheckedOrdersAreCreditedOrClosed()
    {
        int seller = User();
        int a = Order(seller, User(), 4, 0, price: 5), c = Order(seller, User(), 4, 0, price: 7);
        int product = Db.Id("insert into yx_product (yx_productname, yx_kcnum, yx_xsnum) values ('p', 0, 4) returning yx_id");
        int unpaid = Order(seller, User(), 1, 0, product, count: 4);
        var b = await Browser.Admin();
        await b.Get(Dir + "YX_Guarantee.aspx");
        await b.Post(new() { ["YX_CH"] = a + "," + c, ["DropD_type"] = "0" }, "But_edit");
        Assert.Equal(12.0, Money(seller));
        await b.Post(new() { ["YX_CH"] = unpaid + "," + a, ["DropD_type"] = "1" }, "But_edit");
        Assert.Equal(6, Db.Scalar("select yx_orderstart from yx_orderform where yx_id=$1", unpaid));
        Assert.Equal(4, Db.Scalar("select yx_orderstart from yx_orderform where yx_id=$1", a));
        Assert.Equal(4, Db.Scalar("select yx_kcnum from yx_product where yx_id=$1", product));
    }

    static int Tier(string name, double money, int ordinal, int num = 10) =>
        Db.Id("insert into yx_store (yx_name, yx_money, yx_ordinal, yx_num) values ($1, $2, $3, $4) returning yx_id", name, money, ordinal, num);

    static int Shop(int owner, int tier, int djstart, int days, int ms = 0, DateTime? end = null) =>
        Db.Id("insert into yx_shop (yx_shopuserid, yx_shopuser, yx_shopname, yx_shopdj, yx_shopdjstart, yx_daytime, yx_shopms, yx_endtime) values ($1, 'owner', $2, $3, $4, $5, $6, $7) returning yx_shopid",
            owner, Db.Unique("shop"), tier, djstart, days, ms, end ?? DateTime.Now.AddDays(30));

    static void NoTiersOrShops() => Db.Scalar("delete from yx_shop; delete from yx_store where yx_id<>0");

    [Fact]
    public async Task TiersAreListedAddedAndAPriorityIsUsedOnce()
    {
        NoTiersOrShops();
        Tier("金牌", 100, 2);
        var b = await Browser.Admin();
        Assert.Contains("金牌", await b.Get(Dir + "YX_RankStore.aspx?falg=mager"));
        await b.Get(Dir + "YX_RankStore.aspx?falg=add");
        await b.Post(new() { ["YX_Dl"] = "银 牌", ["YX_Je"] = "50.5", ["Text_sx"] = "1", ["Text_num"] = "20" }, "But_add");
        Assert.Contains("添加成功", b.Html);
        Assert.Equal(50.5, Db.Scalar("select yx_money from yx_store where yx_name='银牌' and yx_ordinal=1 and yx_num=20"));
        await b.Post(new() { ["YX_Dl"] = "铜牌", ["YX_Je"] = "5", ["Text_sx"] = "2", ["Text_num"] = "5" }, "But_add");
        Assert.Contains("店铺优先级已存在", b.Html);
        Assert.Equal(0L, Db.Scalar("select count(*) from yx_store where yx_name='铜牌'"));
    }

    [Fact]
    public async Task TierIsEdited()
    {
        NoTiersOrShops();
        int id = Tier("旧", 10, 3);
        Tier("other", 10, 4);
        var b = await Browser.Admin();
        Assert.Contains("value=\"旧\"", await b.Get(Dir + "YX_RankStore.aspx?falg=edit&names=旧&moneys=10&xuehao=3&num=10&YX_MID=" + id));
        await b.Post(new() { ["Text_dls"] = "新", ["Text_sxs"] = "4" }, "But_edit");
        Assert.Contains("店铺优先级已存在", b.Html);
        await b.Post(new() { ["Text_dls"] = "新", ["Text_Jes"] = "12", ["Text_sxs"] = "3" }, "But_edit");
        Assert.Contains("修改成功", b.Html);
        Assert.Equal(12.0, Db.Scalar("select yx_money from yx_store where yx_id=$1 and yx_name='新'", id));
    }

    [Fact]
    public async Task TiersAreDeletedUnlessAShopUsesThem()
    {
        NoTiersOrShops();
        int used = Tier("used", 1, 1), free = Tier("free", 1, 2), other = Tier("other", 1, 3);
        Shop(User(), used, 0, 10);
        var b = await Browser.Admin();
        Assert.Contains("还存在该等级的会员\\n请先删除", await b.Get(Dir + "YX_RankStore.aspx?falg=del&YX_MID=" + used));
        await b.Get(Dir + "YX_RankStore.aspx?falg=del&YX_MID=" + free);
        Assert.Equal(1L, Db.Scalar("select count(*) from yx_store where yx_id in ($1, $2)", used, free));
        await b.Get(Dir + "YX_RankStore.aspx?falg=mager");
        await b.Post(new() { ["yx_id"] = other + "," + used }, "But_del");
        Assert.Contains("还存在该等级的会员", b.Html);
        await b.Get(Dir + "YX_RankStore.aspx?falg=mager");
        await b.Post(new() { ["yx_id"] = other + ",0" }, "But_del");
        Assert.Contains("不能删除默认值", b.Html);
        Assert.Equal(3L, Db.Scalar("select count(*) from yx_store where yx_id in ($1, $2, 0)", used, other));
        await b.Get(Dir + "YX_RankStore.aspx?falg=mager");
        await b.Post(new() { ["yx_id"] = other.ToString() }, "But_del");
        Assert.Equal(0L, Db.Scalar("select count(*) from yx_store where yx_id=$1", other));
    }

    [Fact]
    public async Task ShopIsApprovedWhenTheOwnerCanPay()
    {
        NoTiersOrShops();
        int tier = Tier("金牌", 30, 1);
        int owner = User(100), poor = User(10);
        int shop = Shop(owner, tier, 1, 10);
        Shop(poor, tier, 1, 10);
        var b = await Browser.Admin();
        Assert.Contains("未审核", await b.Get(Dir + "YX_RankStore.aspx?falg=check&Stat=unload"));
        await b.Get(Dir + "YX_RankStore.aspx?falg=start&YX_MID=" + owner + "&dj=" + tier + "&djstart=1");
        Assert.Contains("审核成功", b.Html);
        Assert.Equal(70.0, Money(owner));
        Assert.Equal(0, Db.Scalar("select yx_shopdjstart from yx_shop where yx_shopid=$1", shop));
        var end = (DateTime)Db.Scalar("select yx_endtime from yx_shop where yx_shopid=$1", shop);
        Assert.InRange(end, DateTime.Now.AddDays(10).AddMinutes(-5), DateTime.Now.AddDays(10).AddMinutes(5));
        Assert.Contains("已审核", await b.Get(Dir + "YX_RankStore.aspx?falg=start&YX_MID=" + owner + "&dj=" + tier + "&djstart=0"));
        Assert.Contains("该帐户余额不足", await b.Get(Dir + "YX_RankStore.aspx?falg=start&YX_MID=" + poor + "&dj=" + tier + "&djstart=1"));
        Assert.Equal(10.0, Money(poor));
        Assert.Equal(70.0, Money(owner));
    }

    [Fact]
    public async Task CheckedShopsAreApprovedRenewedOrDropped()
    {
        NoTiersOrShops();
        int tier = Tier("金牌", 20, 1);
        int a = User(50), c = User(50);
        int pendingA = Shop(a, tier, 1, 5), pendingC = Shop(c, tier, 1, 5);
        var b = await Browser.Admin();
        await b.Get(Dir + "YX_RankStore.aspx?falg=check");
        await b.Post(new() { ["YX_CH"] = pendingA + "," + pendingC, ["DropD_type"] = "0" }, "But_check");
        Assert.Equal(0L, Db.Scalar("select count(*) from yx_shop where yx_shopdjstart<>0"));
        Assert.Equal(30.0, Money(a));

        int d = User(50), f = User(50);
        int renew = Shop(d, tier, 0, 7, 0, DateTime.Now.AddDays(-1)), drop = Shop(f, tier, 0, 7, 1, DateTime.Now.AddDays(-1));
        await b.Get(Dir + "YX_RankStore.aspx?falg=check&Stat=old");
        Assert.Contains("已过期", b.Html);
        await b.Post(new() { ["YX_CH"] = renew + "," + drop, ["DropD_type"] = "1" }, "But_check");
        Assert.Equal(30.0, Money(d));
        Assert.True((DateTime)Db.Scalar("select yx_endtime from yx_shop where yx_shopid=$1", renew) > DateTime.Now.AddDays(6));
        Assert.Equal(0, Db.Scalar("select yx_shopdj from yx_shop where yx_shopid=$1", drop));

        int reset = Shop(f, tier, 0, 7, 1, DateTime.Now.AddDays(-1));
        await b.Post(new() { ["YX_CH"] = reset.ToString(), ["DropD_type"] = "2" }, "But_check");
        Assert.Equal(0, Db.Scalar("select yx_shopdj + yx_daytime + yx_shopms from yx_shop where yx_shopid=$1", reset));
    }

    [Fact]
    public async Task RenewalModeLeavesShopsThatHaveNotExpired()
    {
        NoTiersOrShops();
        int tier = Tier("金牌", 20, 1);
        int owner = User(50);
        DateTime end = DateTime.Today.AddDays(5);
        int live = Shop(owner, tier, 0, 7, 0, end), applied = Shop(User(50), tier, 0, 7, 1, end);
        var b = await Browser.Admin();
        await b.Get(Dir + "YX_RankStore.aspx?falg=check");
        await b.Post(new() { ["YX_CH"] = live + "," + applied, ["DropD_type"] = "2" }, "But_check");
        Assert.Contains("自动筛选操作完成", b.Html);
        Assert.Equal(50.0, Money(owner));
        Assert.Equal(end, Db.Scalar("select yx_endtime from yx_shop where yx_shopid=$1", live));
        Assert.Equal(2L, Db.Scalar("select count(*) from yx_shop where yx_shopdj=$1 and yx_daytime=7", tier));
    }

    [Fact]
    public async Task ShopReviewPagesKeepTheFilter()
    {
        NoTiersOrShops();
        int tier = Tier("金牌", 20, 1);
        for (int i = 0; i < 41; i++) Shop(User(), tier, 1, 5);
        var b = await Browser.Admin();
        await b.Get(Dir + "YX_RankStore.aspx?falg=check&Stat=unload");
        string next = b.Link("下一页");
        Assert.Contains("Stat=unload", next);
        Assert.Contains("当前：2/3页", await b.Get(next));
        Assert.Contains("当前：2/3页", await b.Post(new() { ["__EVENTTARGET"] = "iPages", ["iPages"] = "2" }, null));
        Assert.Contains("?falg=check&Stat=unload&iPages=1", b.Link("首页"));
    }

    [Fact]
    public async Task RechargeGetsItsOrderNumberNetAmountAndPaymentLink()
    {
        int user = User();
        string name = (string)Db.Scalar("select yx_user from yx_userinfo where yx_userid=$1", user);
        int paying = Db.Id("insert into yx_rui (yx_userid, yx_money, yx_start) values ($1, 200, 30) returning yx_id", user);
        Db.Id("insert into yx_rui (yx_userid, yx_money, yx_start) values ($1, 50, 20) returning yx_id", user);
        Db.Scalar("update yx_webinfo set yx_ratio=5");
        Db.Scalar("update yx_onlinepayment set yx_hankxx='M1001', yx_hankuser='KEY' where yx_id=2");
        var b = await Browser.Admin();
        Assert.Contains(name, await b.Get(Dir + "YX_Rui.aspx?Stat=Paying"));
        Assert.DoesNotContain(">50<", b.Html);
        await b.Get(Dir + "YX_Rui.aspx?YX_FS=edit&YX_MID=" + paying + "&userid=" + user);
        Assert.Equal(190.0, Db.Scalar("select yx_rui from yx_rui where yx_id=$1", paying));
        string no = (string)Db.Scalar("select yx_orderid from yx_rui where yx_id=$1", paying);
        var numbered = DateTime.ParseExact(no, "yyyyMMddHHmmssfff", null);
        Assert.InRange(numbered, DateTime.Now.AddMinutes(-5), DateTime.Now);
        Assert.Contains("payonline/chinabank/Send.aspx?v_mid=M1001&v_oid=" + no + "&v_amount=190.00", b.Html.Replace("\\u0026", "&"));
    }

    [Fact]
    public async Task BookmarksAreListedAndDeleted()
    {
        Db.Scalar("delete from yx_mark");
        int user = User();
        int cls = Db.Id("insert into yx_productclass (yx_classname) values ('数码') returning yx_id");
        int one = Db.Id("insert into yx_mark (yx_userid, yx_name, yx_classid) values ($1, '相机', $2) returning yx_id", user, cls);
        int two = Db.Id("insert into yx_mark (yx_userid, yx_name, yx_classid) values ($1, '手机', $2) returning yx_id", user, cls);
        var b = await Browser.Admin();
        await b.Get(Dir + "YX_pals.aspx");
        Assert.Contains("相机", b.Html);
        Assert.Contains("数码", b.Html);
        Assert.Contains("共有2条记录", b.Html);
        await b.Post(new(), null, "YX_pals.aspx?YX_FS=Del&YX_MID=" + one);
        Assert.Equal(0L, Db.Scalar("select count(*) from yx_mark where yx_id=$1", one));
        await b.Post(new(), "Button2");
        Assert.Contains("请选择项", b.Html);
        await b.Post(new() { ["YX_CH"] = two.ToString() }, "Button2");
        Assert.Equal(0L, Db.Scalar("select count(*) from yx_mark"));
    }
}
