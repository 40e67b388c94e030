using System.Data;
using System.Data.OleDb;
using System.Web;

/// <summary>
/// The connection to a template export file (an Access database through the Jet provider), with
/// its path given from the site root.
/// </summary>
public class YX_TemplateSql
{
    public OleDbConnection con;

    public YX_TemplateSql(string path)
    {
        con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + HttpContext.Current.Server.MapPath("~/" + path.TrimStart('/')));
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
