/*
 * Lists resume records (InTable type 8) one page at a time, optionally only those of the user
 * given by userid. Page_Load sets the filter in Remark, renders the rows through ReGetModByType
 * and sets the pager count from countpage. Button1 sends the checked ids to DelContent.aspx for
 * table Resume.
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

public partial class System_resumelist : SystemPage
{
    //该页面对应的操作类（首页内容列表）
    InTable bllintable = new InTable();
    public string reitemmod;
    private string Remark;

    protected void Page_Load(object sender, EventArgs e)
    {
        // "1=1" matches every row; Remark must be set before ReGetModByType runs, because both
        // queries use it.
        Remark = "1=1";
        if (Request["userid"] != null)
        {
            // int.Parse accepts only a number for userid; any other value throws.
            Remark = " UserInfoId="+int.Parse(Request["userid"].Trim())+"";
        }
        reitemmod = ReGetModByType();
        try
        {
            // CurrentPage is 1-based and is reduced by one for GetMod; when the page has no rows,
            // Rows[0] throws and the count becomes 0.
            pbComment.RecordCount = int.Parse(bllintable.GetMod(8, Remark, pbComment.CurrentPage - 1, pbComment.PageSize).Rows[0]["countpage"].ToString().Trim());
        }
        catch
        {

            pbComment.RecordCount = 0;
        }

    }
    /// <summary>
    /// 获取内容列表
    /// </summary>
    private string ReGetModByType()
    {
        DataTable dtInTable = bllintable.GetMod(8, Remark, pbComment.CurrentPage - 1, pbComment.PageSize);
        string reitemmod = "";
        //内容列表
        for (int k = 0; k < dtInTable.Rows.Count; k++)
        {
            reitemmod += "<tr class=\"tdbg\" align=\"center\" onmouseout=\"this.style.backgroundColor=''\" onmouseover=\"this.style.backgroundColor='#bfdfff'\">\r\n";
            reitemmod = reitemmod + "<td align=\"center\"><input name='id' type='checkbox' onClick='unselectall()' id='id' value='" + dtInTable.Rows[k][0].ToString().Trim() + "'></td>\r\n";
            reitemmod = reitemmod + "<td align=\"center\">" + dtInTable.Rows[k][0].ToString().Trim() + "</td>\r\n";

            // Column 1 holds the job id, and the title comes from a second query for each row; a
            // job with no row makes Rows[0] throw.
            String strtitle = new InTable().GetMod(7, "JobId=" + dtInTable.Rows[k][1].ToString().Trim() + "", 0, 0).Rows[0]["InfoTitle"].ToString().Trim();
            reitemmod = reitemmod + "<td align=\"center\">" + strtitle + "</td>\r\n";

            reitemmod = reitemmod + "<td align=\"center\">" + dtInTable.Rows[k]["AddTime"].ToString().Trim() + "</td>\r\n";
            // An empty ClickNum is shown in red as unread; any other value is shown as read.
            if (dtInTable.Rows[k]["ClickNum"].ToString().Trim() == "")
            {
                reitemmod += "<td align=\"center\"><span style=\"color:Red\">未阅</span></td>\r\n";
            }
            else
            {
                reitemmod += "<td align=\"center\">已阅</td>\r\n";
            }
            reitemmod = reitemmod + "<td>[<a href=\"resumeinfo.aspx?id=" + dtInTable.Rows[k][0].ToString().Trim() + "&itemid=" + dtInTable.Rows[k]["ItemId"].ToString().Trim() + "\" class=\"handle\">查看</a>]&nbsp;&nbsp;[<a href=\"DelContent.aspx?id=" + dtInTable.Rows[k][0].ToString().Trim() + "&tablename=Resume&tableid=ResumeId\" onclick=\"{if(confirm('确定要删除选中的信息吗?一旦删除将不可恢复!')){return true;}return false;}\" class=\"handle\">删除</a>]</td>\r\n";
            reitemmod = reitemmod + "</tr>\r\n";
        }
        return reitemmod;
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        String tablename = "Resume";
        String tableid = "ResumeId";
        String strid = "0";
        // All checkboxes share the name id, so Request["id"] holds the checked values joined by
        // commas; with nothing checked, "0" is sent.
        if (Request["id"] != null)
        {
            strid = Request["id"].Trim();
        }
        Response.Redirect("DelContent.aspx?id="+strid+"&tablename="+tablename+"&tableid="+tableid+ "");
    }
}
