/*
 * On Button1's click, echoes the request's SecretFlag value into the response, trimmed and
 * HTML-encoded.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class test_Default2 : System.Web.UI.Page
{
    protected Button Button1;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // A missing value becomes empty, so Trim never runs on null.
        Response.Write(HttpUtility.HtmlEncode((Request["SecretFlag"] ?? "").Trim()));
    }
}
