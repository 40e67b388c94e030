using System.Net;
using System.Text.RegularExpressions;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A browser on the running site: it keeps cookies and posts back the page's form.</summary>
public class Browser
{
    static readonly string Site = Environment.GetEnvironmentVariable("YX_SITE") ?? throw new InvalidOperationException("YX_SITE is not set: run the tests with test.sh");
    readonly CookieContainer cookies = new CookieContainer();
    readonly HttpClient http;

    public Browser() => http = new HttpClient(new HttpClientHandler { CookieContainer = cookies });

    public string Html { get; private set; }
    public Uri Url { get; private set; }
    public HttpStatusCode Status { get; private set; }

    public static async Task<Browser> Admin()
    {
        var b = new Browser();
        await b.Login("admin", "admin888");
        return b;
    }

    public async Task Login(string name, string password)
    {
        await Get("/admin/index.aspx");
        await Post(new() { ["TextBox1"] = name, ["TextBox2"] = password }, "Button1");
    }

    /// <summary>Drops a cookie, as a browser does when it expires.</summary>
    public void Expire(string name) => cookies.GetCookies(new Uri(Site))[name].Expired = true;

    public async Task<string> Get(string path) => await Take(await http.GetAsync(new Uri(new Uri(Site), path)));

    /// <summary>Posts the page's form with its own fields, the given values and the clicked button.</summary>
    public async Task<string> Post(Dictionary<string, string> values, string button, string action = null)
    {
        var fields = new List<KeyValuePair<string, string>>();
        foreach (Match m in Regex.Matches(Html, @"<input\b[^>]*>", RegexOptions.IgnoreCase))
        {
            string type = Attr(m.Value, "type") ?? "text", name = Attr(m.Value, "name");
            if (name == null || type is "submit" or "button" or "image") continue;
            if (type is "checkbox" or "radio" && !m.Value.Contains("checked")) continue;
            fields.Add(new(name, Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : "")));
        }
        foreach (Match m in Regex.Matches(Html, @"<textarea\b([^>]*)>(.*?)</textarea>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
            fields.Add(new(Attr(m.Groups[1].Value, "name"), WebUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'))));
        foreach (Match m in Regex.Matches(Html, @"<select\b([^>]*)>(.*?)</select>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
        {
            var options = Regex.Matches(m.Groups[2].Value, @"<option\b[^>]*>").Select(o => o.Value).ToList();
            var chosen = options.FirstOrDefault(o => o.Contains("selected")) ?? options.FirstOrDefault();
            if (chosen != null) fields.Add(new(Attr(m.Groups[1].Value, "name"), Attr(chosen, "value")));
        }
        fields.RemoveAll(f => values.ContainsKey(f.Key));
        fields.AddRange(values.Select(v => new KeyValuePair<string, string>(v.Key, v.Value)));
        if (button != null) fields.Add(new(button, "x"));
        action ??= Attr(Regex.Match(Html, @"<form\b[^>]*>").Value, "action");
        return await Take(await http.PostAsync(new Uri(Url, action), new FormUrlEncodedContent(fields)));
    }

    async Task<string> Take(HttpResponseMessage response)
    {
        Url = response.RequestMessage.RequestUri;
        Status = response.StatusCode;
        Html = await response.Content.ReadAsStringAsync();
        return Html;
    }

    /// <summary>The address of the page's link with the given text.</summary>
    public string Link(string text) => WebUtility.HtmlDecode(Regex.Match(Html, @"href=""([^""]*)""[^>]*>" + text).Groups[1].Value);

    static string Attr(string tag, string name)
    {
        var m = Regex.Match(tag, @"\b" + name + @"\s*=\s*(""([^""]*)""|'([^']*)')", RegexOptions.IgnoreCase);
        return m.Success ? WebUtility.HtmlDecode(m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value) : null;
    }
}

/// <summary>The site's files.</summary>
public static class Web
{
    public static readonly string Root = Environment.GetEnvironmentVariable("YX_WEB") ?? throw new InvalidOperationException("YX_WEB is not set: run the tests with test.sh");
}

/// <summary>The site's database, read and prepared straight in PostgreSQL.</summary>
public static class Db
{
    public static readonly string Connection = Environment.GetEnvironmentVariable("YX_PG") ?? throw new InvalidOperationException("YX_PG is not set: run the tests with test.sh");

    public static object Scalar(string sql, params object[] args)
    {
        using var con = new NpgsqlConnection(Connection);
        con.Open();
        using var cmd = new NpgsqlCommand(sql, con);
        foreach (var a in args) cmd.Parameters.Add(new NpgsqlParameter { Value = a });
        var v = cmd.ExecuteScalar();
        return v == DBNull.Value ? null : v;
    }

    public static int Id(string sql, params object[] args) => Convert.ToInt32(Scalar(sql, args));

    /// <summary>A new template set, made the only one in use (as YX_Tempalte.aspx does).</summary>
    public static int CurrentSet(string dir = "skin")
    {
        Scalar("update yx_template set yx_template_selectedflag=0");
        return Id("insert into yx_template (yx_template_name, yx_template_dir, yx_template_selectedflag) values ($1, $2, 1) returning yx_id", Unique("set"), dir);
    }

    public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
}
