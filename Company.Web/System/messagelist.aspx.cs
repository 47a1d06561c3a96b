/*
 * Renders the admin message list (GetMod mode 6) as HTML rows in reitemmod, with paging driven by
 * pbComment. Page_Load sets Remark to match all rows, or to one user's rows when userid is given.
 * BindModColumn then renders the rows and sets the record count. Each row links to its detail page
 * and to DelContent. Button1 sends the checked ids to DelContent with the fixed table and key
 * names.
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

public partial class System_messagelist : SystemPage
{
    Company.BLL.InTable bllintable = new Company.BLL.InTable();
    FileStyle fs = new FileStyle();

    /// <summary>
    /// Filter text passed to GetMod. "1=1" selects every message.
    /// </summary>
    string Remark;
    public string reitemmod;
    protected void Page_Load(object sender, EventArgs e)
    {
        Remark = "1=1";
        if (Request["userid"] != null)
        {

            // int.Parse makes the filter value numeric. A non-numeric userid throws here before
            // any query runs.
            Remark = " UserInfoId=" + int.Parse(Request["userid"].Trim()) + "";
        }
        BindModColumn();
    
    }
    private void BindModColumn()
    {
        reitemmod = ReGetModByType();
        try
        {
            // The total comes from the "countpage" column of the first returned row. With no rows,
            // indexing throws and the count falls back to 0.
            pbComment.RecordCount = int.Parse(bllintable.GetMod(6, Remark, pbComment.CurrentPage - 1, pbComment.PageSize).Rows[0]["countpage"].ToString().Trim());
        }
        catch
        {

            pbComment.RecordCount = 0;
        }
    
    
    }
    private string ReGetModByType()
    {
        // pbComment pages are one-based while GetMod takes a zero-based page index, so page 1 asks
        // for index 0.
        DataTable list = bllintable.GetMod(6, Remark, pbComment.CurrentPage-1, pbComment.PageSize);
        string rehtml = "";

        for (int i = 0; i < list.Rows.Count; i++)
        {

            rehtml += "<tr class=\"tdbg\" align=\"center\" onmouseout=\"this.style.backgroundColor=''\" onmouseover=\"this.style.backgroundColor='#bfdfff'\">\r\n";
            // Column 0 is the record id. Every checkbox is named "id", so checked boxes post back
            // as one comma-joined value such as "3,7", which DelContent splits.
            rehtml += "<td align=\"center\"><input name='id' type='checkbox' onClick='unselectall()' id='id' value='" + list.Rows[i][0].ToString().Trim() + "'></td>\r\n";
            rehtml += "<td align=\"center\">" + list.Rows[i][0].ToString().Trim() + "</td>\r\n";
            // Sender and shortened title are HTML-encoded before being placed in the cell.
            rehtml += "<td align=\"center\">" + HttpUtility.HtmlEncode(list.Rows[i]["Peoper"].ToString().Trim()) + "</td>\r\n";

            rehtml += "<td align=\"center\">" + HttpUtility.HtmlEncode(fs.CutTitle(list.Rows[i]["InfoTitle"].ToString().Trim(),40)) + "</td>\r\n";
            
            string type = "";
            // Only the text "1" gets the first label; any other value, including empty, gets the
            // second.
            if (list.Rows[i]["Type"].ToString().Trim() == "1")
            {
                type = "生效";
            }
            else
            {
                type = "未生效";
            }
            rehtml += "<td align=\"center\">" + type + "</td>\r\n";
            rehtml += "<td align=\"center\">" + list.Rows[i]["AddTime"].ToString().Trim() + "</td>\r\n";
            // The delete link carries the fixed names Message and MessageId, which pass
            // DelContent's name check.
            rehtml += "<td>[<a href=\"messageinfo.aspx?id="+list.Rows[i][0].ToString().Trim()+"\"  class=\"handle\">回复、详情</a>]"

                       +"&nbsp;&nbsp;[<a href=\"DelContent.aspx?id=" + list.Rows[i][0].ToString().Trim() + "&tablename=Message&tableid=MessageId\" onclick=\"{if(confirm('确定要删除选中的信息吗?一旦删除将不可恢复!')){return true;}return false;}\" class=\"handle\">删除</a>]</td>\r\n";
            rehtml += "</tr>\r\n";       
        
        
        }
        return rehtml;
    
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
          
        string tablename = "Message";
        string tableid =  "MessageId";
        // With nothing checked, id stays "0", and DelContent then tries to delete record 0.
        string id = "0";
        if(Request["id"] != null)
        {
            id = Request["id"].Trim();
            
        }


        Response.Redirect("DelContent.aspx?id=" + id + "&tablename=" + tablename + "&tableid=" + tableid + "");
    }
}
