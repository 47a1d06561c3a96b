/*
 * Deletes one or more records from a table named in the query string, and removes each record's
 * generated static HTML page first. Page_Load checks the "del" permission and validates the table
 * and key-column names with IsPlainName. For each numeric id it calls DelFile before DeTable,
 * because DelFile has to read the row before the row is gone. Only the last DeTable result decides
 * whether the page redirects back to the referrer or shows a failure alert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using Company.COMM;
using Company.BLL;
public partial class System_DelContent : System.Web.UI.Page
{
    Company.BLL.DelContent blldelcontent = new Company.BLL.DelContent();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (comm.CheckHandPower("del") == false)
        {
            Page.ClientScript.RegisterStartupScript(this.GetType(), "warning", "<script language='javascript'>alert('对不起，你没有删除操作权限!');window.history.go(-1);</script>");
            return;

        }
        // Stays -1 when no id parses, which leads to the failure alert below.
        int RecordCount = -1;
        string id= yiRequest.GetString2("id");
        string tablename=yiRequest.GetString2("tablename");
        string tableid=yiRequest.GetString2("tableid");
        // Both names go to the data layer as identifiers, so only letters, digits and underscores
        // are accepted. For example, "Message" passes and "Message;x" is rejected.
        if (!IsPlainName(tablename) || !IsPlainName(tableid))
        {
            Page.ClientScript.RegisterStartupScript(this.GetType(), "warning", "<script language='javascript'>alert('更新失败!');window.history.go(-1);</script>");
            return;
        }
        // The id may be a comma list from posted checkboxes. For example, "3,,7,x" processes 3 and
        // 7 and skips the blank entry and "x".
        string[] strid = id.Split(',');
        for (int i = 0; i < strid.Length; i++)
        { 
            int numid;
            if(strid[i].Trim()!="" && int.TryParse(strid[i], out numid))
            {
                // The file is removed before the row is deleted, because DelFile reads the row to
                // build the page path.
                DelFile(tablename, tableid, strid[i]);             
                // Overwritten on every pass. For "3,7", only the count returned for 7 decides
                // success.
                RecordCount = int.Parse(blldelcontent.DeTable(strid[i], tablename, tableid).Trim());
               
            }
        
        
        } 

       if (RecordCount > 0)
        {
            Response.Redirect(Request.ServerVariables["http_Referer"]);
        }
        else
        {
            Page.ClientScript.RegisterStartupScript(this.GetType(), "warning", "<script language='javascript'>alert('更新失败!');window.history.go(-1);</script>");
        }
        
       
    
    
    
    }
    /// <summary>
    /// Returns false for null or empty input, and true only when every character is a letter, digit
    /// or underscore. Unicode letters also pass.
    /// </summary>
    private static bool IsPlainName(string name)
    {
        if (name == null || name.Length == 0)
        {
            return false;
        }
        foreach (char c in name)
        {
            if (!(char.IsLetterOrDigit(c) || c == '_'))
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Builds "../{ItemFolder}/{prefix}{id}.html" from the content row's ItemId and that item's
    /// folder. The row's own StaticPage prefix is used when it is non-blank; otherwise the item's
    /// prefix is used. For example, folder "news", prefix "n_" and id 12 give "../news/n_12.html".
    /// Any exception is swallowed, so a missing row or file never stops the record deletion.
    /// </summary>
    private void DelFile(string tablename,string tableid,string id)
    {
        try
        {
            Company.BLL.GetContent bllgetcontent = new Company.BLL.GetContent();
            Item item = new Item();
            int itemid = int.Parse((bllgetcontent.GetTable(id, tablename, tableid).Rows[0]["ItemId"].ToString().Trim()));
            string itemFolder = item.GetItemById(itemid).Rows[0]["ItemFolder"].ToString().Trim();
            string staticPage = item.GetItemById(itemid).Rows[0]["StaticPage"].ToString().Trim();
            string staticPagetrue=staticPage;
            // Each GetTable call runs a fresh lookup. A database null comes back as DBNull, whose
            // text is empty, so it also falls back to the item's prefix.
            if (bllgetcontent.GetTable(id, tablename, tableid).Rows[0]["StaticPage"] != null)
            {
                if (bllgetcontent.GetTable(id, tablename, tableid).Rows[0]["StaticPage"].ToString().Trim() == "")
                {
                    staticPagetrue = staticPage;
                }
                else {
                    staticPagetrue = bllgetcontent.GetTable(id, tablename, tableid).Rows[0]["StaticPage"].ToString().Trim();
                }
     
            }
            File.Delete(HttpContext.Current.Server.MapPath("../" + itemFolder + "/" + staticPagetrue + id + ".html"));


        }
        catch
        {
        }
    
    }
    
}
