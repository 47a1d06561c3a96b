/*
 * Lists user records page by page and links each one to its detail, message, resume and delete
 * pages. Page_Load sets the filter and calls BindModColumn. BindModColumn renders the current page
 * as table-row HTML into reitemmod and sets the pager's total from the countpage column. Both
 * steps call GetMod with type 9 and a zero-based page index. The two buttons only redirect to
 * DelContent.aspx or adduserinfo.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Company.BLL;
using Company.COMM;
using Company.Templates;


public partial class System_userinfolist : SystemPage
{
    /// <summary>
    /// The filter expression passed to GetMod; "1=1" matches every row.
    /// </summary>
    string Remark;
    public string reitemmod;
    Company.BLL.InTable bllintable = new Company.BLL.InTable();
    protected void Page_Load(object sender, EventArgs e)
    {
        Remark = "1=1";
        BindModColumn();
    }

    /// <summary>
    /// 绑定信息
    /// </summary>
    private void BindModColumn()
    {
        reitemmod = ReGetModByType();

        // When the query returns no rows, Rows[0] throws and the catch sets the count to 0, so an
        // empty list shows no pages.
        try
        {
            // The pager counts pages from 1 but GetMod counts from 0, so page 1 is requested as 0.
            pbComment.RecordCount = int.Parse(bllintable.GetMod(9, Remark, pbComment.CurrentPage - 1, pbComment.PageSize).Rows[0]["countpage"].ToString().Trim());
        }
        catch
        {
            pbComment.RecordCount = 0;
        }
    }
    /// <summary>
    /// 重新绑定信息
    /// </summary>
    /// <returns></returns>
    private string ReGetModByType()
    {
        // Runs the same query again, separate from the count. Column 0 is used as the user id.
        DataTable reader = bllintable.GetMod(9, Remark, pbComment.CurrentPage - 1, pbComment.PageSize);
        string str = "";
        for (int i = 0; i < reader.Rows.Count; i++)
        {
            str = str + "<tr class=\"tdbg\" align=\"center\" onmouseout=\"this.style.backgroundColor=''\" onmouseover=\"this.style.backgroundColor='#bfdfff'\">\r\n";
            str = str + "<td align=\"center\"><input name='id' type='checkbox' onClick='unselectall()' id='id' value='" + reader.Rows[i][0].ToString().Trim() + "'></td>\r\n";

            str = str + "<td align=\"center\">" + reader.Rows[i][0].ToString().Trim() + "</td>\r\n";
            // Only the user name is HTML-encoded before it is written into the row.
            str = str + "<td align=\"center\">" + HttpUtility.HtmlEncode(reader.Rows[i]["UserName"].ToString().Trim()) + "</td>\r\n";
            str = str + "<td align=\"center\">" + reader.Rows[i]["AddTime"].ToString().Trim() + "</td>\r\n";
            str = str + "<td align=\"center\">" + reader.Rows[i]["LoginNum"].ToString().Trim() + "</td>\r\n";
            str = str + "<td align=\"center\">" + reader.Rows[i]["EndTime"].ToString().Trim() + "</td>\r\n";
            // The delete link names table UserInfo and key UserInfoId for DelContent.aspx. The
            // confirm dialog cancels navigation when declined.
            str = str + "<td>[<a href=\"userInfo.aspx?userid=" + reader.Rows[i][0].ToString().Trim() + "\"  class=\"handle\">详情*修改</a>]&nbsp;&nbsp;[<a href=\"messagelist.aspx?userid=" + reader.Rows[i][0].ToString().Trim() + "\"  class=\"handle\">留言</a>]&nbsp;&nbsp;[<a href=\"resumelist.aspx?userid=" + reader.Rows[i][0].ToString().Trim() + "\"  class=\"handle\">简历</a>]&nbsp;&nbsp;[<a href=\"DelContent.aspx?id=" + reader.Rows[i][0].ToString().Trim() + "&tablename=UserInfo&tableid=UserInfoId\" onclick=\"{if(confirm('确定要删除选中的信息吗?一旦删除将不可恢复!')){return true;}return false;}\" class=\"handle\">删除</a>]</td>\r\n";
            str = str + "</tr>\r\n";
        }
        return str;
    }
    protected void Button1_Click(object sender, EventArgs e)
    {



        string TableName = "UserInfo";
        string TableId = "UserInfoId";
        // Stays "0" when no box is checked. Checked boxes named id post as a comma-joined list
        // such as "3,5".
        string id = "0";
        if (Request["id"] != null)
        {
            id = Request["id"].Trim();
        }
        // Sends the selection to the same delete page that the per-row delete links use.
        Response.Redirect("DelContent.aspx?id=" + id + "&tablename=" + TableName + "&tableid=" + TableId + "");
    }
    protected void BtnSubmit_Click(object sender, EventArgs e)
    {
        Response.Redirect("adduserinfo.aspx");
    }
}
