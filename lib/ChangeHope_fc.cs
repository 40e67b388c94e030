using System;
using System.Text.RegularExpressions;
using System.Web;

namespace ChangeHope
{
    /// <summary>
    /// Messages to the browser and checks of request values.
    /// </summary>
    public class ChangeHope_fc
    {
        /// <summary>
        /// Writes a script that shows the message; the response goes on.
        /// </summary>
        public static void Show_Msg(string msg)
        {
            HttpContext.Current.Response.Write("<script language=javascript>alert('" + Js(msg) + "');</script>");
        }

        /// <summary>
        /// Writes a script that shows the message and then goes to url; the response goes on.
        /// </summary>
        public static void Show_Msg(string msg, string url)
        {
            HttpContext.Current.Response.Write("<script language=javascript>alert('" + Js(msg) + "');location.href='" + Js(url) + "';</script>");
        }

        /// <summary>
        /// Stops the request with a message when a value is given and is not a number.
        /// </summary>
        public static void Check_num(string value)
        {
            long n;
            if (!string.IsNullOrEmpty(value) && !long.TryParse(value, out n))
            {
                Show_Msg("参数错误！");
                HttpContext.Current.Response.End();
            }
        }

        /// <summary>
        /// Throws on text that carries SQL injection.
        /// </summary>
        public static void check_str(string text)
        {
            if (text != null && Injection.IsMatch(text))
            {
                throw new ArgumentException("非法字符");
            }
        }

        private static readonly Regex Injection = new Regex(@"'|;|--|/\*|\b(exec|execute|insert|select|delete|update|drop|truncate|declare|union|alter|create)\b|xp_", RegexOptions.IgnoreCase);

        /// <summary>
        /// The message's own escapes, such as \n, reach the script as written; quotes and real
        /// line breaks are escaped.
        /// </summary>
        private static string Js(string s)
        {
            return (s ?? "").Replace("'", "\\'").Replace("\r", "").Replace("\n", "\\n");
        }
    }
}
