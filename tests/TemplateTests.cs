using Xunit;

/// <summary>Login and the template sets page (YX_Tempalte.aspx).</summary>
public class TemplateTests
{
    const string Page = "/Admin/YX_SitModel/YX_Tempalte.aspx";

    static int NewSet(string name, int selected = 0) =>
        Db.Id("insert into yx_template (yx_template_name, yx_template_dir, yx_template_desc, yx_template_selectedflag) values ($1, 'skin', 'desc', $2) returning yx_id", name, selected);

    [Fact]
    public async Task AdminPageWithoutLoginGoesToLogin()
    {
        var b = new Browser();
        await b.Get(Page + "?Flag=Admin");
        Assert.Equal("/admin/index.aspx", b.Url.AbsolutePath);
    }

    [Fact]
    public async Task WrongPasswordIsRefused()
    {
        var b = new Browser();
        await b.Login("admin", "wrong");
        Assert.Contains("用户名或密码错误", b.Html);
        await b.Get(Page + "?Flag=Admin");
        Assert.Equal("/admin/index.aspx", b.Url.AbsolutePath);
    }

    [Fact]
    public async Task ListsTheSets()
    {
        string name = Db.Unique("list");
        NewSet(name);
        var b = await Browser.Admin();
        Assert.Equal(Page, b.Url.AbsolutePath);
        Assert.Contains(name, await b.Get(Page + "?Flag=Admin"));
    }

    [Fact]
    public async Task AddsASet()
    {
        string name = Db.Unique("新方案");
        var b = await Browser.Admin();
        await b.Get(Page + "?Flag=Add");
        await b.Post(new() { ["t1"] = name, ["t2"] = "skin_add", ["t3"] = "添加的方案" }, "Button3");
        Assert.Contains("操作成功", b.Html);
        Assert.Equal("添加的方案", Db.Scalar("select yx_template_desc from yx_template where yx_template_name=$1", name));
        Assert.Equal(0, Db.Scalar("select yx_template_selectedflag from yx_template where yx_template_name=$1", name));
    }

    [Fact]
    public async Task EditsASet()
    {
        string name = Db.Unique("edit");
        int id = NewSet(name);
        var b = await Browser.Admin();
        Assert.Contains(name, await b.Get(Page + "?Flag=Edit&YX_FX=" + id));
        await b.Post(new() { ["et1"] = name + "改", ["et2"] = "skin_edit" }, "Button1");
        Assert.Equal(name + "改", Db.Scalar("select yx_template_name from yx_template where yx_id=$1", id));
        Assert.Equal("skin_edit", Db.Scalar("select yx_template_dir from yx_template where yx_id=$1", id));
    }

    [Fact]
    public async Task MakesTheCheckedSetCurrent()
    {
        int id = NewSet(Db.Unique("current"));
        var b = await Browser.Admin();
        await b.Get(Page + "?Flag=Admin");
        await b.Post(new() { ["YX_CH"] = id.ToString(), ["DropDownList1"] = "1" }, "Button2");
        Assert.Equal(1, Db.Scalar("select yx_template_selectedflag from yx_template where yx_id=$1", id));
        Assert.Equal(1L, Db.Scalar("select count(*) from yx_template where yx_template_selectedflag=1"));
    }

    [Fact]
    public async Task DeletesCheckedSetsWithTheirRowsButNotTheCurrentOne()
    {
        int id = NewSet(Db.Unique("del"));
        Db.Scalar("insert into yx_cmsmodel (yx_templatetype, yx_cmsmodelname) values ($1, 'm')", id);
        Db.Scalar("insert into yx_cmscss (yx_templatetype, yx_cssname) values ($1, 'c')", id);
        Db.Scalar("insert into yx_modcms (yx_templatetype, yx_modcmsname) values ($1, 'mod')", id);
        Db.Scalar("insert into yx_cms (yx_templatetype, yx_cms_name) values ($1, 'tag')", id);
        var b = await Browser.Admin();
        await b.Get(Page + "?Flag=Admin");
        await b.Post(new() { ["YX_CH"] = id.ToString(), ["DropDownList1"] = "2" }, "Button2");
        Assert.Equal(0L, Db.Scalar("select count(*) from yx_template where yx_id=$1", id));
        foreach (var table in new[] { "yx_cmsmodel", "yx_cmscss", "yx_modcms", "yx_cms" })
            Assert.Equal(0L, Db.Scalar("select count(*) from " + table + " where yx_templatetype=$1", id));

        Db.Scalar("update yx_template set yx_template_selectedflag=0");
        int other = NewSet(Db.Unique("other")), current = NewSet(Db.Unique("keep"), 1);
        await b.Get(Page + "?Flag=Admin");
        await b.Post(new() { ["YX_CH"] = other + "," + current, ["DropDownList1"] = "2" }, "Button2");
        Assert.Contains("选中状态的模板不能删除", b.Html);
        Assert.Equal(2L, Db.Scalar("select count(*) from yx_template where yx_id in ($1, $2)", other, current));
    }
}
