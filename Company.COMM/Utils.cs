/*
 * Small request and string helpers: the client address, increasing timestamp names used for
 * uploaded files, a character filter for static page names, the assembly version and title
 * truncation.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Company.COMM
{
    public class IP
    {
        /// <summary>
        /// 客户端IP
        /// </summary>
        public string IPAddress
        {
            get { return HttpContext.Current.Request.UserHostAddress ?? ""; }
        }
    }

    public class RandomCreator
    {
        private static long last;

        /// <summary>
        /// 按当前时间生成不重复的名称
        /// </summary>
        public static string CreateRandomByDateTime()
        {
            lock (typeof(RandomCreator))
            {
                long value = long.Parse(DateTime.Now.ToString("yyyyMMddHHmmssfff"));
                // A second call in the same millisecond, or a call after the clock steps back,
                // gets last plus one, so names keep increasing within this process. The lock keeps
                // the shared last field consistent across concurrent requests.
                last = value > last ? value : last + 1;
                return last.ToString();
            }
        }
    }

    public class Utils
    {
        /// <summary>
        /// 去掉静态页名称中的特殊字符
        /// </summary>
        public static string SpecialReplace(string str)
        {
            // Keeps only ASCII letters, digits, underscores and hyphens, so "a b.html" becomes
            // "abhtml". Null gives an empty string.
            return Regex.Replace(str ?? "", @"[^A-Za-z0-9_\-]", "");
        }

        public static string GetAssemblyVersion()
        {
            Version v = typeof(Utils).Assembly.GetName().Version;
            return v.Major + "." + v.Minor + "." + v.Build;
        }
    }

    public class FileStyle
    {
        /// <summary>
        /// 截取标题
        /// </summary>
        public string CutTitle(string str, int length)
        {
            // The ellipsis is added after the cut, so the result can be up to three characters
            // longer than length.
            return str.Length > length ? str.Substring(0, length) + "..." : str;
        }
    }
}
