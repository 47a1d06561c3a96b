/*
 * Declares an admin page whose Page_Load does nothing; no other server code is defined in it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Company.COMM;
using Company.BLL;

public partial class System_fieldlist : SystemPage
{

    protected void Page_Load(object sender, EventArgs e)
    {

    }
    
}
