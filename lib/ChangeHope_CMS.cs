using System;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Web;

namespace ChangeHope
{
    /// <summary>
    /// The template set in use (YX_Template_SelectedFlag 1) and what belongs to it: page models,
    /// tags and modules, put into pages through their {$name$} places.
    /// </summary>
    public class ChangeHope_CMS
    {
        YX_sql Exsql = new YX_sql();

        public int TemplateID()
        {
            return Exsql.YX_Execint("select YX_ID from YX_Template where YX_Template_SelectedFlag=1");
        }

        /// <summary>
        /// The folder of the template set in use.
        /// </summary>
        public string SkinName()
        {
            return Convert.ToString(Exsql.YX_GetObj("select YX_Template_Dir from YX_Template where YX_Template_SelectedFlag=1"));
        }

        /// <summary>
        /// The site's skin: the folder of the template set in use.
        /// </summary>
        public string SitSkinName()
        {
            return SkinName();
        }

        /// <summary>
        /// The content of the set's page model of the given page type, or "" when it has none.
        /// </summary>
        public string GetMob(string pageType, int templateId)
        {
            SqlCommand cmd = new SqlCommand("select YX_CMSContent from YX_CMSModel where YX_CMSType=@YX_CMSType and YX_TemplateType=" + templateId, Exsql.con);
            cmd.Parameters.AddWithValue("@YX_CMSType", pageType);
            return Convert.ToString(Exsql.YX_GetObj(cmd));
        }

        /// <summary>
        /// The page model of the given page type in the set in use.
        /// </summary>
        public string GetAllTag(string pageType)
        {
            return GetMob(pageType, TemplateID());
        }

        /// <summary>
        /// Puts the code of the set's tags into their {$name$} places.
        /// </summary>
        public string GetUserTag(string content)
        {
            return Replace(content, "select YX_CMS_Name,YX_CMS_Code from YX_CMS where YX_CMS_Type<>'1' and YX_TemplateType=" + TemplateID());
        }

        /// <summary>
        /// Puts the code of the set's modules into their {$name$} places.
        /// </summary>
        public string ReplaceHtmlTag(string content)
        {
            return Replace(content, "select YX_ModCMSName,YX_ModCMSCode from YX_ModCms where YX_TemplateType=" + TemplateID());
        }

        /// <summary>
        /// Puts the code of the global tags into their {$name$} places.
        /// </summary>
        public string GetStaticTag(string content)
        {
            return Replace(content, "select YX_CMS_Name,YX_CMS_Code from YX_CMS where YX_CMS_Type='1'");
        }

        private string Replace(string content, string sql)
        {
            StringBuilder sb = new StringBuilder(content);
            SqlDataReader dr = Exsql.Re_dr(sql);
            while (dr.Read())
            {
                sb.Replace("{$" + dr[0] + "$}", dr[1].ToString());
            }
            dr.Close();
            return sb.ToString();
        }

        /// <summary>
        /// Writes the page to the file, making its folder when needed.
        /// </summary>
        public void SetHtml(StringBuilder sb, string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
        }

        /// <summary>
        /// A QQ chat link to the member, or "" when the member gave no QQ number.
        /// </summary>
        public string dis_userQQ(string user)
        {
            SqlCommand cmd = new SqlCommand("select YX_UserQQ from YX_UserInfo where YX_User=@YX_User", Exsql.con);
            cmd.Parameters.AddWithValue("@YX_User", user);
            string qq = Convert.ToString(Exsql.YX_GetObj(cmd));
            return qq == "" ? "" : "<a target='_blank' href='tencent://message/?uin=" + HttpUtility.UrlEncode(qq) + "'>QQ:" + HttpUtility.HtmlEncode(qq) + "</a>";
        }

        private static readonly int[] CreditLevels = { 4, 11, 41, 91, 151, 251, 501, 1001, 2001, 5001 };

        /// <summary>
        /// The icon of the credit level that the points reach, or "" below the first level.
        /// </summary>
        public string credit(int points)
        {
            int level = 0;
            while (level < CreditLevels.Length && points >= CreditLevels[level])
            {
                level++;
            }
            return level == 0 ? "" : "<img src='../images/credit/level_" + level + ".gif' alt='" + level + "' />";
        }

        private static readonly string[] Provinces = { "北京", "天津", "河北", "山西", "内蒙古", "辽宁", "吉林", "黑龙江", "上海", "江苏", "浙江", "安徽", "福建", "江西", "山东", "河南", "湖北", "湖南", "广东", "广西", "海南", "重庆", "四川", "贵州", "云南", "西藏", "陕西", "甘肃", "青海", "宁夏", "新疆", "台湾", "香港", "澳门" };

        /// <summary>
        /// The name of the province with the given number (1 to 34), or "".
        /// </summary>
        public static string province(int id)
        {
            return id >= 1 && id <= Provinces.Length ? Provinces[id - 1] : "";
        }
    }
}
