using Xunit;

/// <summary>The CMS pages: CSS, global tags, page models, tags, modules and the memo.</summary>
public class CmsTests
{
    const string Dir = "/Admin/YX_SitModel/";

    static int Channel(string name) => Db.Id("insert into yx_channel (yx_channelname) values ($1) returning yx_id", name);

    /// <summary>Makes the database refuse a stylesheet whose content is "refused", as a constraint does.</summary>
    static IDisposable RefusedCss()
    {
        Db.Scalar("alter table yx_cmscss add constraint yx_css_refused check (yx_csscontent <> 'refused')");
        return new Undo(() => Db.Scalar("alter table yx_cmscss drop constraint yx_css_refused"));
    }

    sealed class Undo(Action undo) : IDisposable { public void Dispose() => undo(); }

    [Fact]
    public async Task CssIsAddedOnceForTheCurrentSet()
    {
        string skin = Db.Unique("skin_");
        int set = Db.CurrentSet(skin);
        try
        {
            var b = await Browser.Admin();
            await b.Get(Dir + "YX_Admin_Css.aspx?Flag=Add");
            using (RefusedCss())
                await b.Post(new() { ["TextBox2"] = "main", ["TextBox3"] = "refused" }, "Button1");
            Assert.Contains("写入失败", b.Html);
            Assert.DoesNotContain("操作成功", b.Html);
            Assert.False(File.Exists(Path.Combine(Web.Root, skin, "main.css")));
            await b.Post(new() { ["TextBox2"] = "main/x", ["TextBox3"] = "p {}" }, "Button1");
            Assert.Contains("写入失败", b.Html);
            Assert.DoesNotContain("操作成功", b.Html);
            Db.Scalar("delete from yx_cmscss where yx_templatetype=$1", set);
            await b.Post(new() { ["TextBox2"] = "main", ["TextBox3"] = "body { color: red; }" }, "Button1");
            Assert.Equal("body { color: red; }", Db.Scalar("select yx_csscontent from yx_cmscss where yx_templatetype=$1", set));
            Assert.Equal("body { color: red; }", File.ReadAllText(Path.Combine(Web.Root, skin, "main.css")));

            await b.Get(Dir + "YX_Admin_Css.aspx?Flag=Add");
            await b.Post(new() { ["TextBox2"] = "second", ["TextBox3"] = "p {}" }, "Button1");
            Assert.Contains("该套模版的CSS已经存在", b.Html);
            Assert.Equal(1L, Db.Scalar("select count(*) from yx_cmscss where yx_templatetype=$1", set));
        }
        finally { Directory.Delete(Path.Combine(Web.Root, skin), true); }
    }

    [Fact]
    public async Task CssOfTheCurrentSetIsShownAndSaved()
    {
        string skin = Db.Unique("skin_");
        int set = Db.CurrentSet(skin);
        Db.Scalar("insert into yx_cmscss (yx_templatetype, yx_cssname, yx_csscontent) values ($1, 'site', 'a { }')", set);
        try
        {
            var b = await Browser.Admin();
            Assert.Contains("a { }", await b.Get(Dir + "YX_Admin_Css.aspx"));
            using (RefusedCss())
                await b.Post(new() { ["TextBox4"] = "refused" }, "Button3");
            Assert.Contains("写入失败", b.Html);
            Assert.DoesNotContain("操作成功", b.Html);
            Assert.False(File.Exists(Path.Combine(Web.Root, skin, "site.css")));
            await b.Post(new() { ["TextBox1"] = "site/x", ["TextBox4"] = "a { }" }, "Button3");
            Assert.DoesNotContain("操作成功", b.Html);
            await b.Post(new() { ["TextBox1"] = "site", ["TextBox4"] = "a { color: blue; }" }, "Button3");
            Assert.Equal("a { color: blue; }", Db.Scalar("select yx_csscontent from yx_cmscss where yx_templatetype=$1", set));
            Assert.Equal("a { color: blue; }", File.ReadAllText(Path.Combine(Web.Root, skin, "site.css")));
        }
        finally { Directory.Delete(Path.Combine(Web.Root, skin), true); }
    }

    [Fact]
    public async Task GlobalTagsAreListed()
    {
        string name = Db.Unique("global");
        Db.Scalar("insert into yx_cms (yx_cms_name, yx_cms_type, yx_templatetype) values ($1, '1', 1)", name);
        var b = await Browser.Admin();
        Assert.Contains(name, await b.Get(Dir + "YX_Admin_SitCMS.aspx"));
    }

    [Fact]
    public async Task TagIsAddedWithItsChannel()
    {
        int set = Db.CurrentSet();
        string channel = Db.Unique("频道");
        int channelId = Channel(channel);
        string name = Db.Unique("tag");
        var b = await Browser.Admin();
        Assert.Contains(channel, await b.Get(Dir + "YX_Admin_SitCMS.aspx?YX_FS=Add"));
        Assert.Contains("无频道", b.Html);
        await b.Post(new() { ["TextBox1"] = name, ["TextBox4"] = "<b>{$code$}</b>", ["DropDownList2"] = channelId.ToString() }, "Button3");
        Assert.Contains("操作成功", b.Html);
        Assert.Equal("<b>{$code$}</b>", Db.Scalar("select yx_cms_code from yx_cms where yx_cms_name=$1 and yx_cms_type='2' and yx_templatetype=$2 and channeltype=$3", name, set, channelId));
    }

    [Fact]
    public async Task PageModelsAreListedAndAdded()
    {
        int set = Db.CurrentSet();
        string listed = Db.Unique("model");
        Db.Scalar("insert into yx_cmsmodel (yx_templatetype, yx_cmsmodelname, yx_cmstype) values ($1, $2, 'Index')", set, listed);
        var b = await Browser.Admin();
        Assert.Contains(listed, await b.Get(Dir + "YX_Admin_SitModel.aspx"));

        string name = Db.Unique("商品页");
        await b.Get(Dir + "YX_Admin_SitModel.aspx?YX_FS=Add");
        await b.Post(new() { ["YX_fcname"] = name, ["DropDownList2"] = "ShowProduct", ["TextBox2"] = "说明", ["content1"] = "<h1>{$Hope_ProductName$}</h1>" }, "Button1");
        Assert.Equal("ShowProduct", Db.Scalar("select yx_cmstype from yx_cmsmodel where yx_cmsmodelname=$1 and yx_templatetype=$2", name, set));
    }

    [Fact]
    public async Task PageModelIsEdited()
    {
        int set = Db.CurrentSet();
        string name = Db.Unique("edit");
        int id = Db.Id("insert into yx_cmsmodel (yx_templatetype, yx_cmsmodelname, yx_cmstype, yx_cmssm, yx_cmscontent) values ($1, $2, 'Index', 'sm', 'old') returning yx_id", set, name);
        var b = await Browser.Admin();
        Assert.Contains(name, await b.Get(Dir + "YX_Admin_SitModel.aspx?YX_FS=Edit&YX_ID=" + id));
        Assert.Contains("<option selected=\"selected\" value=\"Index\">", b.Html);
        await b.Post(new() { ["TextBox1"] = name + "2", ["DropDownList3"] = "ShowNews", ["TextBox4"] = "new" }, "Button3");
        Assert.Equal("ShowNews", Db.Scalar("select yx_cmstype from yx_cmsmodel where yx_id=$1", id));
        Assert.Equal("new", Db.Scalar("select yx_cmscontent from yx_cmsmodel where yx_id=$1", id));
    }

    [Fact]
    public async Task PageModelsAreDeletedByLinkAndByCheckedRows()
    {
        int set = Db.CurrentSet();
        int one = Db.Id("insert into yx_cmsmodel (yx_templatetype, yx_cmsmodelname) values ($1, 'a') returning yx_id", set);
        int two = Db.Id("insert into yx_cmsmodel (yx_templatetype, yx_cmsmodelname) values ($1, 'b') returning yx_id", set);
        var b = await Browser.Admin();
        await b.Get(Dir + "YX_Admin_SitModel.aspx?YX_FS=Del&YX_CH=" + one);
        Assert.Equal(0L, Db.Scalar("select count(*) from yx_cmsmodel where yx_id=$1", one));
        await b.Get(Dir + "YX_Admin_SitModel.aspx");
        await b.Post(new() { ["YX_CH"] = two.ToString() }, "Button2");
        Assert.Equal(0L, Db.Scalar("select count(*) from yx_cmsmodel where yx_id=$1", two));
    }

    [Fact]
    public async Task PageModelsAreSearched()
    {
        int set = Db.CurrentSet();
        string name = Db.Unique("找");
        int id = Db.Id("insert into yx_cmsmodel (yx_templatetype, yx_cmsmodelname, yx_cmssm) values ($1, $2, 'desc') returning yx_id", set, name);
        Db.Scalar("insert into yx_cmsmodel (yx_templatetype, yx_cmsmodelname) values ($1, 'other')", set);
        var b = await Browser.Admin();
        await b.Get(Dir + "YX_Admin_SitModel.aspx");
        await b.Post(new() { ["sclass"] = "2", ["sj"] = name.Substring(1) }, "Button4");
        Assert.Contains(name, b.Html);
        Assert.DoesNotContain("other", b.Html);
        await b.Post(new() { ["sclass"] = "1", ["sj"] = id.ToString() }, "Button4");
        Assert.Contains(name, b.Html);
        await b.Post(new() { ["sclass"] = "3", ["sj"] = "no such text" }, "Button4");
        Assert.DoesNotContain(name, b.Html);
    }

    [Fact]
    public async Task TagsAreListedByChannelWithTheirPageType()
    {
        int set = Db.CurrentSet();
        int channel = Channel(Db.Unique("c"));
        string name = Db.Unique("tag");
        Db.Scalar("insert into yx_cms (yx_cms_name, yx_cms_type, yx_templatetype, channeltype) values ($1, '2', $2, $3)", name, set, channel);
        var b = await Browser.Admin();
        Assert.DoesNotContain(name, await b.Get(Dir + "YX_Amin_CMS.aspx?YX_FS=Admin"));
        Assert.Contains(name, await b.Get(Dir + "YX_Amin_CMS.aspx?YX_FS=Admin&ChannelID=" + channel));
    }

    [Fact]
    public async Task TagIsEdited()
    {
        int set = Db.CurrentSet();
        int channel = Channel(Db.Unique("c"));
        int id = Db.Id("insert into yx_cms (yx_cms_name, yx_cms_code, yx_cms_type, yx_templatetype, channeltype) values ('t', 'old', '2', $1, 0) returning yx_id", set);
        var b = await Browser.Admin();
        await b.Get(Dir + "YX_Amin_CMS.aspx?YX_FX=" + id);
        Assert.Contains("old", b.Html);
        await b.Post(new() { ["t1"] = "t2", ["t4"] = "new code", ["DropDownList2"] = channel.ToString() }, "Button3");
        Assert.Equal("new code", Db.Scalar("select yx_cms_code from yx_cms where yx_id=$1", id));
        Assert.Equal((short)channel, Db.Scalar("select channeltype from yx_cms where yx_id=$1", id));
    }

    [Fact]
    public async Task CheckedTagsAreDeleted()
    {
        int set = Db.CurrentSet();
        int id = Db.Id("insert into yx_cms (yx_cms_name, yx_cms_type, yx_templatetype) values ('gone', '2', $1) returning yx_id", set);
        var b = await Browser.Admin();
        await b.Get(Dir + "YX_Amin_CMS.aspx?YX_FS=Admin");
        await b.Post(new() { ["YX_CH"] = id.ToString() }, "Button2");
        Assert.Equal(0L, Db.Scalar("select count(*) from yx_cms where yx_id=$1", id));
    }

    [Fact]
    public async Task ModulesAreListedAddedAndDeleted()
    {
        int set = Db.CurrentSet();
        int channel = Channel(Db.Unique("c"));
        string name = Db.Unique("mod");
        var b = await Browser.Admin();
        await b.Get(Dir + "YX_Module.aspx?YX_FS=AddCMS");
        await b.Post(new() { ["t1"] = name, ["t3"] = "sm", ["t4"] = "<div>mod</div>", ["DropDownList2"] = channel.ToString() }, "Button3");
        int id = Db.Id("select yx_id from yx_modcms where yx_modcmsname=$1 and yx_templatetype=$2 and channeltype=$3", name, set, channel);
        Assert.DoesNotContain(name, await b.Get(Dir + "YX_Module.aspx"));
        Assert.Contains(name, await b.Get(Dir + "YX_Module.aspx?ChannelID=" + channel));
        await b.Post(new() { ["YX_CH"] = id.ToString() }, "Button2");
        Assert.Equal(0L, Db.Scalar("select count(*) from yx_modcms where yx_id=$1", id));

        int tag = Db.Id("insert into yx_cms (yx_cms_name, yx_cms_sm, yx_cms_code, yx_cms_type, yx_templatetype) values ($1, 'tag sm', 'tag code', '2', $2) returning yx_id", name + "tag", set);
        Assert.Contains("value=\"" + name + "tag\"", await b.Get(Dir + "YX_Module.aspx?YX_FS=EditCMS&YX_FX=" + tag));
        await b.Post(new() { ["DropDownList2"] = "0" }, "Button3");
        Assert.Equal(1L, Db.Scalar("select count(*) from yx_modcms where yx_modcmsname=$1 and channeltype=0", name + "tag"));
    }

    [Fact]
    public async Task ModulesAreSearched()
    {
        int set = Db.CurrentSet();
        string name = Db.Unique("模块");
        Db.Scalar("insert into yx_modcms (yx_templatetype, yx_modcmsname, yx_modcmssm) values ($1, $2, 'sm')", set, name);
        var b = await Browser.Admin();
        await b.Get(Dir + "YX_Module.aspx");
        await b.Post(new() { ["sclass"] = "2", ["sj"] = name.Substring(2) }, "Button4");
        Assert.Contains(name, b.Html);
        await b.Post(new() { ["sclass"] = "2", ["sj"] = "nothing like it" }, "Button4");
        Assert.DoesNotContain(name, b.Html);
    }

    [Fact]
    public async Task ModuleIsEditedAndKeepsOrChangesItsChannel()
    {
        int set = Db.CurrentSet();
        int channel = Channel(Db.Unique("c"));
        int id = Db.Id("insert into yx_modcms (yx_templatetype, yx_modcmsname, yx_modcmscode, channeltype) values ($1, 'm', 'old', $2) returning yx_id", set, channel);
        var b = await Browser.Admin();
        Assert.Contains("old", await b.Get(Dir + "YX_Edit_Module.aspx?YX_FS=" + id));
        await b.Post(new() { ["t4"] = "kept" }, "Button3");
        Assert.Contains("YX_Module.aspx?ChannelID=" + channel, b.Html);
        Assert.Equal("kept", Db.Scalar("select yx_modcmscode from yx_modcms where yx_id=$1", id));
        await b.Get(Dir + "YX_Edit_Module.aspx?YX_FS=" + id);
        await b.Post(new() { ["DropDownList1"] = "0" }, "Button3");
        Assert.Equal((short)0, Db.Scalar("select channeltype from yx_modcms where yx_id=$1", id));
    }

    [Fact]
    public async Task MemoIsShownAndSaved()
    {
        string file = Path.Combine(Web.Root, "ServerTXT", "bwl.txt");
        string before = File.ReadAllText(file);
        try
        {
            File.WriteAllText(file, "旧的备忘");
            var b = await Browser.Admin();
            Assert.Contains("旧的备忘", await b.Get(Dir + "YX_BWL.aspx"));
            await b.Post(new() { ["TextBox1"] = "新的备忘" }, "Button1");
            Assert.Equal("新的备忘", File.ReadAllText(file));
            Assert.Contains("新的备忘", b.Html);
        }
        finally { File.WriteAllText(file, before); }
    }
}
