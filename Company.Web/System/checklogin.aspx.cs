/*
 * Answers a login check request. It unescapes the posted adminname and password, passes them to
 * comm.CheckAdmin and writes the result as the whole response body, with a result of "0" rewritten
 * to "-1".
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Company.COMM;
using Company.Templates;
using System.Data.SqlClient;
using Company.DAL;
using Microsoft.JScript;

public partial class System_checklogin : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        comm commcheck = new comm();
        String PassWord = GlobalObject.unescape(yiRequest.GetString2("password"));
        String UserName = GlobalObject.unescape(yiRequest.GetString2("adminname"));
        string succ = commcheck.CheckAdmin(UserName, PassWord);
        if (succ == "0") succ = "-1";
        // Clear and End make the result string the only output, without page markup.
        Response.Clear();
        Response.Write(succ);
        Response.End();
    }
}
