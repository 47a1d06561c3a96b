/*
 * Builds a cookie with one subkey that expires a given number of minutes from now, by server local
 * time. It also reads a subkey back, giving an empty string when the cookie or the key is absent.
 */
using System;
using System.Web;

namespace Company.COMM
{
    public class SetCookie
    {
        public HttpCookie selSetCookie(string cookieName, string key, string value, int minutes)
        {
            HttpCookie cookie = new HttpCookie(cookieName);
            cookie.Values[key] = value;
            cookie.Expires = DateTime.Now.AddMinutes(minutes);
            return cookie;
        }

        public string selGetCookies(HttpCookie cookie, string key)
        {
            return cookie == null ? "" : cookie.Values[key] ?? "";
        }
    }
}
