using System.Text.RegularExpressions;
using Xunit;

/// <summary>The shops page (YX_SecondArea.aspx) with its paging control.</summary>
public class ShopTests
{
    const string Page = "/Admin/YX_SitModel/YX_SecondArea.aspx";

    /// <summary>Replaces all shops with n new ones, the first open; returns their ids.</summary>
    static int[] Shops(int n)
    {
        Db.Scalar("delete from yx_shop");
        return Enumerable.Range(1, n).Select(i => Db.Id("insert into yx_shop (yx_shopuser, yx_shopname, yx_stat) values ($1, $2, $3) returning yx_shopid",
            i == 1 ? "张三" : "owner" + i, "店铺" + i, i == 1 ? 1 : 0)).ToArray();
    }

    static int Rows(string html) => Regex.Matches(html, "name=\"yx_id\"").Count;

    [Fact]
    public async Task ShopsArePagedTwentyAPage()
    {
        int[] ids = Shops(25);
        var b = await Browser.Admin();
        await b.Get(Page);
        Assert.Equal(20, Rows(b.Html));
        Assert.Contains("共25条记录 第1/2页", b.Html);
        await b.Post(new() { ["__EVENTTARGET"] = "WebPager1", ["__EVENTARGUMENT"] = "1" }, null);
        Assert.Equal(5, Rows(b.Html));
        Assert.Contains("value=\"" + ids[24] + "\"", b.Html);
        await b.Post(new() { ["__EVENTTARGET"] = "WebPager1", ["__EVENTARGUMENT"] = "0" }, null);
        Assert.Equal(20, Rows(b.Html));
        Assert.Contains("value=\"" + ids[0] + "\"", b.Html);
    }

    [Fact]
    public async Task ShopsAreSearchedByIdOwnerNameAndState()
    {
        int[] ids = Shops(3);
        var b = await Browser.Admin();
        await b.Get(Page + "?searchtype=1&keyword=" + ids[1]);
        Assert.Equal(1, Rows(b.Html));
        Assert.Contains("店铺2", b.Html);
        await b.Get(Page + "?searchtype=2&keyword=" + Uri.EscapeDataString("张"));
        Assert.Contains("店铺1<", b.Html);
        Assert.Equal(1, Rows(b.Html));
        await b.Get(Page + "?searchtype=3&keyword=" + Uri.EscapeDataString("店铺3"));
        Assert.Equal(1, Rows(b.Html));
        await b.Get(Page + "?searchtype=4&keyword=" + Uri.EscapeDataString("开通"));
        Assert.Equal(1, Rows(b.Html));
        await b.Get(Page + "?searchtype=4&keyword=0");
        Assert.Equal(2, Rows(b.Html));
        await b.Get(Page + "?searchtype=3&keyword=" + Uri.EscapeDataString("没有这个'店"));
        Assert.Equal(0, Rows(b.Html));
        Assert.Contains("共0条记录", b.Html);
    }

    [Fact]
    public async Task ShopsAreOpenedAndClosedOneOrSeveralAtOnce()
    {
        int[] ids = Shops(4);
        var b = await Browser.Admin();
        await b.Get(Page + "?YX_FS=edit&YX_MID=" + ids[1] + "&falg=0");
        Assert.Contains("设置成功", b.Html);
        Assert.Equal(1, Db.Scalar("select yx_stat from yx_shop where yx_shopid=$1", ids[1]));
        await b.Get(Page + "?YX_FS=edit&YX_MID=" + ids[1] + "&falg=1");
        Assert.Equal(0, Db.Scalar("select yx_stat from yx_shop where yx_shopid=$1", ids[1]));
        await b.Post(new() { ["yx_id"] = ids[2] + "," + ids[3] }, "Button2");
        Assert.Equal(3L, Db.Scalar("select count(*) from yx_shop where yx_stat=1"));
        Assert.Equal(0, Db.Scalar("select yx_stat from yx_shop where yx_shopid=$1", ids[1]));
    }
}
