using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace ChangeHope
{
    public class ChangHope_DB
    {
        /// <summary>
        /// Fills a DataSet with the query's rows in a table of the given name.
        /// </summary>
        public DataSet Db_ds(string sql, string tableName)
        {
            YX_sql Exsql = new YX_sql();
            DataSet ds = new DataSet();
            new SqlDataAdapter(sql, Exsql.con).Fill(ds, tableName);
            return ds;
        }

        /// <summary>
        /// The site's address, ending in /, as the current request reached it.
        /// </summary>
        public string System_Http()
        {
            HttpRequest request = HttpContext.Current.Request;
            return request.Url.GetLeftPart(System.UriPartial.Authority) + request.ApplicationPath.TrimEnd('/') + "/";
        }
    }
}
