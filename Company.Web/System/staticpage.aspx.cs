/*
 * Rebuilds static pages on request and reports whether items of a given type exist. A "type" query
 * value regenerates that single number with SingleAdd, and "all" regenerates everything with
 * AllAdd. Each action first requires the "editor" permission and then returns to staticpage.aspx.
 * If both values are present, both run in order, unless a permission check stops the load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Company.COMM;
using Company.BLL;
using Company.Templates;

public partial class System_staticpage : SystemPage
{
    Company.Templates.pagestatic pagestaticcomm = new Company.Templates.pagestatic();
    protected void Page_Load(object sender, EventArgs e)
    {    
        if (Request["type"] != null)
        {
            if (comm.CheckHandPower("editor")==false)
            {
                RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有修改操作权限!");
                return;

            }
            // int.Parse throws on a non-numeric type before any regeneration starts.
            pagestaticcomm.SingleAdd(int.Parse(Request["type"].Trim()));
            RegisterStartupScript("page", "window.location.href='staticpage.aspx';", "成功执行");
        }

        if (Request["all"] != null)
        {
            if (comm.CheckHandPower("editor") == false)
            {
                RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有修改操作权限!");
                return;

            }
            pagestaticcomm.AllAdd();
            RegisterStartupScript("page", "window.location.href='staticpage.aspx';", "成功执行");

        }
    }
    /// <summary>
    /// Returns true when at least one item has this ItemType and Attribute 0.
    /// </summary>
    public bool IsItemType(int type)
    {
        bool ret = false;
        Company.BLL.Item bllitem = new Company.BLL.Item();
        DataTable dt = bllitem.GetItemByRemark("ItemType=" + type + " and Attribute=0");
        if (dt.Rows.Count > 0)
        {
            ret = true;
        }
        return ret;

    }  

}
