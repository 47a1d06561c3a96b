/*
 * Builds the HTML table rows for a three-level tree of items and exposes them to the page markup
 * through stritemlist. Page_Load calls ReItemList on every request. ReItemList queries bllitem
 * with 0 for the first level. For each row it queries again with that row's ItemId to get the
 * second level, then once more for the third, so every row is written directly above its own
 * descendants. Each row shows name, id, a display label, a type label, the folder, and
 * add/edit/delete links. BtnSubmit redirects to the add page for a new first-level item.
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
public partial class System_itemlist : SystemPage
{
    protected System.Web.UI.WebControls.Button BtnSubmit;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    /// <summary>
    /// One Item instance serves every GetItemByAttribute call made while the tree is built.
    /// </summary>
    private Item bllitem = new Item();
    /// <summary>
    /// Public so the markup can write it out; it holds the concatenated rows, or an empty string
    /// when there are no first-level items.
    /// </summary>
    public string stritemlist;
    protected void Page_Load(object sender, EventArgs e)
    {
        // There is no IsPostBack check, so a BtnSubmit postback also rebuilds the whole tree, with
        // all its queries, before the click handler redirects.
        stritemlist = ReItemList();
    }

    /// <summary>
    /// 返回模块列表
    /// </summary>
    /// <returns>模块列表</returns>
    public string ReItemList()
    {
        // The query count grows with the tree: one call here, one per first-level row and one per
        // second-level row; 3 first-level items with 2 children each make 1+3+6=10 calls.
        DataTable dtItem = bllitem.GetItemByAttribute(0);
        // Each row is appended by string concatenation; if the first query returns no rows, the
        // method returns "".
        string strblank = "";
        for (int i = 0; i < dtItem.Rows.Count; i++)
        {
            //一级子栏目
            strblank = strblank + "<tr class=\"tdbg2\" align=\"center\" onmouseout=\"this.style.backgroundColor=''\" onmouseover=\"this.style.backgroundColor='#DADBDC'\">\r\n";
            // The icon's right padding is 40px here, 20px at the second level and 0px at the
            // third, which shifts the centered icon so the levels look indented.
            strblank = strblank + "<td><img src=\"images/create_folder.gif\" style=\"border:0px; padding:0 40px 0 0px;\"/></td>\r\n";
            strblank = strblank + "<td>" + dtItem.Rows[i]["ItemName"].ToString().Trim() + "</td>\r\n";
            strblank = strblank + "<td>" + dtItem.Rows[i]["ItemId"].ToString().Trim() + "</td>\r\n";
            string strDisplay = "";
            // Display codes 1 to 4 map to fixed labels; any other value, including an empty one,
            // leaves the cell blank. Trim lets padded column values still match.
            if (dtItem.Rows[i]["Display"].ToString().Trim() == "1")
            {
                strDisplay = "顶部导航栏";
            }
            if (dtItem.Rows[i]["Display"].ToString().Trim() == "2")
            {
                strDisplay = "底部链接";
            }
            if (dtItem.Rows[i]["Display"].ToString().Trim() == "3")
            {
                strDisplay = "显示顶部导航栏和底部链接";
            }
            if (dtItem.Rows[i]["Display"].ToString().Trim() == "4")
            {
                strDisplay = "不显示";
            }
            // Unlike the other cells, this one is not followed by a line break, which only changes
            // the whitespace in the output.
            strblank = strblank + "<td>" + strDisplay + "</td>";
            string strItemType = "";
            // ItemType codes 1 to 7 and 9 get labels; 8 and unknown codes give an empty cell. The
            // checks are separate ifs, but at most one can match because the codes are distinct.
            if (dtItem.Rows[i]["ItemType"].ToString().Trim() == "1")
            {
                strItemType = "介绍系列";
            }
            if (dtItem.Rows[i]["ItemType"].ToString().Trim() == "2")
            {
                strItemType = "新闻系列";
            }
            if (dtItem.Rows[i]["ItemType"].ToString().Trim() == "3")
            {
                strItemType = "图片系列";
            }
            if (dtItem.Rows[i]["ItemType"].ToString().Trim() == "4")
            {
                strItemType = "产品系列";
            }
			if (dtItem.Rows[i]["ItemType"].ToString().Trim() == "5")
			{
				strItemType = "下载系列";
			} 
			if (dtItem.Rows[i]["ItemType"].ToString().Trim() == "6")
			{
				strItemType = "留言系列";
			}
			if (dtItem.Rows[i]["ItemType"].ToString().Trim() == "7")
            {
                strItemType = "招聘系列";
            }
            if (dtItem.Rows[i]["ItemType"].ToString().Trim() == "9")
            {
                strItemType = "会员系列";
            }
			// Text of the link that adds a second-level item; it is cleared only for type 0.
			string strAdd="添加二级模块";
            // For type 0 the anchor is still written, but with no text, so only the surrounding
            // brackets show.
            if (dtItem.Rows[i]["ItemType"].ToString().Trim() == "0")
            {
                strItemType = "首页";
				strAdd="";
            }
            strblank = strblank + "<td>" + strItemType + "</td>\r\n";
            strblank = strblank + "<td>" + dtItem.Rows[i]["ItemFolder"].ToString().Trim() + "</td>\r\n";
            // type=2 with this row's id opens the add page for a child of this item.
            strblank = strblank + "<td>[<a href=\"additem.aspx?id=" + dtItem.Rows[i]["ItemId"].ToString().Trim() + "&type=2\" class=\"handle\">"+strAdd+"</a>]&nbsp;&nbsp;";
            // The first-level edit link passes type=1 and update=1 but no preid, unlike the lower
            // levels.
            strblank = strblank + "[<a href=\"additem.aspx?id=" + dtItem.Rows[i]["ItemId"].ToString().Trim() + "&type=1&update=1\" class=\"handle\">编辑</a>]&nbsp;&nbsp;";
            // The delete page is told the table and key column; the confirm handler returns false
            // on cancel, which stops the navigation.
            strblank = strblank + "[<a href=\"DelContent.aspx?id=" + dtItem.Rows[i]["ItemId"].ToString().Trim() + "&tablename=Item&tableid=ItemId\" onclick=\"{if(confirm('确定要删除选中的信息吗?一旦删除将不可恢复!')){return true;}return false;}\"class=\"handle\">删除</a>]</td></tr>\r\n";
            // int.Parse throws if ItemId is not numeric, and nothing here catches it, so the whole
            // page fails.
            DataTable dtItem1 = bllitem.GetItemByAttribute(int.Parse(dtItem.Rows[i]["ItemId"].ToString()));
            for (int j = 0; j < dtItem1.Rows.Count; j++)
            {
                //二级子栏目
                strblank = strblank + "<tr class=\"tdbgdown2\" align=\"center\" onmouseout=\"this.style.backgroundColor=''\" onmouseover=\"this.style.backgroundColor='#DADBDC'\">\r\n";
                // Second-level rows differ from first-level rows only in the row class, the icon,
                // the link class and the link parameters.
                strblank = strblank + "<td><img src=\"images/FO.gif\" style=\"border:0px; padding:0 20px 0 0px;\"/></td>\r\n";
                strblank = strblank + "<td>" + dtItem1.Rows[j]["ItemName"].ToString().Trim() + "</td>\r\n";
                strblank = strblank + "<td>" + dtItem1.Rows[j]["ItemId"].ToString().Trim() + "</td>\r\n";
                string strDisplay1 = "";
                if (dtItem1.Rows[j]["Display"].ToString().Trim() == "1")
                {
                    strDisplay1 = "顶部导航栏";
                }
                if (dtItem1.Rows[j]["Display"].ToString().Trim() == "2")
                {
                    strDisplay1 = "底部链接";
                }
                if (dtItem1.Rows[j]["Display"].ToString().Trim() == "3")
                {
                    strDisplay1 = "显示顶部导航栏和底部链接";
                }
                if (dtItem1.Rows[j]["Display"].ToString().Trim() == "4")
                {
                    strDisplay1 = "不显示";
                }
                strblank = strblank + "<td>" + strDisplay1 + "</td>";
                string strItemType1 = "";
                if (dtItem1.Rows[j]["ItemType"].ToString().Trim() == "1")
                {
                    strItemType1 = "介绍系列";
                }
                if (dtItem1.Rows[j]["ItemType"].ToString().Trim() == "2")
                {
                    strItemType1 = "新闻系列";
                }
                if (dtItem1.Rows[j]["ItemType"].ToString().Trim() == "3")
                {
                    strItemType1 = "图片系列";
                }
                if (dtItem1.Rows[j]["ItemType"].ToString().Trim() == "4")
                {
                    strItemType1 = "产品系列";
                }
				 if (dtItem1.Rows[j]["ItemType"].ToString().Trim() == "5")
				 {
					 strItemType1 = "下载系列";
				 } 
				if (dtItem1.Rows[j]["ItemType"].ToString().Trim() == "6")
				{
					strItemType1 = "留言系列";
				}
				if (dtItem1.Rows[j]["ItemType"].ToString().Trim() == "7")
                {
                    strItemType1 = "招聘系列";
                }
                if (dtItem1.Rows[j]["ItemType"].ToString().Trim() == "9")
                {
                    strItemType1 = "会员系列";
                }
                strblank = strblank + "<td>" + strItemType1 + "</td>\r\n";
                strblank = strblank + "<td>" + dtItem1.Rows[j]["ItemFolder"].ToString().Trim() + "</td>\r\n";
                // The add link is written for every second-level row, because this level has no
                // type-0 case.
                strblank = strblank + "<td>[<a href=\"additem.aspx?id=" + dtItem1.Rows[j]["ItemId"].ToString().Trim() + "&type=3\" class=\"handle2\">添加三级模块</a>]&nbsp;&nbsp;";
                // Edit carries preid, the first-level parent's ItemId, along with type=2.
                strblank = strblank + "[<a href=\"additem.aspx?id=" + dtItem1.Rows[j]["ItemId"].ToString().Trim() + "&type=2&update=1&preid=" + dtItem.Rows[i]["ItemId"].ToString().Trim() + "\" class=\"handle2\">编辑</a>]&nbsp;&nbsp;";
                strblank = strblank + "[<a href=\"DelContent.aspx?id=" + dtItem1.Rows[j]["ItemId"].ToString().Trim() + "&tablename=Item&tableid=ItemId\" onclick=\"{if(confirm('确定要删除选中的信息吗?一旦删除将不可恢复!')){return true;}return false;}\"class=\"handle2\">删除</a>]</td></tr>\r\n";
                // This is the last query; the rows it returns are written as the third level and
                // never queried further, so nothing below three levels is listed.
                DataTable dtItem2 = bllitem.GetItemByAttribute(int.Parse(dtItem1.Rows[j]["ItemId"].ToString()));
                for (int k = 0; k < dtItem2.Rows.Count; k++)
                {
                    //三级子栏目
                    strblank = strblank + "<tr class=\"tdbgdownthree2\" align=\"center\" onmouseout=\"this.style.backgroundColor=''\" onmouseover=\"this.style.backgroundColor='#DADBDC'\">\r\n";
                    // Third-level rows get no add link, only edit and delete.
                    strblank = strblank + "<td><img src=\"images/file.gif\" style=\"border:0px; padding:0 0px 0 0px;\"/></td>\r\n";
                    strblank = strblank + "<td>" + dtItem2.Rows[k]["ItemName"].ToString().Trim() + "</td>\r\n";
                    strblank = strblank + "<td>" + dtItem2.Rows[k]["ItemId"].ToString().Trim() + "</td>\r\n";
                    string strDisplay2 = "";
                    if (dtItem2.Rows[k]["Display"].ToString().Trim() == "1")
                    {
                        strDisplay2 = "顶部导航栏";
                    }
                    if (dtItem2.Rows[k]["Display"].ToString().Trim() == "2")
                    {
                        strDisplay2 = "底部链接";
                    }
                    if (dtItem2.Rows[k]["Display"].ToString().Trim() == "3")
                    {
                        strDisplay2 = "显示顶部导航栏和底部链接";
                    }
                    if (dtItem2.Rows[k]["Display"].ToString().Trim() == "4")
                    {
                        strDisplay2 = "不显示";
                    }
                    strblank = strblank + "<td>" + strDisplay2 + "</td>";
                    string strItemType2 = "";
                    if (dtItem2.Rows[k]["ItemType"].ToString().Trim() == "1")
                    {
                        strItemType2 = "介绍系列";
                    }
                    if (dtItem2.Rows[k]["ItemType"].ToString().Trim() == "2")
                    {
                        strItemType2 = "新闻系列";
                    }
                    if (dtItem2.Rows[k]["ItemType"].ToString().Trim() == "3")
                    {
                        strItemType2 = "图片系列";
                    }
                    if (dtItem2.Rows[k]["ItemType"].ToString().Trim() == "4")
                    {
                        strItemType2 = "产品系列";
                    }
					 if (dtItem2.Rows[k]["ItemType"].ToString().Trim() == "5")
					 {
						 strItemType2 = "下载系列";
					 } 
				if (dtItem2.Rows[k]["ItemType"].ToString().Trim() == "6")
				{
					strItemType2 = "留言系列";
				}
				if (dtItem2.Rows[k]["ItemType"].ToString().Trim() == "7")
                    {
                        strItemType2 = "招聘系列";
                    }
                    if (dtItem2.Rows[k]["ItemType"].ToString().Trim() == "9")
                    {
                        strItemType2 = "会员系列";
                    }
                    strblank = strblank + "<td>" + strItemType2 + "</td>\r\n";
                    strblank = strblank + "<td>" + dtItem2.Rows[k]["ItemFolder"].ToString().Trim() + "</td>\r\n";
                    // preid here is the enclosing second-level item's ItemId.
                    strblank = strblank + "<td>[<a href=\"additem.aspx?id=" + dtItem2.Rows[k]["ItemId"].ToString().Trim() + "&type=3&update=1&preid=" + dtItem1.Rows[j]["ItemId"].ToString().Trim() + "\" class=\"handle3\">编辑</a>]&nbsp;&nbsp;";
                    strblank = strblank + "[<a href=\"DelContent.aspx?id=" + dtItem2.Rows[k]["ItemId"].ToString().Trim() + "&tablename=Item&tableid=ItemId\" onclick=\"{if(confirm('确定要删除选中的信息吗?一旦删除将不可恢复!')){return true;}return false;}\"class=\"handle3\">删除</a>]</td></tr>\r\n";
                }
            }
        }
        // The string is returned whole; the caller stores it in stritemlist.
        return strblank;
    }

    protected void BtnSubmit_Click(object sender, EventArgs e)
    {
        // Response.Redirect(string) ends the current response; type=1 opens the page for adding a
        // first-level item.
        Response.Redirect("additem.aspx?type=1");
    }
}
