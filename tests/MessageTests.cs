using System.Security.Cryptography;
using System.Text;
using Xunit;

/// <summary>Mail to subscribers (YX_SendMail.aspx) and messages between admins (YX_Leavemessage.aspx).</summary>
public class MessageTests
{
    const string Dir = "/Admin/YX_SitModel/";

    [Fact]
    public async Task SubscribersAreMailedTheNewestProductsAndDeleted()
    {
        string mailDir = Path.Combine(Web.Root, "App_Data", "mail");
        if (Directory.Exists(mailDir)) Directory.Delete(mailDir, true);
        Db.Scalar("delete from yx_mailsubscribe");
        int a = Db.Id("insert into yx_mailsubscribe (yx_mail) values ('a@example.com') returning yx_id");
        int c = Db.Id("insert into yx_mailsubscribe (yx_mail) values ('c@example.com') returning yx_id");
        int gone = Db.Id("insert into yx_mailsubscribe (yx_mail) values ('gone@example.com') returning yx_id");
        int product = Db.Id("insert into yx_product (yx_productname) values ('Camera X1') returning yx_id");
        var b = await Browser.Admin();
        await b.Get(Dir + "YX_SendMail.aspx?YX_FS=Del&YX_MID=" + gone);
        Assert.Equal(0L, Db.Scalar("select count(*) from yx_mailsubscribe where yx_id=$1", gone));
        Assert.Contains("c@example.com", b.Html);

        await b.Post(new() { ["yx_id"] = a + "," + c, ["TextBox1"] = "shop@example.com", ["TextBox3"] = "Shop", ["TextBox4"] = "" }, "Button2");
        Assert.Contains("邮件内容填写完整", b.Html);
        Assert.False(Directory.Exists(mailDir) && Directory.GetFiles(mailDir).Length > 0);

        await b.Post(new() { ["yx_id"] = a + "," + c, ["TextBox1"] = "shop@example.com", ["TextBox3"] = "Shop", ["TextBox4"] = "New arrivals", ["TextBox5"] = "Hello friends" }, "Button2");
        Assert.Contains("发送成功", b.Html);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(b.Html, "<option"));
        var mails = Directory.GetFiles(mailDir).Select(File.ReadAllText).ToList();
        Assert.Equal(2, mails.Count);
        foreach (var to in new[] { "a@example.com", "c@example.com" })
        {
            string mail = mails.Single(m => m.Contains("To: " + to));
            Assert.Contains("Subject: New arrivals", mail);
            Assert.Contains("shop@example.com", mail);
            string body = Body(mail);
            Assert.Contains("Hello friends", body);
            Assert.Contains("ShowProduct.aspx?YX_MID=" + product + "' target='_blank'>Camera X1</a>", body);
            Assert.Contains("本商城刚上市的新品", body);
        }
    }

    [Fact]
    public async Task SendingStopsAtItsErrorMessage()
    {
        Db.Scalar("delete from yx_mailsubscribe");
        int bad = Db.Id("insert into yx_mailsubscribe (yx_mail) values ('not-an-address') returning yx_id");
        var b = await Browser.Admin();
        await b.Get(Dir + "YX_SendMail.aspx");
        var form = new Dictionary<string, string> { ["TextBox1"] = "shop@example.com", ["TextBox3"] = "Shop", ["TextBox4"] = "News", ["TextBox5"] = "Hello" };
        await b.Post(form, "Button2");
        Assert.Equal(System.Net.HttpStatusCode.OK, b.Status);
        Assert.Contains("请选择订阅邮箱", b.Html);
        form["yx_id"] = bad.ToString();
        await b.Post(form, "Button2");
        Assert.Contains("发送失败", b.Html);
        Assert.DoesNotContain("发送成功", b.Html);
    }

    /// <summary>The mail's body, decoded from base64 where it is sent so.</summary>
    static string Body(string mail)
    {
        var parts = mail.Split("\r\n\r\n", 2);
        return parts[0].Contains("base64") ? Encoding.UTF8.GetString(Convert.FromBase64String(parts[1].Replace("\r\n", "").Trim())) : parts[1];
    }

    static string Admin()
    {
        string name = Db.Unique("adm");
        string md5 = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes("pw")));
        Db.Scalar("insert into yx_manage (yx_adminuser, yx_adminpwd) values ($1, $2)", name, md5);
        return name;
    }

    [Fact]
    public async Task MessageListPagesKeepTheList()
    {
        string[] senders = Enumerable.Range(0, 21).Select(_ => Admin()).ToArray();
        foreach (string sender in senders) Db.Scalar("insert into yx_leavems (yx_senduser, yx_reluser, yx_start) values ($1, 'admin', 1)", sender);
        try
        {
            var b = await Browser.Admin();
            await b.Get(Dir + "YX_Leavemessage.aspx?Falg=views");
            Assert.Contains("当前页：第2/", await b.Get(b.Link("下一页")));
            await b.Get(Dir + "YX_Leavemessage.aspx?Falg=views");
            Assert.Contains("当前页：第2/", await b.Post(new() { ["__EVENTTARGET"] = "iPage", ["iPage"] = "2" }, null));
            Assert.Contains("当前页：第1/", await b.Get(b.Link("首页")));
        }
        finally
        {
            Db.Scalar("delete from yx_leavems where yx_senduser = any($1)", (object)senders);
            Db.Scalar("delete from yx_manage where yx_adminuser = any($1)", (object)senders);
        }
    }

    static string Text(string file) => File.ReadAllText(Path.Combine(Web.Root, "ServerTXT", file));

    [Fact]
    public async Task AdminsWriteOpenReplyAndClearMessages()
    {
        string me = Admin(), other = Admin();
        int meId = Db.Id("select yx_id from yx_manage where yx_adminuser=$1", me), otherId = Db.Id("select yx_id from yx_manage where yx_adminuser=$1", other);
        var mine = new Browser();
        await mine.Login(me, "pw");
        await mine.Get(Dir + "YX_Leavemessage.aspx?Falg=edit");
        Assert.Contains(">" + other + "<", mine.Html);
        Assert.DoesNotContain(">" + me + "<", mine.Html);
        await mine.Post(new() { ["DropDownList1"] = other, ["TextBox2"] = " " }, "Button4");
        Assert.Contains("不能发送空信息", mine.Html);
        await mine.Get(Dir + "YX_Leavemessage.aspx?Falg=edit");
        await mine.Post(new() { ["DropDownList1"] = other, ["TextBox2"] = "你好，请查收" }, "Button4");
        Assert.Contains("你好，请查收", Text(me + "send" + other + ".txt"));
        Assert.Contains("你好，请查收", Text(other + "rel" + me + ".txt"));
        Assert.Equal(1, Db.Scalar("select yx_start from yx_leavems where yx_senduser=$1 and yx_reluser=$2", me, other));

        var theirs = new Browser();
        await theirs.Login(other, "pw");
        Assert.Contains(me, await theirs.Get(Dir + "YX_Leavemessage.aspx?Falg=views"));
        Assert.Contains("你好，请查收", await theirs.Get(Dir + "YX_Leavemessage.aspx?Falg=view&YX_Id=" + meId));
        Assert.Equal(0, Db.Scalar("select yx_start from yx_leavems where yx_senduser=$1 and yx_reluser=$2", me, other));
        await theirs.Post(new() { ["TextBox14"] = "收到了" }, "Button1");
        Assert.Contains("回复成功", theirs.Html);
        Assert.Contains("你好，请查收", Text(me + "send" + other + ".txt"));
        Assert.Contains("收到了", Text(me + "send" + other + ".txt"));
        Assert.Contains("收到了", Text(other + "rel" + me + ".txt"));

        await mine.Get(Dir + "YX_Leavemessage.aspx?Falg=del&YX_Id=" + otherId);
        Assert.Contains("记录清空", mine.Html);
        Assert.Equal("", Text(me + "send" + other + ".txt"));
        Db.Scalar("update yx_leavems set yx_start=1 where yx_senduser=$1 and yx_reluser=$2", me, other);
        await theirs.Get(Dir + "YX_Leavemessage.aspx?Falg=del&YX_Id=" + meId);
        Assert.Equal("", Text(other + "rel" + me + ".txt"));
        Assert.Equal(0, Db.Scalar("select yx_start from yx_leavems where yx_senduser=$1 and yx_reluser=$2", me, other));

        await mine.Get(Dir + "YX_Leavemessage.aspx?Falg=edit");
        mine.Expire("adminlogin");
        await mine.Post(new() { ["DropDownList1"] = other, ["TextBox2"] = "再发一条" }, "Button4");
        Assert.Contains("登陆超时", mine.Html);
        foreach (var f in Directory.GetFiles(Path.Combine(Web.Root, "ServerTXT"), "adm*.txt")) File.Delete(f);
    }
}
