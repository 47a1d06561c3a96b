/*
 * Lists the site's columns as a three-level tree, each row linking to the page that edits its
 * Flash area. Page_Load rebuilds the rows into the public field stritemlist on every request.
 * ReItemList fetches the top level with GetItemByAttribute(0), then calls it again with each row's
 * ItemId, and again for each child. That makes one data call per top- and second-level item. Each
 * row shows name, id, Flash type label, column type label, folder and a link to addflash.aspx with
 * the id; the button opens addflash.aspx with type=1.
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

public partial class System_flashlist : SystemPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on postbacks as well, so the list is always rebuilt from current data.
        stritemlist = ReItemList();
    }

    /// <summary>
    /// The same instance serves every level of the tree lookup.
    /// </summary>
    Item bllitem = new Item();
    /// <summary>
    /// Holds only tr elements; the surrounding table comes from elsewhere.
    /// </summary>
    public string stritemlist;
    #region 得到栏目树
    /// <summary>
    /// 得到栏目树
    /// </summary>
    public string ReItemList()
    {
        // The argument acts as a parent id: 0 here for the top level, then each row's ItemId below
        // for the next level.
        DataTable dt = bllitem.GetItemByAttribute(0);

        // Built by repeated concatenation; all three levels write the same seven cells in the same
        // order.
        string strresult = "";
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            // Top-level rows use class tdbg2 and the create_folder icon. The second and third
            // levels use tdbgdown2 with FO.gif and tdbgdownthree2 with file.gif. Icon padding
            // shrinks from 40px to 20px to 0px to show depth.
            strresult += "<tr class=\"tdbg2\" align=\"center\" onmouseout=\"this.style.backgroundColor=''\" onmouseover=\"this.style.backgroundColor='#DADBDC'\">";
            strresult += "<td><img src=\"images/create_folder.gif\" style=\"border:0px; padding:0 40px 0 0px;\"/></td>";
            strresult = strresult + "<td>" + dt.Rows[i]["ItemName"].ToString().Trim() + "</td>";
            strresult = strresult + "<td>" + dt.Rows[i]["ItemId"].ToString().Trim() + "</td>";
            string flashtype = "";
            // Separate ifs map FlashType to a label. Both 0 and an empty value mean default. 1 is
            // rotating pictures, 2 a Flash animation and 3 a single picture. Any other value
            // leaves the cell empty.
            if (dt.Rows[i]["FlashType"].ToString().Trim() == "0")
            {
                flashtype = "默认";
            }
            if (dt.Rows[i]["FlashType"].ToString().Trim() == "")
            {
                flashtype = "默认";
            }
            if (dt.Rows[i]["FlashType"].ToString().Trim() == "1")
            {
                flashtype = "图片轮换";
            }
            if (dt.Rows[i]["FlashType"].ToString().Trim() == "2")
            {
                flashtype = "Flash动画";
            }
            if (dt.Rows[i]["FlashType"].ToString().Trim() == "3")
            {
                flashtype = "单张图片";
            }
            strresult = strresult + "<td>" + flashtype + "</td>";
            string itemtype = "";
            // ItemType 1 to 7 and 9 map to the column kinds: introduction, news, pictures,
            // products, downloads, messages, jobs and members. 8 or any other value gives an empty
            // cell.
            if (dt.Rows[i]["ItemType"].ToString().Trim() == "1")
            {
                itemtype = "介绍系列";
            }
            if (dt.Rows[i]["ItemType"].ToString().Trim() == "2")
            {
                itemtype = "新闻系列";
            }
            if (dt.Rows[i]["ItemType"].ToString().Trim() == "3")
            {
                itemtype = "图片系列";
            }
            if (dt.Rows[i]["ItemType"].ToString().Trim() == "4")
            {
                itemtype = "产品系列";
            }
            if (dt.Rows[i]["ItemType"].ToString().Trim() == "5")
            {
                itemtype = "下载系列";
            }
            if (dt.Rows[i]["ItemType"].ToString().Trim() == "6")
            {
                itemtype = "留言系列";
            }
            if (dt.Rows[i]["ItemType"].ToString().Trim() == "7")
            {
                itemtype = "招聘系列";
            }
             if (dt.Rows[i]["ItemType"].ToString().Trim() == "9")
            {
                itemtype = "会员系列";
            }
            strresult = strresult + "<td>" + itemtype + "</td>";
            strresult = strresult + "<td>" + dt.Rows[i]["ItemFolder"].ToString().Trim() + "</td>";
            // The edit link passes the item id to addflash.aspx; the link class (handle, handle2,
            // handle3) marks the level.
            strresult = strresult + "<td>[<a href=\"addflash.aspx?id=" + dt.Rows[i]["ItemId"].ToString().Trim() + "\" class=\"handle\">编辑Flash</a>]</td></tr>";
            // Children are fetched right after their parent's row is written, so each child
            // appears directly beneath it; ItemId must parse as an integer here.
            DataTable dt2 = bllitem.GetItemByAttribute(int.Parse(dt.Rows[i]["ItemId"].ToString()));
            // An empty child table adds no rows and the loop moves on to the next parent.
            for (int j = 0; j < dt2.Rows.Count; j++)
            {
                strresult += "<tr class=\"tdbgdown2\" align=\"center\" onmouseout=\"this.style.backgroundColor=''\" onmouseover=\"this.style.backgroundColor='#DADBDC'\">";
                strresult += "<td><img src=\"images/FO.gif\" style=\"border:0px; padding:0 20px 0 0px;\"/></td>";
                strresult = strresult + "<td>" + dt2.Rows[j]["ItemName"].ToString().Trim() + "</td>";
                strresult = strresult + "<td>" + dt2.Rows[j]["ItemId"].ToString().Trim() + "</td>";
                // Same FlashType mapping as the top level, applied to the child row.
                string flashtype2 = "";
                if (dt2.Rows[j]["FlashType"].ToString().Trim() == "0")
                {
                    flashtype2 = "默认";
                }
                if (dt2.Rows[j]["FlashType"].ToString().Trim() == "")
                {
                    flashtype2 = "默认";
                }
                if (dt2.Rows[j]["FlashType"].ToString().Trim() == "1")
                {
                    flashtype2 = "图片轮换";
                }
                if (dt2.Rows[j]["FlashType"].ToString().Trim() == "2")
                {
                    flashtype2 = "Flash动画";
                }
                if (dt2.Rows[j]["FlashType"].ToString().Trim() == "3")
                {
                    flashtype2 = "单张图片";
                }
                strresult = strresult + "<td>" + flashtype2 + "</td>";
                // Same ItemType mapping as the top level, 8 included as empty.
                string itemtype2 = "";
                if (dt2.Rows[j]["ItemType"].ToString().Trim() == "1")
                {
                    itemtype2 = "介绍系列";
                }
                if (dt2.Rows[j]["ItemType"].ToString().Trim() == "2")
                {
                    itemtype2 = "新闻系列";
                }
                if (dt2.Rows[j]["ItemType"].ToString().Trim() == "3")
                {
                    itemtype2 = "图片系列";
                }
                if (dt2.Rows[j]["ItemType"].ToString().Trim() == "4")
                {
                    itemtype2 = "产品系列";
                }
                if (dt2.Rows[j]["ItemType"].ToString().Trim() == "5")
                {
                    itemtype2 = "下载系列";
                }
                if (dt2.Rows[j]["ItemType"].ToString().Trim() == "6")
                {
                    itemtype2 = "留言系列";
                }
                if (dt2.Rows[j]["ItemType"].ToString().Trim() == "7")
                {
                    itemtype2 = "招聘系列";
                }
                if (dt2.Rows[j]["ItemType"].ToString().Trim() == "9")
                {
                    itemtype2 = "会员系列";
                }
                strresult = strresult + "<td>" + itemtype2 + "</td>";
                strresult = strresult + "<td>" + dt2.Rows[j]["ItemFolder"].ToString().Trim() + "</td>";
                strresult = strresult + "<td>[<a href=\"addflash.aspx?id=" + dt2.Rows[j]["ItemId"].ToString().Trim() + "\" class=\"handle2\">编辑Flash</a>]</td></tr>";
                // The third level is the deepest: its rows are written without a further lookup,
                // so items below it are not listed.
                DataTable dt3 = bllitem.GetItemByAttribute(int.Parse(dt2.Rows[j]["ItemId"].ToString()));
                for (int k = 0; k < dt3.Rows.Count; k++)
                {
                    strresult += "<tr class=\"tdbgdownthree2\" align=\"center\" onmouseout=\"this.style.backgroundColor=''\" onmouseover=\"this.style.backgroundColor='#DADBDC'\">";
                    strresult += "<td><img src=\"images/file.gif\" style=\"border:0px; padding:0 0px 0 0px;\"/></td>";
                    strresult = strresult + "<td>" + dt3.Rows[k]["ItemName"].ToString().Trim() + "</td>";
                    strresult = strresult + "<td>" + dt3.Rows[k]["ItemId"].ToString().Trim() + "</td>";
                    // Third-level rows repeat the same two mappings once more.
                    string flashtype3 = "";
                    if (dt3.Rows[k]["FlashType"].ToString().Trim() == "0")
                    {
                        flashtype3 = "默认";
                    }
                    if (dt3.Rows[k]["FlashType"].ToString().Trim() == "")
                    {
                        flashtype3 = "默认";
                    }
                    if (dt3.Rows[k]["FlashType"].ToString().Trim() == "1")
                    {
                        flashtype3 = "图片轮换";
                    }
                    if (dt3.Rows[k]["FlashType"].ToString().Trim() == "2")
                    {
                        flashtype3 = "Flash动画";
                    }
                    if (dt3.Rows[k]["FlashType"].ToString().Trim() == "3")
                    {
                        flashtype3 = "单张图片";
                    }
                    strresult = strresult + "<td>" + flashtype3 + "</td>";
                    string itemtype3 = "";
                    if (dt3.Rows[k]["ItemType"].ToString().Trim() == "1")
                    {
                        itemtype3 = "介绍系列";
                    }
                    if (dt3.Rows[k]["ItemType"].ToString().Trim() == "2")
                    {
                        itemtype3 = "新闻系列";
                    }
                    if (dt3.Rows[k]["ItemType"].ToString().Trim() == "3")
                    {
                        itemtype3 = "图片系列";
                    }
                    if (dt3.Rows[k]["ItemType"].ToString().Trim() == "4")
                    {
                        itemtype3 = "产品系列";
                    }
                    if (dt3.Rows[k]["ItemType"].ToString().Trim() == "5")
                    {
                        itemtype3 = "下载系列";
                    }
                    if (dt3.Rows[k]["ItemType"].ToString().Trim() == "6")
                    {
                        itemtype3 = "留言系列";
                    }
                    if (dt3.Rows[k]["ItemType"].ToString().Trim() == "7")
                    {
                        itemtype3 = "招聘系列";
                    }
                    if (dt3.Rows[k]["ItemType"].ToString().Trim() == "9")
                    {
                        itemtype3 = "会员系列";
                    }
                    strresult = strresult + "<td>" + itemtype3 + "</td>";
                    strresult = strresult + "<td>" + dt3.Rows[k]["ItemFolder"].ToString().Trim() + "</td>";
                    strresult = strresult + "<td>[<a href=\"addflash.aspx?id=" + dt3.Rows[k]["ItemId"].ToString().Trim() + "\" class=\"handle3\">编辑Flash</a>]</td></tr>";
                }
            }
        }
        // When the top level is empty, this is an empty string and the page shows no rows.
        return strresult;
    }
    #endregion
    protected void BtnSubmit_Click(object sender, EventArgs e)
    {
        // Unlike the per-row links, this passes no id, only type=1.
        Response.Redirect("addflash.aspx?type=1");
    }
}
