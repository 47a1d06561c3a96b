/*
 * Code-behind for the top page; Page_Load is empty, so the page renders only its markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Company.COMM;
using System.Data.SqlClient;
using Company.DAL;
using Microsoft.JScript;

public partial class System_top : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        
    }
}
