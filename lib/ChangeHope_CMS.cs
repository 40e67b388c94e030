using System;

namespace ChangeHope
{
    /// <summary>
    /// The template set in use (YX_Template_SelectedFlag 1) and what belongs to it.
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
    }
}
