/*
 * Renders every friend link as an HTML table row into strfriendlinklist on each load. Each row
 * shows the id, name, address, explanation, order value and link kind, plus edit and delete links.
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

public partial class System_friendlinklist : SystemPage
{
    //该页面对应的操作类（首页内容列表）
    FriendLink bllfriendlink = new FriendLink();

    public String strfriendlinklist;


    protected void Page_Load(object sender, EventArgs e)
    {
        strfriendlinklist = ReStrFriendLink();
    }

    //获取友情
    public String ReStrFriendLink()
    {
        String resultdata = "";
        DataTable dt = bllfriendlink.GetFriendLink();
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            String strType = "";
            // LinkType "1" is shown as a text link; any other value, including an empty one, is
            // shown as an image link.
            if (dt.Rows[i]["LinkType"].ToString().Trim() == "1")
            {
                strType = "文字链接";
            }
            else
            {
                strType = "图片链接";
            }
            resultdata += "<tr class=\"tdbg\" align=\"center\" onmouseout=\"this.style.backgroundColor=''\" onmouseover=\"this.style.backgroundColor='#bfdfff'\">";
            resultdata += "<td></td>";
            resultdata = resultdata + "<td align=\"center\">" + dt.Rows[i]["FriendLinkId"].ToString().Trim() + "</td>";
            resultdata = resultdata + "<td align=\"center\">" + dt.Rows[i]["LinkName"].ToString().Trim() + "</td>";
            resultdata = resultdata + "<td align=\"center\">" + dt.Rows[i]["LinkAddress"].ToString().Trim() + "</td>";
            resultdata = resultdata + "<td align=\"center\">" + dt.Rows[i]["Explain"].ToString().Trim() + "</td>";
            // The column is read under the name Gadation; the indexer throws if the table has no
            // column by that name.
            resultdata = resultdata + "<td align=\"center\">" + dt.Rows[i]["Gadation"].ToString().Trim() + "</td>";
            resultdata = resultdata + "<td align=\"center\">" + strType + "</td>";
            // Delete goes through DelContent.aspx with table FriendLink and key FriendLinkId, and
            // only after the browser confirm returns true.
            resultdata = resultdata + "<td align=\"center\">[<a href=\"addfriend.aspx?id=" + dt.Rows[i]["FriendLinkId"].ToString().Trim() + "\" class=\"handle\">编辑</a>]&nbsp;&nbsp;[<a href=\"DelContent.aspx?id=" + dt.Rows[i]["FriendLinkId"].ToString().Trim() + "&tablename=FriendLink&tableid=FriendLinkId\" onclick=\"{if(confirm('确定要删除选中的信息吗?一旦删除将不可恢复!')){return true;}return false;}\"class=\"handle\">删除</a>]</td></tr>";
            resultdata += "</tr>";
        }

        return resultdata;
    }
}
