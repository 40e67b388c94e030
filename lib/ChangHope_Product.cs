using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace ChangeHope
{
    /// <summary>
    /// One product (a YX_Product row) as the static product pages read it.
    /// </summary>
    public class ChangHope_Product
    {
        YX_sql Exsql = new YX_sql();

        public string YXProductName, YBMa, YXProDw, YXProCon, YXProXXCon, YXProDZ, YXBpic, YXSpic, YXPinPai, YXProsxid;
        public string addsj, comitys;
        public int YXKcNum, YXXSNum, YXProgmfs, YXProyfdyf, YXProsf, YXProcs, YXProyb, YXProbx, YXProhp, YXProjyfs;
        public int YXViewNum, YXClass, YXUserid, YXproskin, YXsj, yx_num, YXProyxq;
        public double YXProPrice, YXProjjpd, YXPropy, YXProkd, YXProWeight;

        /// <summary>
        /// Loads the product with the given id into the fields.
        /// </summary>
        public void SelectPro(int id)
        {
            SqlDataReader dr = Exsql.Re_dr("select * from YX_Product where YX_ID=" + id);
            try
            {
                if (!dr.Read())
                {
                    return;
                }
                YXProductName = dr["YX_ProductName"].ToString();
                YBMa = dr["YX_BMa"].ToString();
                YXProDw = dr["YX_ProDw"].ToString();
                YXProCon = dr["YX_ProCon"].ToString();
                YXProXXCon = dr["YX_ProXXCon"].ToString();
                YXProDZ = dr["YX_ProDZ"].ToString();
                YXBpic = dr["YX_Bpic"].ToString();
                YXSpic = dr["YX_Spic"].ToString();
                YXPinPai = dr["YX_PinPai"].ToString();
                YXProsxid = dr["YX_Prosxid"].ToString();
                addsj = dr["YX_AddTime"].ToString();
                comitys = dr["YX_Comity"].ToString();
                YXKcNum = Convert.ToInt32(dr["YX_KcNum"]);
                YXXSNum = Convert.ToInt32(dr["YX_XsNum"]);
                YXProgmfs = Convert.ToInt32(dr["YX_Progmfs"]);
                YXProyfdyf = Convert.ToInt32(dr["YX_Proyfdyf"]);
                YXProsf = Convert.ToInt32(dr["YX_Prosf"]);
                YXProcs = Convert.ToInt32(dr["YX_Procs"]);
                YXProyb = Convert.ToInt32(dr["YX_Proyb"]);
                YXProbx = Convert.ToInt32(dr["YX_Probx"]);
                YXProhp = Convert.ToInt32(dr["YX_Prohp"]);
                YXProjyfs = Convert.ToInt32(dr["YX_Projyfs"]);
                YXViewNum = Convert.ToInt32(dr["YX_ViewNum"]);
                YXClass = Convert.ToInt32(dr["YX_Class"]);
                YXUserid = Convert.ToInt32(dr["YX_UserID"]);
                YXproskin = Convert.ToInt32(dr["YX_ProSkin"]);
                YXsj = Convert.ToInt32(dr["YX_Sj"]);
                yx_num = Convert.ToInt32(dr["YX_Num"]);
                YXProyxq = Convert.ToInt32(dr["YX_Proyxq"]);
                YXProPrice = Convert.ToDouble(dr["YX_ProPrice"]);
                YXProjjpd = Convert.ToDouble(dr["YX_Projjpd"]);
                YXPropy = Convert.ToDouble(dr["YX_Propy"]);
                YXProkd = Convert.ToDouble(dr["YX_Prokd"]);
                YXProWeight = Convert.ToDouble(dr["YX_ProWeight"]);
            }
            finally
            {
                dr.Close();
            }
        }

        /// <summary>
        /// Seconds left until the sale that began at addTime ends after the given days; negative
        /// once it is over.
        /// </summary>
        public int Getprosj(string addTime, int days)
        {
            return (int)(Convert.ToDateTime(addTime).AddDays(days) - DateTime.Now).TotalSeconds;
        }

        /// <summary>
        /// Auctions (YX_Progmfs not 0) whose time is over leave sale (YX_Sj 1), so their pages show
        /// them closed.
        /// </summary>
        public void updatepaipai()
        {
            List<int> ended = new List<int>();
            SqlDataReader dr = Exsql.Re_dr("select YX_ID,YX_AddTime,YX_Proyxq from YX_Product where YX_Progmfs<>0 and YX_Sj=0");
            while (dr.Read())
            {
                if (Getprosj(dr["YX_AddTime"].ToString(), Convert.ToInt32(dr["YX_Proyxq"])) < 0)
                {
                    ended.Add(Convert.ToInt32(dr["YX_ID"]));
                }
            }
            dr.Close();
            foreach (int id in ended)
            {
                Exsql.YX_ExecSql("update YX_Product set YX_Sj=1 where YX_ID=" + id);
            }
        }
    }
}
