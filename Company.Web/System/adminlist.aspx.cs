/*
 * Lists administrators for the back office as prebuilt table rows placed in reitemmod, paged by
 * the pbComment control. Every request sets an all-rows condition and rebuilds the list. The rows
 * come from one GetAdminPage call for the current page, and a second call reads the total from the
 * countpage column into RecordCount. The buttons only redirect: one to DelContent.aspx with the
 * checked ids and the Admin table and key names, the other to the add form.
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
using WebControls;

public partial class System_adminlist : SystemPage
{
    string Remark;
    Admin blladmin = new Admin();
    public string reitemmod;//管理员列表行的HTML
    protected void Page_Load(object sender, EventArgs e)
    {
        // "1=1" is a condition that every row meets, so no filter applies.
        Remark = "1=1";
        BindAdminList();
    }
    /// <summary>
    /// 调用分页控件进行分页绑定管理员列表。
    /// </summary>
    private void BindAdminList()
    {
        reitemmod = ReBindAdminList();
        try
        {
            // The total is read from countpage in the first row. An empty page makes Rows[0]
            // throw, and the catch then sets the count to 0.
            pbComment.RecordCount = int.Parse(blladmin.GetAdminPage(Remark, pbComment.CurrentPage - 1, pbComment.PageSize).Rows[0]["countpage"].ToString().Trim());
        }
        catch
        {
            pbComment.RecordCount = 0;
        }
    }
    #region 生成管理员列表
    /// <summary>
    /// 生成管理员列表的HTML行
    /// </summary>
    /// <returns></returns>
    private string ReBindAdminList()
    {
        // CurrentPage is one-based, so the value passed here is zero-based. For example, page 1 is
        // sent as 0.
        DataTable tbladmin = blladmin.GetAdminPage(Remark, pbComment.CurrentPage - 1, pbComment.PageSize);
        string reitemlist = "";
        for (int i = 0; i < tbladmin.Rows.Count; i++)
        {
            reitemlist += "<tr class=\"tdbg\" align=\"center\" onmouseout=\"this.style.backgroundColor=''\" onmouseover=\"this.style.backgroundColor='#bfdfff'\">\r\n";
            // Column 0 holds the admin id. It supplies the checkbox value, the id cell and both
            // links.
            reitemlist += "<td align=\"center\"><input name='id' type='checkbox' onClick='unselectall()' id='id' value='" + tbladmin.Rows[i][0].ToString().Trim() + "'></td>\r\n";
            reitemlist += "<td align=\"center\">" + tbladmin.Rows[i][0].ToString().Trim() + "</td>\r\n";
            reitemlist += "<td align=\"center\">" + HttpUtility.HtmlEncode(tbladmin.Rows[i]["AminName"].ToString().Trim()) + "</td>\r\n";
            reitemlist += "<td align=\"center\">" + HttpUtility.HtmlEncode(tbladmin.Rows[i]["LoginNum"].ToString().Trim()) + "</td>\r\n";
            reitemlist += "<td align=\"center\">" + HttpUtility.HtmlEncode(tbladmin.Rows[i]["EndTime"].ToString().Trim()) + "</td>\r\n";
            reitemlist += "<td align=\"center\">" + HttpUtility.HtmlEncode(tbladmin.Rows[i]["EndIp"].ToString().Trim()) + "</td>\r\n";
            // Deletion goes through DelContent.aspx with the table name and key column, and the
            // confirm dialog cancels the link if declined.
            reitemlist += "<td>[<a href=\"addadmin.aspx?id=" + tbladmin.Rows[i][0].ToString().Trim() + "\"  class=\"handle\">详情*修改</a>]&nbsp;&nbsp;[<a href=\"DelContent.aspx?id=" + tbladmin.Rows[i][0].ToString().Trim() + "&tablename=Admin&tableid=AdminId\" onclick=\"{if(confirm('确定要删除选中的信息吗?一旦删除将不可恢复!')){return true;}return false;}\" class=\"handle\">删除</a>]</td>\r\n";
            reitemlist += "</tr>\r\n";
        }
        return reitemlist;
    }

    #endregion
    protected void Button1_Click(object sender, EventArgs e)
    {
        string tablename = "Admin";
        string tableid = "AdminId";        
        string id = "0";
        // All the checkboxes share the name id, so this value carries every checked id and is
        // passed on unchanged.
        if (yiRequest.GetString2("id") != null)
        {
            id = yiRequest.GetString2("id");
        }
        Response.Redirect("DelContent.aspx?id=" + id + "&tablename=" + tablename + "&tableid=" + tableid + "");
    }
    protected void BtnSubmit_Click(object sender, EventArgs e)
    {
        Response.Redirect("addadmin.aspx");
    }
}
