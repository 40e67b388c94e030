using System.Web.UI.WebControls;
using ChangeHope;
using Standny.WebControls;

/// <summary>
/// Pages a grid over one of the site's tables together with its WebPager.
/// </summary>
public static class Pager
{
    /// <summary>
    /// Binds the grid to page pageIndex (from 0) of columns from table, filtered by where (a
    /// condition without "where", already escaped by the page, or "") and sorted by orderField,
    /// ascending for order 0 and descending otherwise, then key; gives the pager the record count.
    /// </summary>
    public static void Paging(DataGrid grid, WebPager pager, string table, string key, int order, string orderField, string where, int pageSize, int pageIndex, string columns)
    {
        string filter = where == "" ? "" : " where " + where;
        string direction = order == 0 ? " asc" : " desc";
        pager.RecordCount = new YX_sql().YX_Execint("select count(*) from " + table + filter);
        string sql = "select " + columns + " from (select row_number() over (order by " + orderField + direction + "," + key + direction + ") as yx_row," + columns + " from " + table + filter + ") as yx_page"
            + " where yx_row between " + (pageIndex * pageSize + 1) + " and " + (pageIndex + 1) * pageSize + " order by yx_row";
        grid.DataSource = new ChangHope_DB().Db_ds(sql, table).Tables[0].DefaultView;
        grid.DataBind();
    }
}
