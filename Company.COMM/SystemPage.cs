/*
 * Base page for back-office pages. Before any page initialisation runs, it sends visitors without
 * the admin cookie to login.aspx, and it offers a helper that shows an alert and then runs script
 * when the page loads.
 */
using System;
using System.Web;
using System.Web.UI;

namespace Company.COMM
{
    /// <summary>
    /// 后台页面基类：未登录（没有登录时签发的Cookie）时转到登录页
    /// </summary>
    public class SystemPage : Page
    {
        protected override void OnInit(EventArgs e)
        {
            if (!Company.Templates.comm.CheckAdminCookie())
            {
                // Redirect with one argument ends the response, so neither base.OnInit nor the
                // page's own handling runs.
                Response.Redirect("login.aspx");
            }
            base.OnInit(e);
        }

        /// <summary>
        /// 弹出提示信息后执行脚本
        /// </summary>
        public void RegisterStartupScript(string key, string script, string message)
        {
            ClientScript.RegisterStartupScript(GetType(), key, "<script language='javascript'>alert('" + message + "');" + script + "</script>");
        }
    }
}
