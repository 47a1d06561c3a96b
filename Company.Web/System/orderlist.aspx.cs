/*
 * Renders the admin order list (GetMod mode 10) as HTML rows in reitemmod, with pbComment paging,
 * in the same way as the message list. For each order it resolves the product ids into titles
 * paired with quantities. Row links and Button1 send order ids to DelContent with the fixed
 * OrderList/OrderListId names.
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

public partial class System_orderlist : SystemPage
{
    Company.BLL.InTable bllintable = new Company.BLL.InTable();

    string Remark;
    public string reitemmod;
    protected void Page_Load(object sender, EventArgs e)
    {
        // No filter is applied; every order is listed.
        Remark = "1=1";
       
        BindModColumn();
    
    }
    private void BindModColumn()
    {
        reitemmod = ReGetModByType();
        try
        {
            // The total is read from "countpage" in the first row of a second, identical query.
            // With no rows it falls back to 0.
            pbComment.RecordCount = int.Parse(bllintable.GetMod(10, Remark, pbComment.CurrentPage - 1, pbComment.PageSize).Rows[0]["countpage"].ToString().Trim());
        }
        catch
        {

            pbComment.RecordCount = 0;
        }
    
    
    }
    private string ReGetModByType()
    {
        // GetMod takes a zero-based page index, hence CurrentPage - 1.
        DataTable list = bllintable.GetMod(10, Remark, pbComment.CurrentPage-1, pbComment.PageSize);
        string rehtml = "";

        for (int i = 0; i < list.Rows.Count; i++)
        {

            rehtml += "<tr class=\"tdbg\" align=\"center\" onmouseout=\"this.style.backgroundColor=''\" onmouseover=\"this.style.backgroundColor='#bfdfff'\">\r\n";
            rehtml += "<td align=\"center\"><input name='id' type='checkbox' onClick='unselectall()' id='id' value='" + list.Rows[i][0].ToString().Trim() + "'></td>\r\n";
            rehtml += "<td align=\"center\">" + list.Rows[i][0].ToString().Trim() + "</td>\r\n";
            string user = "";
            // A UserID longer than 10 characters gets the unregistered label; anything shorter,
            // such as "15", gets the registered label.
            if (list.Rows[i]["UserID"].ToString().Trim().Length > 10)
            {
                user = "未注册用户";
            }
            else
            {
                user = "注册用户";
            }
            rehtml += "<td align=\"center\">" + user + "</td>\r\n";

            string shoptitle = "";
            // ShopID and ShopNum are parallel comma lists paired by position. For example, "12,15"
            // and "2,1" give title-of-12 × 2, a line break, then title-of-15 × 1.
            string shopidstr = list.Rows[i]["ShopID"].ToString().Trim();
            string[] arrshopidstr = shopidstr.Split(',');
            string shopnumstr = list.Rows[i]["ShopNum"].ToString().Trim();
            string[] arrshopnumstr = shopnumstr.Split(',');
            for (int j = 0; j < arrshopidstr.Length; j++)
            {
                string numshop = ""; string titleshop = "";
                if (arrshopidstr[j].Trim() != "")
                {
                    // A missing quantity or an unknown product leaves that part empty, but the
                    // line is still appended.
                    try
                    {
                        numshop = arrshopnumstr[j].Trim();
                        // Runs a separate GetMod mode 4 query for each product, filtered by
                        // ProductId, and takes the first row's InfoTitle.
                        titleshop = new Company.BLL.InTable().GetMod(4, "ProductId=" + arrshopidstr[j].Trim(), 0, 0).Rows[0]["InfoTitle"].ToString().Trim();

                    }
                    catch
                    {
                       
                    }
                    shoptitle = shoptitle + titleshop+"&nbsp;&nbsp;*&nbsp;&nbsp;<strong>"+numshop+"</strong>&nbsp;(数目)";
                }
                // A break is added only when the next entry is non-empty. For example, "12,15,"
                // ends after 15 with no trailing break.
                if (j < arrshopidstr.Length - 1 && arrshopidstr[j + 1].Trim() != "")
                {

                    shoptitle = shoptitle + "<br/>";
                   
                }
            }

            rehtml += "<td align=\"center\">" + shoptitle + "</td>\r\n";

            rehtml += "<td align=\"center\">" + list.Rows[i]["Price"].ToString().Trim() + "</td>\r\n";
            rehtml += "<td align=\"center\">" + list.Rows[i]["AddTime"].ToString().Trim() + "</td>\r\n";
            rehtml += "<td>[<a href=\"orderInfo.aspx?id="+list.Rows[i][0].ToString().Trim()+"\"  class=\"handle\">详情</a>]"

                       + "&nbsp;&nbsp;[<a href=\"DelContent.aspx?id=" + list.Rows[i][0].ToString().Trim() + "&tablename=OrderList&tableid=OrderListId\" onclick=\"{if(confirm('确定要删除选中的信息吗?一旦删除将不可恢复!')){return true;}return false;}\" class=\"handle\">删除</a>]</td>\r\n";
            rehtml += "</tr>\r\n";       
        
        
        }
        return rehtml;
    
    }
    /// <summary>
    /// Request["id"] joins the checked boxes as "3,7". When nothing is checked, "0" is sent
    /// instead.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
          
        string tablename = "OrderList";
        string tableid =  "OrderListId";
        string id = "0";
        if(Request["id"] != null)
        {
            id = Request["id"].Trim();
            
        }


        Response.Redirect("DelContent.aspx?id=" + id + "&tablename=" + tablename + "&tableid=" + tableid + "");
    }
}
