using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Web;

/// <summary>
/// The connection to a template export file (an Access database through the Jet provider), with
/// its path given from the site root. A file that lacks the export tables, such as the empty one
/// that Catalog.Create makes, gets them (Jet DDL) when a connection to it is made. Mono has no
/// OleDb, so here this stops at the first OleDbConnection and is followed only through the code.
/// </summary>
public class YX_TemplateSql
{
    public OleDbConnection con;

    // The export tables, with the columns that DAOTempalte's inserts and reads use.
    private static readonly string[,] Tables =
    {
        { "CMSModel", "YX_TemplateType INTEGER, YX_CMSModelName TEXT(255), YX_CMSType TEXT(255), YX_CMSSM TEXT(255), YX_CMSContent MEMO, ChannelID INTEGER" },
        { "Css", "YX_TemplateType INTEGER, YX_CssName TEXT(255), YX_CssContent MEMO" },
        { "ModCms", "YX_TemplateType INTEGER, YX_ModCMSName TEXT(255), YX_ModCMSSM TEXT(255), YX_ModCMSCode MEMO, ChannelType INTEGER" },
        { "Tempalte", "YX_ID INTEGER, YX_Template_Name TEXT(255), YX_Template_Dir TEXT(255), YX_Template_Desc TEXT(255)" },
        { "User_Cms", "YX_TemplateType INTEGER, YX_CMS_Name TEXT(255), YX_CMS_Code MEMO, YX_CMS_SM MEMO, YX_CMS_Type INTEGER, ChannelType INTEGER" }
    };

    public YX_TemplateSql(string path)
    {
        string file = HttpContext.Current.Server.MapPath("~/" + path.TrimStart('/'));
        con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + file);
        if (File.Exists(file))
        {
            CreateTables(con.ConnectionString);
        }
    }

    private static void CreateTables(string connectionString)
    {
        using (OleDbConnection own = new OleDbConnection(connectionString))
        {
            own.Open();
            DataTable found = own.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
            for (int i = 0; i < Tables.GetLength(0); i++)
            {
                // DataTable.Select compares without case, as Jet does with table names.
                if (found.Select("TABLE_NAME = '" + Tables[i, 0] + "'").Length == 0)
                {
                    new OleDbCommand("create table " + Tables[i, 0] + " (" + Tables[i, 1] + ")", own).ExecuteNonQuery();
                }
            }
        }
    }

    public void Open()
    {
        if (con.State == ConnectionState.Closed)
        {
            con.Open();
        }
    }

    public void Close()
    {
        if (con.State != ConnectionState.Closed)
        {
            con.Close();
        }
    }
}
