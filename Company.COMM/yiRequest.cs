/*
 * Reads request values by name from HttpRequest's combined collections (query string, form,
 * cookies, server variables). Absent names give "", and values that are not integers give the
 * default; " 42 " gives 42, while "abc" gives defValue.
 */
using System.Web;

namespace Company.COMM
{
    public class yiRequest
    {
        /// <summary>
        /// 取请求参数，没有时返回空串
        /// </summary>
        public static string GetString2(string name)
        {
            return HttpContext.Current.Request[name] ?? "";
        }

        /// <summary>
        /// 取整数参数，不是数字时返回默认值
        /// </summary>
        public static int GetInt(string name, int defValue)
        {
            int value;
            return int.TryParse(GetString2(name).Trim(), out value) ? value : defValue;
        }
    }
}
