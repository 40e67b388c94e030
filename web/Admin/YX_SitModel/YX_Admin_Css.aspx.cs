using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient ;
using ChangeHope;
using System.IO;

public partial class Admin_YX_SitModel_YX_Admin_Css : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    ChangeHope_CMS Cms = new ChangeHope_CMS();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request["Flag"] == "Add")
            {
                Panel3.Visible = false;
                Panel1.Visible = true;
            }
            else
            {
                Panel1.Visible = false;
                Panel3.Visible = true;
                Exsql.Open();
                String sql = "select * from YX_CMSCSS where YX_TemplateType=" + Cms.TemplateID();
                SqlDataReader rs = Exsql.Re_dr(sql);
                try
                {
                    if (rs.Read())
                    {
                        TextBox1.Text = rs[2].ToString();
                        TextBox4.Text = rs[3].ToString();
                    }
                }
                catch (Exception ex)
                {
                    ChangeHope_fc.Show_Msg(ex.Message);
                }
                finally
                {
                    rs.Close();
                    rs.Dispose();
                    Exsql.Close();
                }
            }
        }
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        Exsql.Open();
        try
        {
            String sql = "Update YX_CMSCSS set YX_CssName=@YX_CssName,YX_CssContent=@YX_CssContent where YX_TemplateType=" + Cms.TemplateID();
            SqlCommand cmd = new SqlCommand(sql, Exsql.con);
            SqlParameter par = new SqlParameter("@YX_CssName", SqlDbType.VarChar, 50);
            cmd.Parameters.Add(par);
            SqlParameter par4 = new SqlParameter("@YX_CssContent", SqlDbType.Text, 50000);
            cmd.Parameters.Add(par4);
            cmd.Parameters[0].Value = this.TextBox1.Text;
            cmd.Parameters[1].Value = this.TextBox4.Text;
            cmd.ExecuteNonQuery();
        }
        catch (Exception ex)
        {
            ChangeHope_fc.Show_Msg("写入失败" + ex.Message);
            return;
        }
        finally
        {
            Exsql.Close();
        }
        string filepath = "";
        string filename = "";
        try
        {
            filename = TextBox1.Text;
            filepath = Server.MapPath("~") + @"\" + Cms.SkinName() + @"\" + filename + ".css";
            DirectoryInfo d = new DirectoryInfo(Server.MapPath("~") + Cms.SkinName() + @"\");
            if (!IsInFolder(filepath, d.FullName))
            {
                throw new ArgumentException("文件名无效");
            }
            if (!d.Exists)
            {
                d.Create();
            }
            StreamWriter sw = new StreamWriter(filepath, false, System.Text.Encoding.Default);
            sw.Write(TextBox4.Text);
            sw.Flush();
            sw.Close();
        }
        catch (Exception ex)
        {

            ChangeHope_fc.Show_Msg(ex.Message);
            return;
        }
        ChangeHope_fc.Show_Msg("操作成功", "YX_Admin_Css.aspx");
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        Exsql.Open();
        try
        {
            String sql = "select * from YX_CMSCSS where YX_TemplateType=" + Cms.TemplateID();
            SqlDataReader rs = Exsql.Re_dr(sql);
            if (rs.Read())
            {
                ChangeHope_fc.Show_Msg("该套模版的CSS已经存在，不能在添加！");
                Response.End();
            }
            rs.Close();
            Exsql.Open();
            sql = "insert into YX_CMSCSS (YX_CssName,YX_CssContent,YX_TemplateType) values (@YX_CssName,@YX_CssContent,@YX_TemplateType)";
            SqlCommand cmd = new SqlCommand(sql, Exsql.con);
            SqlParameter par = new SqlParameter("@YX_CssName", SqlDbType.VarChar, 50);
            cmd.Parameters.Add(par);
            SqlParameter par4 = new SqlParameter("@YX_CssContent", SqlDbType.Text, 50000);
            cmd.Parameters.Add(par4);
            SqlParameter par5 = new SqlParameter("@YX_TemplateType", SqlDbType.SmallInt);
            cmd.Parameters.Add(par5);
            cmd.Parameters[0].Value = this.TextBox2.Text;
            cmd.Parameters[1].Value = this.TextBox3.Text;
            cmd.Parameters[2].Value = Cms.TemplateID();
            cmd.ExecuteNonQuery();

        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception ex)
        {

            ChangeHope_fc.Show_Msg("写入失败" + ex.Message);
            return;
        }
        finally
        {
            Exsql.Close();
        }
        string filepath = "";
        string filename = "";
        try
        {
            filename = TextBox2.Text;
            filepath = Server.MapPath("~") + Cms.SkinName() + @"\" + filename + ".css";
            DirectoryInfo d = new DirectoryInfo(Server.MapPath("~") + Cms.SkinName() + @"\");
            if (!IsInFolder(filepath, d.FullName))
            {
                throw new ArgumentException("文件名无效");
            }
            if (!d.Exists)
            {
                d.Create();
            }
            StreamWriter sw = new StreamWriter(filepath, false, System.Text.Encoding.Default);
            sw.Write(TextBox3.Text);
            sw.Flush();
            sw.Close();
        }
        catch (Exception ex)
        {
            ChangeHope_fc.Show_Msg("写入失败" + ex.Message);
            return;
        }
        ChangeHope_fc.Show_Msg("操作成功", "YX_Admin_Css.aspx");
    }

    private static bool IsInFolder(string filePath, string folder)
    {
        string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        return Path.GetFullPath(filePath).StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }
}
