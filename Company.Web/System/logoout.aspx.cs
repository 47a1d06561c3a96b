/*
 * Logs an admin out by replacing the htpAdminId cookie with one that expired a day ago, then sends
 * the parent window to main.aspx. With no cookie present it only redirects.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class System_logoout : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        if (HttpContext.Current.Request.Cookies["htpAdminId"] == null)
        {
            Response.Write("<script>parent.location.href='main.aspx'</script>");
            return;
        }

        HttpCookie c_UserName = new HttpCookie("htpAdminId");
        // An expiry date in the past makes the browser drop the cookie.
        c_UserName.Expires = DateTime.Now.AddDays(-1.0);//设置日期
        HttpContext.Current.Response.Cookies.Add(c_UserName);
        Response.Write("<script>parent.location.href='main.aspx'</script>");
    }
}
