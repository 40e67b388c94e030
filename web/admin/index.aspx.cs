using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using ChangeHope;
using CHP.ProductPages;

public partial class admin_index : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Checks the name and password against YX_Manage; a known admin gets the session and the
    /// adminlogin cookie and goes to the admin pages.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        string name = TextBox1.Text.Trim();
        string sql = "select count(*) from YX_Manage where YX_AdminUser=@YX_AdminUser and YX_AdminPwd=@YX_AdminPwd";
        SqlCommand cmd = new SqlCommand(sql, Exsql.con);
        cmd.Parameters.Add(new SqlParameter("@YX_AdminUser", SqlDbType.VarChar, 50));
        cmd.Parameters.Add(new SqlParameter("@YX_AdminPwd", SqlDbType.VarChar, 50));
        cmd.Parameters[0].Value = name;
        cmd.Parameters[1].Value = FormsAuthentication.HashPasswordForStoringInConfigFile(TextBox2.Text, "MD5");
        int found = Convert.ToInt32(Exsql.YX_GetObj(cmd));
        if (found == 0)
        {
            ChangeHope_fc.Show_Msg("用户名或密码错误！");
            return;
        }
        Session["YX_Admin"] = name;
        HttpCookie cookie = new HttpCookie("adminlogin");
        cookie.Path = "/";
        cookie.Values["yx_admin"] = ProductCMS.Encrypt(name);
        Response.Cookies.Add(cookie);
        Response.Redirect("../Admin/YX_SitModel/YX_Tempalte.aspx?Flag=Admin");
    }
}
