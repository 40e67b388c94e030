using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace ChangeHope
{
    /// <summary>
    /// The site's connection to its database, with the connection string from web.config.
    /// Open and Close may be called twice in a row; each query opens the connection when it is
    /// closed, and closes it again when it opened it.
    /// </summary>
    public class YX_sql
    {
        public SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["YX_Shop"].ConnectionString);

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

        /// <summary>
        /// A reader over the query; when this call opened the connection, closing the reader closes it.
        /// </summary>
        public SqlDataReader Re_dr(string sql)
        {
            if (con.State != ConnectionState.Closed)
            {
                return new SqlCommand(sql, con).ExecuteReader();
            }
            Open();
            return new SqlCommand(sql, con).ExecuteReader(CommandBehavior.CloseConnection);
        }

        public void YX_ExecSql(string sql)
        {
            Run(new SqlCommand(sql, con), false);
        }

        /// <summary>
        /// The same for a command on con, such as one with parameters.
        /// </summary>
        public void YX_ExecSql(SqlCommand cmd)
        {
            Run(cmd, false);
        }

        public void Executesql(string sql)
        {
            Run(new SqlCommand(sql, con), false);
        }

        /// <summary>
        /// The first column of the first row, or null when there is no row.
        /// </summary>
        public object YX_GetObj(string sql)
        {
            return Run(new SqlCommand(sql, con), true);
        }

        /// <summary>
        /// The same for a command on con, such as one with parameters.
        /// </summary>
        public object YX_GetObj(SqlCommand cmd)
        {
            return Run(cmd, true);
        }

        /// <summary>
        /// The first column of the first row as an int, or 0 when there is none.
        /// </summary>
        public int YX_Execint(string sql)
        {
            object value = YX_GetObj(sql);
            return value == null || value == DBNull.Value ? 0 : Convert.ToInt32(value);
        }

        private object Run(SqlCommand cmd, bool scalar)
        {
            bool opened = con.State == ConnectionState.Closed;
            Open();
            try
            {
                return scalar ? cmd.ExecuteScalar() : cmd.ExecuteNonQuery();
            }
            finally
            {
                if (opened)
                {
                    Close();
                }
            }
        }
    }
}
