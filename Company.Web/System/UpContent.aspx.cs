/*
 * Moves one or more records into a new big and small category. Page_Load first requires the
 * "editor" hand power. It then reads a comma-separated id list and a table and key-column name
 * from the request, and builds one assignment string. Each id that parses is sent through
 * InTable.UpTable. The outcome of the last processed id decides between redirecting back to the
 * referring page and showing an alert that steps the browser back.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Company.BLL;
using Company.COMM;
using Company.Templates;

/// <summary>
/// 功能  ：更新表格内容
/// </summary>
public partial class System_UpContent : System.Web.UI.Page
{
    /// <summary>
    /// One business-layer instance serves every id in the loop.
    /// </summary>
    Company.BLL.InTable bllintable = new Company.BLL.InTable();
    protected void Page_Load(object sender, EventArgs e)
    {

        // When the power is missing, the alert script is queued and the method returns, so no
        // update runs.
        if (!comm.CheckHandPower("editor"))
        {
            this.Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('对不起，你没有转移操作权限!');window.history.go(-1);</script>");
            return;
        }

        // Stays -1 when no id parses or the names fail validation, which leads to the failure
        // alert.
        int ret = -1;


        //多个ID
        string id = yiRequest.GetString2("id");
        string tablename = yiRequest.GetString2("tablename");
        string tableid = yiRequest.GetString2("tableid");
        int smallid = yiRequest.GetInt("smallid", 0);
        int bigid = yiRequest.GetInt("bigid", 0);
        // Example: bigid=3 and smallid=7 give "BigTypeId=3,SmallTypeId=7". A missing value becomes
        // 0.
        string modstr = "BigTypeId=" + bigid + ",SmallTypeId=" + smallid + "";


        // The table and column names are used as names rather than values, so both must pass
        // IsIdentifier before any update.
        if (IsIdentifier(tablename) && IsIdentifier(tableid))
        {
            string[] strArr = id.Split(',');
            for (int i = 0; i < strArr.Length; i++)
            {
                int itemId;
                // Blank or non-numeric entries are skipped; for "12,,abc" only 12 is updated.
                if (strArr[i].Trim() != "" && int.TryParse(strArr[i].Trim(), out itemId))
                {
                    // ret is overwritten on each pass, so only the last processed id's result is
                    // kept.
                    ret = int.Parse(bllintable.UpTable(itemId.ToString(), tablename, tableid, modstr).Trim());

                }
            }
        }





        if (ret > 0)
        {
            Response.Redirect(Request.ServerVariables["http_Referer"]);
        }
        else
        {
            this.Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('更新失败!');window.history.go(-1);</script>");
        }

    }

    /// <summary>
    /// Returns true only for a non-empty string made of letters, digits and underscores.
    /// char.IsLetterOrDigit also accepts non-Latin letters.
    /// </summary>
    private static bool IsIdentifier(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }
        foreach (char c in name)
        {
            if (!char.IsLetterOrDigit(c) && c != '_')
            {
                return false;
            }
        }
        return true;
    }
}
