/*
 * Lets an admin view and overwrite one text file, bwl.txt in the ServerTXT folder two levels above
 * this page, through TextBox1. The first load reads the file into the box, and Button1 writes the
 * box back over the file and then reads it again. Both file methods build the path from the
 * filename field, not from their FilePathName argument. Both also use Encoding.Default, so text
 * read and then written keeps the same code page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Data.SqlClient;
using System.IO;
using DrabeTra;

public partial class Admin_YX_SitModel_YX_BWL : System.Web.UI.Page
{
    /// <summary>
    /// The name is joined to ..\..\ServerTXT\ and resolved by MapPath relative to this page's
    /// folder.
    /// </summary>
    string filename = "bwl.txt";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            TextBox1.Text = ReaderFileData(filename);
        }
    }

    #region 写入文件内容

    /// <summary>
    /// 写入文件内容
    /// </summary>
    /// <param name="FilePathName">文件名</param>
    /// <param name="WriteWord">文件中的内容</param>
    public void ReWriteReadinnerText(string FilePathName, string WriteWord)
    {
        try
        { 
            
            // Passing false replaces the whole file rather than appending to it.
            System.IO.StreamWriter myStreamWrite = new System.IO.StreamWriter(
                HttpContext.Current.Server.MapPath("..\\..\\ServerTXT\\" + filename + ""),
                false, System.Text.Encoding.Default);
            myStreamWrite.Write(WriteWord);
            myStreamWrite.Close();
        }
        catch (Exception ex)
        {
            // The error is only shown, not rethrown, so Button1_Click still goes on to the reload.
            DrabeTra_fc.Show_Msg("保存失败：" + ex.Message);
        }

    }
    #endregion


    #region 读取文件内容

    /// <summary>
    /// 读取文件内容
    /// </summary>
    public string ReaderFileData(string FilePathName)
    {
        // FileMode.Open throws when the file is absent, and Page_Load does not catch that.
        FileStream Stream = new FileStream(HttpContext.Current.Server.MapPath("..\\..\\ServerTXT\\" + filename + ""), FileMode.Open, FileAccess.Read);
     
        StreamReader sr = new System.IO.StreamReader(Stream, System.Text.Encoding.Default);
        string Word = sr.ReadToEnd();
        sr.Close();
        Stream.Close();
        return Word;
    }
    #endregion
    /// <summary>
    /// 取得路径对应的目录信息
    /// </summary>
    public DirectoryInfo checkValidSessionPath(string FilePathName)
    {
        try
        {
            // MapPath only resolves the path, and the DirectoryInfo is built whether or not the
            // folder exists. The catch rethrows the original exception unchanged.
            DirectoryInfo dir = new DirectoryInfo(HttpContext.Current.Server.MapPath(FilePathName));

            return dir;
        }
        catch 
        {
            throw;
        }

    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        ReWriteReadinnerText(filename, TextBox1.Text);
        // Reloads from disk so the box shows what was actually stored. After a failed write, which
        // is reported, that is the old text.
        TextBox1.Text = ReaderFileData(filename);
    }
}
