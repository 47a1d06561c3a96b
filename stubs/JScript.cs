// Stand-in for Microsoft.JScript (JScript's global unescape), which Mono does not ship.
using System.Text;

namespace Microsoft.JScript
{
    public class GlobalObject
    {
        /// <summary>Decodes %XX and %uXXXX escapes as JScript's unescape does; anything else stays.</summary>
        public static string unescape(string str)
        {
            if (str == null) return "";
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < str.Length; i++)
            {
                int code;
                if (str[i] == '%' && i + 5 < str.Length && str[i + 1] == 'u' && int.TryParse(str.Substring(i + 2, 4), System.Globalization.NumberStyles.HexNumber, null, out code))
                {
                    sb.Append((char)code);
                    i += 5;
                }
                else if (str[i] == '%' && i + 2 < str.Length && int.TryParse(str.Substring(i + 1, 2), System.Globalization.NumberStyles.HexNumber, null, out code))
                {
                    sb.Append((char)code);
                    i += 2;
                }
                else
                {
                    sb.Append(str[i]);
                }
            }
            return sb.ToString();
        }
    }
}
