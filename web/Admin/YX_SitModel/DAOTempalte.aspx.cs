/*
 * Copies site template data between SQL Server tables reached through Exsql and an Access .mdb
 * file under Template_data, in either direction. Page_Load uses the Flag query value to choose
 * which panel is shown, fills default names and binds the template list. Button3_Click exports the
 * checked template IDs. It checks the file path, creates the .mdb with ADOX when absent, can clear
 * those IDs from it, then copies model, CSS, module, template and CMS rows one table at a time.
 * Button1_Click imports every row of the named file back into SQL Server and can delete the
 * matching SQL rows first. The tempstr field carries the export file path into ExecSql.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.OleDb;
using ADOX;
using ChangeHope;

public class Admin_YX_SitModel_DAOTempalte : System.Web.UI.Page
{
    protected Admin_YX_CheckLogin chk1;
    protected HtmlHead Head1;
    protected HyperLink HyperLink1;
    protected HyperLink HyperLink2;
    protected DataGrid dg1;
    protected TextBox t1;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected Button Button3;
    protected CheckBox CheckBox1;
    protected Panel Panel2;
    protected TextBox TextBox1;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected Button Button1;
    protected CheckBox CheckBox2;
    protected Panel Panel1;
    protected HtmlForm form1;
    protected Admin_Admin_Btm chp1;

    /// <summary>
    /// SQL Server helper shared by every handler. Its con connection feeds the adapters and
    /// SqlCommands, and Open/Close wrap each direct command execution.
    /// </summary>
    YX_sql Exsql = new YX_sql();
    /// <summary>
    /// Path of the Access file relative to the site root, e.g. '/Template_data/Tempalte.mdb' on
    /// export. ExecSql reads it, so it must be set before any ExecSql call. As an instance field it
    /// starts empty on every request.
    /// </summary>
    private string tempstr = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // DaoR shows Panel1 alone; DaoC, a missing Flag or any other value shows Panel2 alone.
            if (Request["Flag"] == "DaoC")
            {
                Panel1.Visible = false;
                Panel2.Visible = true;
            }
            else if (Request["Flag"] == "DaoR")
            {
                Panel1.Visible = true;
                Panel2.Visible = false;
            }
            else
            {
                Panel1.Visible = false;
                Panel2.Visible = true;
            }
            // Defaults are set only on the first request, so text the user edits survives
            // postbacks. Both the export and import handlers read t1.
            t1.Text = "Tempalte.mdb";
            TextBox1.Text = "\\Template_data\\Tempalte";
            BindTemplate();
        }
    }
    /// <summary>
    /// Exports the templates whose IDs were posted as YX_CH. Nothing is written and no message is
    /// shown when none of the IDs match a YX_Template row.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {
        int Flag = 0;
        string sqlclass = "";
        string ExecStr = "";
        if (CheckBox1.Checked)
        {
            Flag = 1;
        }
        // Several checked inputs named YX_CH arrive as one comma-joined value, e.g. '3,7'.
        // SafeIdList keeps only integers, so the list can be pasted into every IN clause below.
        if (Request["YX_CH"] != null)
        {
            sqlclass = SafeIdList(Request["YX_CH"]);
        }
        else
        {
            ChangeHope_fc.Show_Msg("请选择要导出的模板");
            return;
        }
        // The IDs are first checked against YX_Template; the same rows are fetched again later for
        // the actual copy.
        string Sqlstr = "select * from YX_Template where YX_ID in (" + sqlclass + ")";
        SqlCommand sqlcmd = new SqlCommand(Sqlstr, Exsql.con);
        SqlDataAdapter sda = new SqlDataAdapter(sqlcmd);
        DataSet ds = new DataSet();
        sda.Fill(ds, "Temp");
        DataTable dt = ds.Tables["Temp"];
        if (dt.Rows.Count > 0)
        {
            // t1 'Backup' becomes '/Template_data/Backup.mdb'. A name already containing '.mdb'
            // anywhere, such as 'a.mdb.bak', is kept as typed.
            tempstr = "/Template_data/" + t1.Text;
            if (!tempstr.Contains(".mdb"))
            {
                tempstr += ".mdb";
            }
            // This check runs before any directory or file is created, so a name such as '../x'
            // that resolves outside Template_data stops here.
            if (!IsInTemplateData(tempstr))
            {
                ChangeHope_fc.Show_Msg("文件名无效");
                return;
            }
            Catalog catalog = new CatalogClass();
            // Template_data is created under the application root when missing, so Catalog.Create
            // has a folder to write into.
            string MapPath = Server.MapPath("~");
            if (!System.IO.Directory.Exists(MapPath + "/Template_data/"))
            {
                System.IO.Directory.CreateDirectory(MapPath + "/Template_data/");
            }
            // ADOX builds a new empty Jet database only when the file is absent. An existing file
            // is reused and appended to.
            if (!System.IO.File.Exists(MapPath + tempstr))
            {
                string str = "provider=Microsoft.Jet.OleDb.4.0;Data Source=" + MapPath + tempstr + ";";
                catalog.Create(str);
            }
            // With CheckBox1 ticked, rows for the selected IDs are first removed from the Access
            // file, so a repeat export does not duplicate them. This relies on tempstr being set
            // above, since ExecSql opens the file through it.
            if (Flag == 1)
            {
                ExecStr = "delete from CmsModel where YX_TemplateType in (" + sqlclass + ")";
                ExecSql(ExecStr);
                ExecStr = "delete from Css where YX_TemplateType in (" + sqlclass + ")";
                ExecSql(ExecStr);
                ExecStr = "delete from ModCms where YX_TemplateType in (" + sqlclass + ")";
                ExecSql(ExecStr);
                ExecStr = "delete from Tempalte where YX_ID in (" + sqlclass + ")";
                ExecSql(ExecStr);
                ExecStr = "delete from User_Cms where YX_TemplateType in (" + sqlclass + ")";
                ExecSql(ExecStr);
            }
            // One Access helper is reused for most export inserts, opened and closed around each
            // row.
            YX_TemplateSql Ttsql = new YX_TemplateSql(tempstr);
            //to cmsmodel
            ExecStr = "select * from YX_CmsModel where YX_TemplateType in (" + sqlclass + ")";

            // This adapter is reused for every later query by swapping its SelectCommand. Each
            // result goes into the same DataSet under its own table name, tab1 to tab5.
            SqlDataAdapter cmsmodelsda = new SqlDataAdapter(ExecStr, Exsql.con);

            DataSet cmsmodelds = new DataSet();

            cmsmodelsda.Fill(cmsmodelds, "tab1");

            DataTable cmsmodeldt = cmsmodelds.Tables["tab1"];

            for (int i = 0; i < cmsmodeldt.Rows.Count; i++)
            {
                DataRow dr1 = cmsmodeldt.Rows[i];
                // Short text columns are inlined with single quotes doubled, e.g. O'Hara becomes
                // O''Hara, and numeric columns go through Convert.ToInt32. Only the large content
                // column is passed as a parameter.
                ExecStr = @"insert into CMSModel (YX_TemplateType,YX_CMSModelName,YX_CMSType,YX_CMSSM,YX_CMSContent,ChannelID) values " +
                "(" +
               Convert.ToInt32(dr1["YX_TemplateType"]) + ",'" +
               dr1["YX_CMSModelName"].ToString().Replace("'", "''") + "','" +
               dr1["YX_CMSType"].ToString().Replace("'", "''") + "','" +
               dr1["YX_CMSSM"].ToString().Replace("'", "''") + "',@YX_CMSContent," +
               Convert.ToInt32(dr1["ChannelID"]) + " )";
                OleDbCommand cmsmodelcmd = new OleDbCommand(ExecStr, Ttsql.con);
                // OleDb binds parameters by position, not by name, so this single parameter fills
                // the one @ placeholder in the statement.
                cmsmodelcmd.Parameters.Add(new OleDbParameter("@YX_CMSContent", OleDbType.LongVarChar));
                cmsmodelcmd.Parameters["@YX_CMSContent"].Value = dr1["YX_CMSContent"].ToString();
                Ttsql.Open();
                cmsmodelcmd.ExecuteNonQuery();
                Ttsql.Close();
            }
            //to css
            ExecStr = "select * from YX_CMSCSS where YX_TemplateType in (" + sqlclass + ")";
            SqlCommand csscmd = new SqlCommand(ExecStr, Exsql.con);
            cmsmodelsda.SelectCommand = csscmd;
            cmsmodelsda.Fill(cmsmodelds, "tab2");

            DataTable cssdt = cmsmodelds.Tables["tab2"];
            for (int i = 0; i < cssdt.Rows.Count; i++)
            {
                DataRow dr1 = cssdt.Rows[i];
                ExecStr = "insert into Css (YX_TemplateType,YX_CssName,YX_CssContent) values " +
                "(" +
                Convert.ToInt32(dr1["YX_TemplateType"]) + ",'" +
                dr1["YX_CssName"].ToString().Replace("'", "''") + "',@YX_CssContent)";
                OleDbCommand osscmd = new OleDbCommand(ExecStr, Ttsql.con);
                osscmd.Parameters.Add(new OleDbParameter("@YX_CssContent", OleDbType.LongVarChar));
                osscmd.Parameters["@YX_CssContent"].Value = dr1["YX_CssContent"].ToString();
                Ttsql.Open();
                osscmd.ExecuteNonQuery();
                Ttsql.Close();
            }
            //to modcms
            ExecStr = "select * from YX_ModCms where YX_TemplateType in (" + sqlclass + ")";
            SqlCommand modcmscmd = new SqlCommand(ExecStr, Exsql.con);
            cmsmodelsda.SelectCommand = modcmscmd;
            cmsmodelsda.Fill(cmsmodelds, "tab4");
            DataTable modcmsdt = cmsmodelds.Tables["tab4"];
            for (int i = 0; i < modcmsdt.Rows.Count; i++)
            {
                DataRow modcmsdr = modcmsdt.Rows[i];
                ExecStr =   @"insert into ModCms (YX_TemplateType,YX_ModCMSName,YX_ModCMSSM,YX_ModCMSCode,ChannelType) values "+
                "(" +
                Convert.ToInt32(modcmsdr["YX_TemplateType"]) + ",'" +
                modcmsdr["YX_ModCMSName"].ToString().Replace("'", "''") + "','" +
                modcmsdr["YX_ModCMSSM"].ToString().Replace("'", "''") + "',@YX_ModCMSCode," +
                Convert.ToInt32(modcmsdr["ChannelType"]) + ")";
                OleDbCommand cmsmodcmscmd = new OleDbCommand(ExecStr, Ttsql.con);
                cmsmodcmscmd.Parameters.Add(new OleDbParameter("@YX_ModCMSCode", OleDbType.LongVarChar));
                cmsmodcmscmd.Parameters["@YX_ModCMSCode"].Value = modcmsdr["YX_ModCMSCode"].ToString();
                Ttsql.Open();
                cmsmodcmscmd.ExecuteNonQuery();
                Ttsql.Close();
            }
            //to template
            ExecStr = "select * from YX_Template where YX_ID in (" + sqlclass + ")";
            SqlCommand temptpcmd = new SqlCommand(ExecStr, Exsql.con);
            cmsmodelsda.SelectCommand = temptpcmd;
            cmsmodelsda.Fill(cmsmodelds, "tab3");
            DataTable temptpdt = cmsmodelds.Tables["tab3"];
            for (int i = 0; i < temptpdt.Rows.Count; i++)
            {
                DataRow temptpdr = temptpdt.Rows[i];
                // Template rows keep their source YX_ID, so the YX_TemplateType values copied into
                // the other tables still point at them. Unlike the other loops, these inserts go
                // through ExecSql, which opens its own connection for each row.
                ExecStr = "insert into Tempalte (YX_ID,YX_Template_Name,YX_Template_Dir,YX_Template_Desc) values (" +
                Convert.ToInt32(temptpdr["YX_ID"]) + ",'" +
                temptpdr["YX_Template_Name"].ToString().Replace("'", "''") + "','" +
                temptpdr["YX_Template_Dir"].ToString().Replace("'", "''") + "','" +
                temptpdr["YX_Template_Desc"].ToString().Replace("'", "''") + "')";
                ExecSql(ExecStr);
            }
            //to CMS
            ExecStr = "select * from YX_CMS where YX_TemplateType in (" + sqlclass + ")";
            SqlCommand cmscmd = new SqlCommand(ExecStr, Exsql.con);
            cmsmodelsda.SelectCommand = cmscmd;
            cmsmodelsda.Fill(cmsmodelds, "tab5");
            DataTable cmsdt = cmsmodelds.Tables["tab5"];
            for (int i = 0; i < cmsdt.Rows.Count; i++)
            {
                DataRow cmsdr = cmsdt.Rows[i];
                // CMS rows land in the Access table User_Cms. Here the parameterised column
                // YX_CMS_Code sits second among the values.
                ExecStr =  @"insert into User_Cms (YX_TemplateType,YX_CMS_Name,YX_CMS_Code,YX_CMS_SM,YX_CMS_Type,ChannelType) values " +
                "(" +
                Convert.ToInt32(cmsdr["YX_TemplateType"]) + ",'" +
                cmsdr["YX_CMS_Name"].ToString().Replace("'", "''") + "',@YX_CMS_Code,'" +
                cmsdr["YX_CMS_SM"].ToString().Replace("'", "''") + "'," +
                Convert.ToInt32(cmsdr["YX_CMS_Type"]) + "," +
                Convert.ToInt32(cmsdr["ChannelType"]) + ")";
                OleDbCommand cmscmscmd = new OleDbCommand(ExecStr, Ttsql.con);
                cmscmscmd.Parameters.Add(new OleDbParameter("@YX_CMS_Code", OleDbType.LongVarChar));
                cmscmscmd.Parameters["@YX_CMS_Code"].Value = cmsdr["YX_CMS_Code"].ToString();
                Ttsql.Open();
                cmscmscmd.ExecuteNonQuery();
                Ttsql.Close();
            }
            // Reached only when at least one selected template existed; the message redirects back
            // to this page.
            ChangeHope_fc.Show_Msg("操作成功", "DAOTempalte.aspx");
        }
    }
    /// <summary>
    /// Splits on commas, trims each piece and keeps the pieces that parse as Int32, re-serialised
    /// by ToString. For example ' 3,abc,07' yields '3,7'. When nothing parses, the result is an
    /// empty string.
    /// </summary>
    private static string SafeIdList(string ids)
    {
        System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
        foreach (string id in ids.Split(','))
        {
            int value;
            if (int.TryParse(id.Trim(), out value))
            {
                list.Add(value.ToString());
            }
        }
        return string.Join(",", list.ToArray());
    }
    /// <summary>
    /// GetFullPath resolves '.' and '..' segments, so '/Template_data/../web.mdb' normalises to the
    /// site root and fails the prefix test; the comparison ignores case. Any exception from mapping
    /// or normalising, such as invalid path characters, counts as outside.
    /// </summary>
    private bool IsInTemplateData(string path)
    {
        try
        {
            string root = Server.MapPath("~");
            string baseDir = System.IO.Path.GetFullPath(root + "/Template_data/");
            string full = System.IO.Path.GetFullPath(root + path);
            return full.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }
        catch (Exception)
        {
            return false;
        }
    }
    /// <summary>
    /// Binds all YX_Template rows to dg1, opening and closing the SQL connection around the fill.
    /// </summary>
    private void BindTemplate()
    {
        Exsql.Open();
        string SqlStr = "Select * from YX_Template";
        DataSet tds = new DataSet();
        SqlDataAdapter adp = new SqlDataAdapter(SqlStr, Exsql.con);
        adp.Fill(tds, "Temptab");
        this.dg1.DataSource = tds.Tables[0].DefaultView;
        this.dg1.DataBind();
        Exsql.Close();
    }
    /// <summary>
    /// Runs one non-query against the Access file named by tempstr, opening a fresh connection for
    /// each call, so tempstr must be set first.
    /// </summary>
    private void ExecSql(string sql)
    {
        YX_TemplateSql Tsql = new YX_TemplateSql(tempstr);
        Tsql.Open();
        OleDbCommand Tcmd = new OleDbCommand(sql, Tsql.con);
        Tcmd.ExecuteNonQuery();
        Tsql.Close();
    }
    /// <summary>
    /// Imports the whole Access file named in t1 into SQL Server. Every row of each Access table is
    /// copied, with no filter by ID.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        int Flag = 0;
        // This local string hides the ExecSql method inside this handler, so every statement here
        // runs through Exsql or the OleDb adapters instead.
        string ExecSql = "";
        if (CheckBox2.Checked)
        {
            Flag = 1;
        }
        // Unlike the export, tempstr here is a bare file name: 'Backup' becomes 'Backup.mdb' and
        // is checked as '/Template_data/Backup.mdb'.
        tempstr = t1.Text;
        if (!tempstr.Contains(".mdb"))
        {
            tempstr += ".mdb";
        }
        if (!IsInTemplateData("/Template_data/" + tempstr))
        {
            ChangeHope_fc.Show_Msg("文件名无效");
            return;
        }
        // The path handed over here has no leading slash, unlike the export's tempstr.
        YX_TemplateSql Tsql = new YX_TemplateSql("Template_data/" + tempstr);
        ExecSql = "select * from Tempalte";
        OleDbDataAdapter oda = new OleDbDataAdapter(ExecSql, Tsql.con);
        DataSet dds = new DataSet();
        oda.Fill(dds, "Del");
        DataTable ddt = dds.Tables["Del"];
        // With CheckBox2 ticked, each template ID found in the file's Tempalte table has its rows
        // removed from all five SQL tables before the copy. The import then replaces those
        // templates instead of adding to them.
        if (Flag == 1)
        {

            for (int i = 0; i < ddt.Rows.Count; i++)
            {
                DataRow dr = ddt.Rows[i];
                ExecSql = "delete from YX_CmsModel where YX_TemplateType in (" + dr["yx_id"] + ")";
                Exsql.Executesql(ExecSql);

                ExecSql = "delete from YX_CMSCSS where YX_TemplateType in (" + dr["yx_id"] + ")";
                Exsql.Executesql(ExecSql);

                ExecSql = "delete from YX_ModCms where YX_TemplateType in (" + dr["yx_id"] + ")";
                Exsql.Executesql(ExecSql);

                ExecSql = "delete from YX_Template where YX_ID in (" + dr["yx_id"] + ")";
                Exsql.Executesql(ExecSql);

                ExecSql = "delete from YX_CMS where YX_TemplateType in (" + dr["yx_id"] + ")";
                Exsql.Executesql(ExecSql);
            }
        }
        YX_TemplateSql Ttsql = new YX_TemplateSql("Template_data/" + tempstr);
        //to cmsmodel
        ExecSql = "select * from CmsModel";

        // Reads go through OleDb adapters on the Access file. Each insert is a SqlCommand on
        // Exsql, opened and closed per row.
        OleDbDataAdapter cmsmodelsda = new OleDbDataAdapter(ExecSql, Ttsql.con);

        DataSet cmsmodelds = new DataSet();

        cmsmodelsda.Fill(cmsmodelds, "tab1");

        DataTable cmsmodeldt = cmsmodelds.Tables["tab1"];

        for (int i = 0; i < cmsmodeldt.Rows.Count; i++)
        {
            DataRow dr1 = cmsmodeldt.Rows[i];
            ExecSql = @"insert into YX_CmsModel (YX_TemplateType,YX_CMSModelName,YX_CMSType,YX_CMSSM,YX_CMSContent,ChannelID) values " +
            "(" +
           Convert.ToInt32(dr1["YX_TemplateType"]) + ",'" +
           dr1["YX_CMSModelName"].ToString().Replace("'", "''") + "','" +
           dr1["YX_CMSType"].ToString().Replace("'", "''") + "','" +
           dr1["YX_CMSSM"].ToString().Replace("'", "''") + "',@YX_CMSContent," +
           Convert.ToInt32(dr1["ChannelID"]) + " )";
            SqlCommand cmsmodelcmd = new SqlCommand(ExecSql, Exsql.con);
            // Large content is sent as a SqlDbType.Text parameter, which SQL Server matches by
            // name.
            cmsmodelcmd.Parameters.Add(new SqlParameter("@YX_CMSContent", SqlDbType.Text));
            cmsmodelcmd.Parameters["@YX_CMSContent"].Value = dr1["YX_CMSContent"].ToString();
            Exsql.Open();
            cmsmodelcmd.ExecuteNonQuery();
            Exsql.Close();
        }

        //to css
        ExecSql = "select * from Css";
        OleDbCommand csscmd = new OleDbCommand(ExecSql, Ttsql.con);
        cmsmodelsda.SelectCommand = csscmd;
        cmsmodelsda.Fill(cmsmodelds, "tab2");

        DataTable cssdt = cmsmodelds.Tables["tab2"];
        for (int i = 0; i < cssdt.Rows.Count; i++)
        {
            DataRow dr1 = cssdt.Rows[i];
            ExecSql = @"insert into YX_CMSCSS (YX_TemplateType,YX_CssName,YX_CssContent) values " +
            "(" +
            Convert.ToInt32(dr1["YX_TemplateType"]) + ",'" +
            dr1["YX_CssName"].ToString().Replace("'", "''") + "',@YX_CssContent)";
            SqlCommand osscmd = new SqlCommand(ExecSql, Exsql.con);
            osscmd.Parameters.Add(new SqlParameter("@YX_CssContent", SqlDbType.Text));
            osscmd.Parameters["@YX_CssContent"].Value = dr1["YX_CssContent"].ToString();
            Exsql.Open();
            osscmd.ExecuteNonQuery();
            Exsql.Close();
        }
        //to modcms
        ExecSql = "select * from ModCms ";
        OleDbCommand modcmscmd = new OleDbCommand(ExecSql, Ttsql.con);
        cmsmodelsda.SelectCommand = modcmscmd;
        cmsmodelsda.Fill(cmsmodelds, "tab4");
        DataTable modcmsdt = cmsmodelds.Tables["tab4"];
        for (int i = 0; i < modcmsdt.Rows.Count; i++)
        {
            DataRow modcmsdr = modcmsdt.Rows[i];
            ExecSql =  @"insert into YX_ModCms (YX_TemplateType,YX_ModCMSName,YX_ModCMSSM,YX_ModCMSCode,ChannelType) values ("+
            Convert.ToInt32(modcmsdr["YX_TemplateType"]) + ",'" +
            modcmsdr["YX_ModCMSName"].ToString().Replace("'", "''") + "','" +
            modcmsdr["YX_ModCMSSM"].ToString().Replace("'", "''") + "',@YX_ModCMSCode," +
            Convert.ToInt32(modcmsdr["ChannelType"]) + ")";
            SqlCommand cmsmodcmscmd = new SqlCommand(ExecSql, Exsql.con);
            cmsmodcmscmd.Parameters.Add(new SqlParameter("@YX_ModCMSCode", SqlDbType.Text));
            cmsmodcmscmd.Parameters["@YX_ModCMSCode"].Value = modcmsdr["YX_ModCMSCode"].ToString();
            Exsql.Open();
            cmsmodcmscmd.ExecuteNonQuery();
            Exsql.Close();
        }
        //to template
        ExecSql = "select * from Tempalte";
        OleDbCommand temptpcmd = new OleDbCommand(ExecSql, Ttsql.con);
        cmsmodelsda.SelectCommand = temptpcmd;
        cmsmodelsda.Fill(cmsmodelds, "tab3");
        DataTable temptpdt = cmsmodelds.Tables["tab3"];
        // IDENTITY_INSERT lets these inserts give YX_ID explicitly, so imported templates keep the
        // IDs that the copied YX_TemplateType values refer to. It is switched off again after the
        // loop.
        Exsql.Executesql("SET  IDENTITY_INSERT  YX_Template  ON");
        for (int i = 0; i < temptpdt.Rows.Count; i++)
        {
            DataRow temptpdr = temptpdt.Rows[i];
            ExecSql =   "insert into YX_Template (YX_ID,YX_Template_Name,YX_Template_Dir,YX_Template_Desc) values (" +
            Convert.ToInt32(temptpdr["YX_ID"]) + ",'" +
            temptpdr["YX_Template_Name"].ToString().Replace("'", "''") + "','" +
            temptpdr["YX_Template_Dir"].ToString().Replace("'", "''") + "','" +
            temptpdr["YX_Template_Desc"].ToString().Replace("'", "''") + "')";
            Exsql.YX_ExecSql(ExecSql);
        }
        Exsql.Executesql("SET IDENTITY_INSERT YX_Template OFF");
        //to CMS
        ExecSql = "select * from User_Cms ";
        OleDbCommand cmscmd = new OleDbCommand(ExecSql, Ttsql.con);
        cmsmodelsda.SelectCommand = cmscmd;
        cmsmodelsda.Fill(cmsmodelds, "tab5");
        DataTable cmsdt = cmsmodelds.Tables["tab5"];
        for (int i = 0; i < cmsdt.Rows.Count; i++)
        {
            DataRow cmsdr = cmsdt.Rows[i];
            // CMS rows come from the Access table User_Cms and go into YX_CMS; YX_CMS_Code is the
            // parameterised column.
            ExecSql = @"insert into YX_CMS (YX_TemplateType,YX_CMS_Name,YX_CMS_Code,YX_CMS_SM,YX_CMS_Type,ChannelType) values " +
            "(" +
            Convert.ToInt32(cmsdr["YX_TemplateType"]) + ",'" +
            cmsdr["YX_CMS_Name"].ToString().Replace("'", "''") + "',@YX_CMS_Code,'" +
            cmsdr["YX_CMS_SM"].ToString().Replace("'", "''") + "'," +
            Convert.ToInt32(cmsdr["YX_CMS_Type"]) + "," +
            Convert.ToInt32(cmsdr["ChannelType"]) + ")";
            SqlCommand cmscmscmd = new SqlCommand(ExecSql, Exsql.con);
            cmscmscmd.Parameters.Add(new SqlParameter("@YX_CMS_Code", SqlDbType.Text));
            cmscmscmd.Parameters["@YX_CMS_Code"].Value = cmsdr["YX_CMS_Code"].ToString();
            Exsql.Open();
            cmscmscmd.ExecuteNonQuery();
            Exsql.Close();
        }
        // Shown after all five tables are copied, even when the file held no rows.
        ChangeHope_fc.Show_Msg("操作成功", "DAOTempalte.aspx");
    }
}
