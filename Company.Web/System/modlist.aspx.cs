/*
 * Lists the content records of one module as HTML table rows, with paging, an optional keyword and
 * category filter, and redirects for batch delete and transfer. Page_Load builds a SQL WHERE
 * fragment in Remark from the query string and passes it, with the pager position, to
 * InTable.GetMod. That call fills both the row markup and the record count. The type value, 1 to
 * 6, selects the table and id column names for the delete and transfer pages. The search button
 * turns the form input back into query-string parameters, so filtering always arrives through
 * Page_Load on a GET.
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


public partial class System_modlist : SystemPage
{
    /// <summary>
    /// This holds the generated table rows for the current page of results.
    /// </summary>
    public string reitemmod;
    /// <summary>
    /// Remark is a WHERE fragment passed to GetMod. It always starts with the module filter, and
    /// the optional clauses are joined with "and".
    /// </summary>
    public string Remark;
    InTable bllintable = new InTable();
    Company.COMM.FileStyle fs = new Company.COMM.FileStyle();
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!Page.IsPostBack)
        {
            // itembigid, type and itemid are required. A missing or non-numeric value makes
            // int.Parse throw, and int.Parse also keeps each one numeric inside the SQL text.
            Remark = "ItemBigId=" + int.Parse(Request["itembigid"].Trim()) + "";
            if (Request["key"] != null)
            {
                int bigid;
                int smallid;
                string keyword=Request["key"].Trim();
                // A bigid or smallid of 0, or one that is absent, means no category filter is
                // added.
                if (Company.COMM.yiRequest.GetInt("bigid", 0) != 0)
                {
                    bigid = Company.COMM.yiRequest.GetInt("bigid", 0);
                    Remark = Remark + " and BigTypeId=" + bigid + "";
                }
                if (Company.COMM.yiRequest.GetInt("smallid", 0) != 0)
                {
                    smallid = Company.COMM.yiRequest.GetInt("smallid", 0);
                    Remark = Remark + " and SmallTypeId=" + smallid + "";
                }              
                txtKeyword.Text = keyword;
                // Doubling single quotes keeps the keyword inside the LIKE literal. For example,
                // O'Neil becomes '%O''Neil%'.
                Remark = Remark + " and InfoTitle like '%" + keyword.Replace("'", "''") + "%'";
            }
            int type = int.Parse(Request["type"].Trim());
            int itemid = int.Parse(Request["itemid"].Trim()); 
            BindModColumn(type,itemid);
        }
    }
    /// <summary>
    /// 内容管理
    /// </summary>
    /// <returns></returns>
    private void BindModColumn(int ItemType,int ItemId)
    {
        // The rows are rendered first, and the count query then runs GetMod again with the same
        // filter and page.
        reitemmod = this.ReGetModByType(ItemType,ItemId);
        try
        {
        // The total for the pager is read from the countpage column of the first returned row.
        pbComment.RecordCount = int.Parse(bllintable.GetMod(ItemType, Remark, pbComment.CurrentPage - 1, pbComment.PageSize).Rows[0]["countpage"].ToString().Trim());
        }
        catch
        {
            // An empty page has no Rows[0], which throws, so the pager falls back to zero records.
            pbComment.RecordCount = 0;
        }
    }
    /// <summary>
    /// 列表取值
    /// </summary>
    /// <param name="ItemType"></param>
    /// <returns></returns>
    private string ReGetModByType(int ItemType,int itemid)
    {
        string TableName = "";
        string TableId = "";
        // An unknown type leaves both names empty, so the delete links carry blank table
        // parameters.
        switch (ItemType)
        {
            case 1:
                TableName = "Introduce";
                TableId = "IntroduceId";
                break;
            case 2:
                TableName = "News";
                TableId = "NewsId";
                break;
            case 3:
                TableName = "Images";
                TableId = "ImagesId";
                break;
            case 4:
                TableName = "Product";
                TableId = "ProductId";
                break;
            case 5:
                TableName = "DownLoad";
                TableId = "DownLoadId";
                break;
            case 6:
                TableName = "Message";
                TableId = "MessageId";
                break;
        }
        DataTable dt = bllintable.GetMod(ItemType, Remark, pbComment.CurrentPage - 1, pbComment.PageSize);
        string strreturn = "";
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            strreturn = strreturn + "<tr class=\"tdbg\" align=\"center\" onmouseout=\"this.style.backgroundColor=''\" onmouseover=\"this.style.backgroundColor='#bfdfff'\">" + "\r\n";
            // Column 0 is the record id. The checkbox is named id so that checked rows post
            // together for the batch buttons.
            strreturn = strreturn + "<td align=\"center\"><input name='id' type='checkbox' onClick='unselectall()' id='id' value='" + dt.Rows[i][0].ToString().Trim() + "'></td>" + "\r\n";
            strreturn = strreturn + "<td align=\"center\">" + dt.Rows[i][0].ToString().Trim() + "</td>" + "\r\n";
            // Column 3 is the title. It is cut to 48 by CutTitle and HTML-encoded before output.
            strreturn = strreturn + "<td align=\"center\">" + HttpUtility.HtmlEncode(fs.CutTitle(dt.Rows[i][3].ToString().Trim(),48)) + "</td>" + "\r\n";
            strreturn = strreturn + "<td align=\"center\">" + dt.Rows[i]["AddTime"].ToString().Trim() + "</td>" + "\r\n";
            // This runs one admin lookup per row to show the author's name. It fails if the
            // AddAdmin id has no matching admin.
            strreturn = strreturn + "<td align=\"center\">" + new Company.BLL.Admin().GetAdmin("AdminId=" + int.Parse(dt.Rows[i]["AddAdmin"].ToString().Trim()) + "").Rows[0]["AminName"].ToString().Trim() + "</td>" + "\r\n";
            // The edit link carries the row's category ids back to addInfo.aspx. The delete link
            // asks for confirmation before it goes to DelContent.aspx.
            strreturn = strreturn + "<td>[<a href=\"addInfo.aspx?id=" + dt.Rows[i][0].ToString().Trim() + "&type="+ItemType+"&itemid="+itemid+"&bigid=" + dt.Rows[i]["BigTypeId"].ToString().Trim() + "&smallid="+dt.Rows[i]["SmallTypeId"].ToString().Trim()+"&itembigid="+dt.Rows[i]["ItemBigId"].ToString().Trim()+"\" class=\"handle\">修改</a>]&nbsp;&nbsp;[<a href=\"DelContent.aspx?id=" + dt.Rows[i][0].ToString().Trim() + "&tablename=" + TableName + "&tableid=" + TableId + "\" onclick=\"{if(confirm('确定要删除选中的信息吗?一旦删除将不可恢复!')){return true;}return false;}\" class=\"handle\">删除</a>]</td>" + "\r\n";
            strreturn = strreturn + "</tr>" + "\r\n";
        }
        return strreturn;
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        int Type = int.Parse(Request["type"].Trim());

        string TableName = "";
        string TableId = "";
        switch (Type)
        {
            case 1:
                TableName = "Introduce";
                TableId = "IntroduceId";
                break;
            case 2:
                TableName = "News";
                TableId = "NewsId";
                break;
            case 3:
                TableName = "Images";
                TableId = "ImagesId";
                break;
            case 4:
                TableName = "Product";
                TableId = "ProductId";
                break;
            case 5:
                TableName = "DownLoad";
                TableId = "DownLoadId";
                break;
            case 6:
                TableName = "Message";
                TableId = "MessageId";
                break;
        }

        string Id = "0";
        // Checked boxes that share the name id post as one comma-joined value. With none checked,
        // "0" is sent.
        if (Request["id"] != null)
        {
            Id = Request["id"].Trim();             
        }

        Response.Redirect("DelContent.aspx?id=" + Id + "&tablename=" + TableName + "&tableid=" + TableId + "");
    }
    protected void btnkeyword_Click(object sender, EventArgs e)
    {

        string smallid = Company.COMM.yiRequest.GetString2("drpitemthree");
        string bigid = Company.COMM.yiRequest.GetString2("drpitemtwo");
        string keyword = txtKeyword.Text.Trim();
        // The keyword is URL-encoded, and the numeric parameters are re-parsed, so the redirect
        // fails early if they are invalid.
        Response.Redirect("modlist.aspx?key=" + Server.UrlEncode(keyword) + "&itembigid=" + int.Parse(Request["itembigid"].Trim()) + "&bigid=" + bigid + "&smallid=" + smallid + "&type=" + int.Parse(Request["type"].Trim()) + "&itemid=" + int.Parse(Request["itemid"].Trim()) + "");
    }
    protected void btntrancfor_Click(object sender, EventArgs e)
    {
        int Type = int.Parse(Request["type"].Trim());

        string TableName = "";
        string TableId = "";
        switch (Type)
        {
            case 1:
                TableName = "Introduce";
                TableId = "IntroduceId";
                break;
            case 2:
                TableName = "News";
                TableId = "NewsId";
                break;
            case 3:
                TableName = "Images";
                TableId = "ImagesId";
                break;
            case 4:
                TableName = "Product";
                TableId = "ProductId";
                break;
            case 5:
                TableName = "DownLoad";
                TableId = "DownLoadId";
                break;
            case 6:
                TableName = "Message";
                TableId = "MessageId";
                break;
        }

        string Id = "0";
        if (Request["id"] != null)
        {
            Id = Request["id"].Trim();
        }
        // The target categories come from the second pair of dropdowns. A missing choice gives 0.
        int smallid =Company.COMM.yiRequest.GetInt("drpitemthree2",0);
        int bigid = Company.COMM.yiRequest.GetInt("drpitemtwo2", 0);
       
        // UpContent.aspx receives the same id list and table names as the delete redirect, plus
        // the target categories.
        Response.Redirect("UpContent.aspx?id=" + Id + "&tablename=" + TableName + "&tableid=" + TableId + "&smallid=" + smallid + "&bigid=" + bigid + "");
    }
}
