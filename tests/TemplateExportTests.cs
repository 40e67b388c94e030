using Xunit;

/// <summary>The template export and import page (DAOTempalte.aspx). Mono has no OleDb, so the
/// copying itself can't run here; the list and the file-name check can.</summary>
public class TemplateExportTests
{
    const string Page = "/Admin/YX_SitModel/DAOTempalte.aspx";

    [Fact]
    public async Task SetsAreListedOnBothPanels()
    {
        string name = Db.Unique("导出");
        Db.Scalar("insert into yx_template (yx_template_name, yx_template_dir) values ($1, 'skin')", name);
        var b = await Browser.Admin();
        foreach (var flag in new[] { "DaoC", "DaoR" })
        {
            await b.Get(Page + "?Flag=" + flag);
            Assert.Contains(name, b.Html);
            Assert.Contains("name=\"YX_CH\"", b.Html);
        }
        Assert.Contains("Button1", b.Html);
        Assert.DoesNotContain("Button3", b.Html);
    }

    [Fact]
    public async Task AFileNameOutsideTemplateDataIsRefused()
    {
        int id = Db.Id("insert into yx_template (yx_template_name) values ('x') returning yx_id");
        var b = await Browser.Admin();
        await b.Get(Page + "?Flag=DaoC");
        await b.Post(new() { ["YX_CH"] = id.ToString(), ["t1"] = "../x" }, "Button3");
        Assert.Contains("文件名无效", b.Html);
        await b.Get(Page + "?Flag=DaoR");
        await b.Post(new() { ["t1"] = "../../x" }, "Button1");
        Assert.Contains("文件名无效", b.Html);
        Assert.False(File.Exists(Path.Combine(Web.Root, "x.mdb")));
    }

    [Fact]
    public async Task ExportWithNoSetTickedOnlyAsksForOne()
    {
        var b = await Browser.Admin();
        await b.Get(Page + "?Flag=DaoC");
        await b.Post(new() { ["t1"] = "x" }, "Button3");
        Assert.Equal(System.Net.HttpStatusCode.OK, b.Status);
        Assert.Contains("请选择要导出的模板", b.Html);
    }
}
