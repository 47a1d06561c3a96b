/*
 * Builds the admin left-hand menu as an HTML string in stritem on every load. BindItem takes the
 * items returned by GetItemByAttribute(0) and drops ItemTypes 0, 6 and 9. It maps each remaining
 * type to a permission code from 201 to 206 and asks CheckPower whether the signed-in admin holds
 * that code. Type 1 items expand into tourl2 links to the item and its children, and other types
 * get an add link (tourl) and a manage link (Managertourl). CheckPower finds the admin through the
 * htpAdminId cookie and reads it again for every item.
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

public partial class System_left : System.Web.UI.Page
{
    /// <summary>
    /// Rebuilt on every request, postbacks included.
    /// </summary>
    public string stritem;
    protected void Page_Load(object sender, EventArgs e)
    {
        stritem = BindItem();
    }

    //权限检测
    public bool CheckPower(string str)
    {
        bool CheckFlag = false;
        // The cookie must exist and hold a number; otherwise parsing throws and no menu is built.
        int adminId = int.Parse(new SetCookie().selGetCookies(HttpContext.Current.Request.Cookies["htpAdminId"], "valAdminId").Trim());
        // Rows[0] assumes the cookie's id matches an admin row.
        string columnpower = new Admin().GetAdmin("AdminId=" + adminId + "").Rows[0]["AdminColumnpower"].ToString().Trim();
        string intropower = new Admin().GetAdmin("AdminId=" + adminId + "").Rows[0]["AdminIntropower"].ToString().Trim();
        // columnpower is a comma list of codes. For example, "201, 203" grants 201 and 203,
        // because each entry is trimmed before the comparison.
        string[] strArr = columnpower.Split(',');
        foreach (string ss in strArr)
        {
            if (ss.Trim() == str.Trim())
            {
                CheckFlag = true;
            }
        }
        // A columnpower of exactly "1" grants every code.
        if (columnpower == "1")
        {
            CheckFlag = true;
        }
        // This test runs last, so an AdminIntropower of "1" overrides both rules above and denies
        // every code.
        if (intropower == "1")
        {
            CheckFlag = false;
        }
        return CheckFlag;
    }
    //绑定栏目项表
    private string BindItem()
    {
        // The same call is used below with an item's first column to list its children.
        DataTable itemdt = bllitem.GetItemByAttribute(0);
        DataRow[] itemrow = itemdt.Select(" ItemType<> 9 and ItemType <> 0 and ItemType <> 6 ");
        // Copy keeps the schema and Clear drops the rows. The filtered rows are then copied value
        // by value into new rows, because a row that belongs to itemdt cannot be added to another
        // table.
        DataTable newitemdt = itemdt.Copy();
        newitemdt.Rows.Clear();

        foreach (DataRow ss in itemrow)
        {
            DataRow newss = newitemdt.NewRow();
            for (int ii = 0; ii < newss.Table.Columns.Count; ii++)
            {
                newss[ii] = ss[ii];
            }
            newitemdt.Rows.Add(newss);
        }
        string str = "";

        for (int i = 0; i < newitemdt.Rows.Count; i++)
        {
            // A type with no case keeps an empty code.
            string strCheckFlag = "";
            switch (newitemdt.Rows[i]["ItemType"].ToString().Trim())
            {
                case "1":
                    strCheckFlag = "201";
                    break;
                case "2":
                    strCheckFlag = "202";
                    break;
                case "3":
                    strCheckFlag = "203";
                    break;
                case "4":
                    strCheckFlag = "204";
                    break;
                case "5":
                    strCheckFlag = "205";
                    break;
                case "6":
                    strCheckFlag = "206";
                    break;
            }
            if (CheckPower(strCheckFlag))
            {
                str += "<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\" width=\"155\">\r\n";
                // The header cell id "pr" plus ItemId and the hidden row id "item" plus ItemId
                // share the item's id, and clicking the header calls chengstate with that id.
                str += "<tr><td id=\"pr" + newitemdt.Rows[i]["ItemId"].ToString().Trim() + "\" class=\"menu1\" onclick=\"chengstate('" + newitemdt.Rows[i]["ItemId"].ToString().Trim() + "')\">\r\n";
                str += "<a onmouseover=\"this.style.color='#cc0000'\" onmouseout=\"this.style.color=''\">" + newitemdt.Rows[i]["ItemName"].ToString().Trim() + "</a></td>\r\n";
                str += "</tr><tr id=\"item" + newitemdt.Rows[i]["ItemId"].ToString().Trim() + "\" style=\"display:none\"><td class=\"list\"><table cellspacing=\"0\" cellpadding=\"0\" border=\"0\" width=\"135\"> \r\n";

                if (newitemdt.Rows[i]["ItemType"].ToString().Trim() == "1")
                {

                    Item singleitem = new Item();
                    // Type 1 re-reads the item by id and lists it first, then its children;
                    // Rows[0] assumes the item still exists.
                    DataTable singleitemdt = singleitem.GetItemById(int.Parse(newitemdt.Rows[i]["ItemId"].ToString().Trim()));
                    str += "<tr><td class=\"file\">\r\n";
                    str += "<a target=\"mainFrame\" onmouseover=\"this.style.color='#cc0000'\" onmouseout=\"this.style.color=''\"  onclick=\"tourl2(" + singleitemdt.Rows[0]["ItemId"].ToString().Trim() + "," + singleitemdt.Rows[0]["ItemType"].ToString().Trim() + "," + singleitemdt.Rows[0]["ItemType"].ToString().Trim() + ");\">" + singleitemdt.Rows[0]["ItemName"].ToString().Trim() + "</a>\r\n";
                    str += "</td></tr>\r\n";

                    // Children are looked up with the value in the item row's first column.
                    DataTable childitemdt = singleitem.GetItemByAttribute(int.Parse(singleitemdt.Rows[0][0].ToString().Trim()));
                    for (int j = 0; j < childitemdt.Rows.Count; j++)
                    {
                        str += "<tr><td class=\"file\">\r\n";
                        str += "<a target=\"mainFrame\" onmouseover=\"this.style.color='#cc0000'\" onmouseout=\"this.style.color=''\" onclick=\"tourl2(" + childitemdt.Rows[j]["ItemId"].ToString().Trim() + "," + childitemdt.Rows[j]["ItemType"].ToString().Trim() + "," + childitemdt.Rows[j]["ItemType"].ToString().Trim() + ");\">" + childitemdt.Rows[j]["ItemName"].ToString().Trim() + "</a>\r\n";
                        str += "</td></tr>\r\n";
                    }
                }
                else
                {
                    // Other types get two links, each passing the item's type and id to the page's
                    // script.
                    str += "<tr><td class=\"file\">\r\n";
                    str += "<a onmouseover=\"this.style.color='#cc0000'\" onmouseout=\"this.style.color=''\" onclick=\"tourl(" + newitemdt.Rows[i]["ItemType"].ToString().Trim() + "," + newitemdt.Rows[i]["ItemId"].ToString().Trim() + ");\">添加" + newitemdt.Rows[i]["ItemName"].ToString().Trim() + "</a>\r\n";
                    str += "</td></tr>\r\n";
                    str += "<tr><td class=\"file\">\r\n";
                    str += "<a onmouseover=\"this.style.color='#cc0000'\" onmouseout=\"this.style.color=''\" onclick=\"Managertourl(" + newitemdt.Rows[i]["ItemType"].ToString().Trim() + "," + newitemdt.Rows[i]["ItemId"].ToString().Trim() + ");\">管理" + newitemdt.Rows[i]["ItemName"].ToString().Trim() + "</a>\r\n";
                    str += "</td></tr>\r\n";
                }
                str += "</table></td></tr></table>\r\n";
            }
        }
        return str;
    }
    /// <summary>
    /// Used by BindItem to read the items that make up the menu.
    /// </summary>
    private Item bllitem = new Item();
}
