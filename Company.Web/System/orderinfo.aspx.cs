/*
 * Builds the detail rows for one order, chosen by the id query value, into strorderinfo.
 * StrOrderInfo reads the order through InTable type 10 and labels the buyer. It then lists each
 * ordered product with its quantity and shows the price. After that come the custom fields of type
 * 10 except AddTime and ClickNum, and finally the order date.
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

public partial class System_orderinfo : SystemPage
{
    public string strorderinfo;

    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing or non-numeric id throws here, before any query runs.
        strorderinfo = StrOrderInfo(int.Parse(Request["id"].Trim()));
    }

    //生成订单管理详细----------------------------
    private String StrOrderInfo(Int32 orderlistid)
    {
        String returninfo = "";
        // Only row 0 is read, so an unknown id makes the Rows[0] accesses below throw.
        DataTable dtorderlist = new InTable().GetMod(10, "OrderListId=" + orderlistid + "", 0, 0);

        returninfo += "<tr class=\"tdbg\">";
        returninfo += "<td class=\"tdbgleft\">用户：</td>";
        string strUserID = "";
        // A UserID longer than 10 characters is labelled as an unregistered user; anything else is
        // labelled registered.
        if (dtorderlist.Rows[0]["UserID"].ToString().Trim().Length > 10)
        {
            strUserID = "未注册用户";
        }
        else
        {
            strUserID = "注册用户";
        }
        returninfo = returninfo + "<td>" + strUserID + "</td>";
        returninfo += "</tr>";

        returninfo += "<tr class=\"tdbg\">";
        returninfo += "<td class=\"tdbgleft\">定购订单：</td>";
        string strShopID = "";
        string shopID = dtorderlist.Rows[0]["ShopID"].ToString().Trim();
        // ShopID and ShopNum are parallel comma lists: "3,5" with "1,2" shows product 3 with
        // quantity 1 and product 5 with quantity 2.
        string[] shopidarr = shopID.Split(',');
        string shopNum = dtorderlist.Rows[0]["ShopNum"].ToString().Trim();
        string[] shopnumarr = shopNum.Split(',');
        for(int i=0;i<shopidarr.Length;i++)
        {
            String shopnumber="";
            String productname="";
            // Empty entries, such as the one after a trailing comma, produce no text.
            if(shopidarr[i].Trim()!="")
            {
                    // A bad id, a missing product or a shorter quantity list is swallowed, which
                    // leaves the name or the number blank for that entry.
                    try
                    {
                        shopnumber = shopnumarr[i].Trim();
                        productname = new InTable().GetMod(4, "ProductId=" + int.Parse(shopidarr[i].Trim()) + "", 0, 0).Rows[0]["InfoTitle"].ToString().Trim();
                    }
                    catch
                    {
                    }
                    strShopID = strShopID + productname + "&nbsp;&nbsp;*&nbsp;&nbsp;<strong>" + shopnumber + "</strong>&nbsp;(数目)";
            }
            // A line break is added only when a non-empty entry follows, so a trailing comma
            // leaves no extra break.
            if (i < shopidarr.Length - 1 && shopidarr[i + 1].Trim() != "")
            {
                strShopID = strShopID + "<br/>";
            }
        }
        returninfo = returninfo + "<td>" + strShopID + "</td>";
        returninfo += "</tr>";

        returninfo += "<tr class=\"tdbg\">";
        returninfo += "<td class=\"tdbgleft\">总价：</td>";
        returninfo = returninfo + "<td>" + dtorderlist.Rows[0]["Price"].ToString().Trim() + "</td>";
        returninfo += "</tr>";
        DataTable dtField = new Field().GetFieldByType(10);

        DataRow[] drs = dtField.Select(" FieldName<>'AddTime' and  FieldName<>'ClickNum '");
        // Copy keeps the column layout; the rows are cleared and then refilled with only the
        // selected rows.
        DataTable dtnew = dtField.Copy();
        dtnew.Rows.Clear();
        foreach (DataRow dr in drs)
        {
            DataRow newrow = dtnew.NewRow(); // 构造该行的一个副本
            for (int a = 0; a < newrow.Table.Columns.Count; a++)
            {
                newrow[a] = dr[a];
            }
            dtnew.Rows.Add(newrow);
        }

        for (int j = 0; j < dtnew.Rows.Count; j++)
        {
            // AddTime and ClickNum are checked again here, so they never show as custom rows;
            // AddTime appears once below as the order date.
            if (dtnew.Rows[j]["FieldName"].ToString().Trim() != "AddTime" && dtnew.Rows[j]["FieldName"].ToString().Trim() != "ClickNum")
            {
                returninfo += "<tr class=\"tdbg\">";
                returninfo = returninfo + "<td class=\"tdbgleft\">" + dtnew.Rows[j]["FieldMarker"].ToString().Trim() + "：</td>";
                // Values are HTML-encoded, and each FieldName must exist as a column of the order
                // row or the indexer throws.
                returninfo = returninfo + "<td>" + HttpUtility.HtmlEncode(dtorderlist.Rows[0][dtnew.Rows[j]["FieldName"].ToString().Trim()].ToString().Trim()) + "</td>";
                returninfo += "</tr>";
            }
        }
        returninfo += "<tr class=\"tdbg\">";
        returninfo += "<td class=\"tdbgleft\">下单日期：</td>";
        returninfo = returninfo + "<td>" + dtorderlist.Rows[0]["AddTime"].ToString().Trim() + "</td>";
        returninfo += "</tr>";
        return returninfo;



    }
    //----------------生成订单管理详细
}
