/*
 * Lists and deletes contacts stored in the XML contact file that addcontact.aspx writes. A "delid"
 * query holding comma-separated contact ids makes Page_Load check the "del" hand power, remove
 * every contact element whose contact_id matches, and save the file. Recontactlist reads the same
 * file into a DataSet and builds one table row per contact, with edit and delete links, and sets
 * the pager's record count. Deleting the checked rows redirects back here with their ids as delid.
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
using WebControls;

public partial class System_contactlist : SystemPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without delid the page only displays.
        if (yiRequest.GetString2("delid")!="")
        {
            if (comm.CheckHandPower("del") == false)
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('对不起，你没有删除操作权限!');window.history.go(-1);</script>");
                return;
            }            
            string readpath=HttpContext.Current.Server.MapPath("../Xml/contact.config");
            System.Xml.XmlDocument xmlcontact =new System.Xml.XmlDocument();
            xmlcontact.Load(readpath);
            System.Xml.XmlNode xmlrow=xmlcontact.SelectSingleNode("companycontact");
            System.Xml.XmlNodeList nlrow;
            System.Xml.XmlNodeList nlcon = xmlrow.ChildNodes;
            string[] idlist;
            string delid = yiRequest.GetString2("delid");
            // Example: "3,5" splits into "3" and "5", and each is trimmed before the comparison.
            idlist=delid.Split(new char[]{','});
            for(int i=0;i<idlist.Length;i++)
            {
                for(int j=0;j<nlcon.Count;j++)
                {
                    nlrow=nlcon.Item(j).SelectNodes("contact_id");
                    System.Xml.XmlElement xe1 = (System.Xml.XmlElement)nlrow.Item(0);
                    if (xe1.InnerText == idlist[i].Trim())
                    {
                        // Removes the whole contact element, not just its id.
                        xmlrow.RemoveChild(xe1.ParentNode);
                    }
                }
            }
            xmlcontact.Save(readpath);
        }        
    }
    public string Recontactlist()
    {
        string reitemlist = "";
        DataTable tblcontact;
        string readpath = HttpContext.Current.Server.MapPath("../Xml/contact.config");
        // The file is decoded as GB2312.
        System.IO.StreamReader sr = new System.IO.StreamReader(readpath, System.Text.Encoding.GetEncoding("GB2312"));
        System.Xml.XmlDataDocument xmldoc = new System.Xml.XmlDataDocument();
        // ReadXml infers one table from the repeated contact elements. Its columns follow the
        // child order, so 0 is the id, 1 the title, 2 the order, 3 qq, 4 alww and 5 msn.
        xmldoc.DataSet.ReadXml(sr);
        tblcontact = xmldoc.DataSet.Tables[0];
        for (int i = 0; i < tblcontact.Rows.Count; i++)
        {
            reitemlist += "<tr class=\"tdbg\" align=\"center\" onmouseout=\"this.style.backgroundColor=''\" onmouseover=\"this.style.backgroundColor='#bfdfff'\">\r\n";
            // The value is HTML-encoded, and apostrophes become &#39; because the attribute is
            // quoted with single quotes.
            reitemlist += "<td align=\"center\"><input name='id' type='checkbox' onClick='unselectall()' id='id' value='" + HttpUtility.HtmlEncode(tblcontact.Rows[i][0].ToString().Trim()).Replace("'", "&#39;") + "'></td>\r\n";            
            reitemlist += "<td align=\"center\">" + HttpUtility.HtmlEncode(tblcontact.Rows[i][0].ToString().Trim()) + "</td>\r\n";
            // The table shows the order before the title, so columns 2 and 1 appear swapped
            // relative to the file.
            reitemlist += "<td align=\"center\">" + HttpUtility.HtmlEncode(tblcontact.Rows[i][2].ToString().Trim()) + "</td>\r\n";
            reitemlist += "<td align=\"center\">" + HttpUtility.HtmlEncode(tblcontact.Rows[i][1].ToString().Trim()) + "</td>\r\n";
            reitemlist += "<td align=\"center\">" + HttpUtility.HtmlEncode(tblcontact.Rows[i][3].ToString().Trim()) + "</td>\r\n";
            reitemlist += "<td align=\"center\">" + HttpUtility.HtmlEncode(tblcontact.Rows[i][4].ToString().Trim()) + "</td>\r\n";
            reitemlist += "<td align=\"center\">" + HttpUtility.HtmlEncode(tblcontact.Rows[i][5].ToString().Trim()) + "</td>\r\n";
            // Ids are URL-encoded for the edit and delete query strings.
            reitemlist += "<td align=\"center\">[<a href=\"addcontact.aspx?id=" + HttpUtility.UrlEncode(tblcontact.Rows[i][0].ToString().Trim()) + "\" class=\"handle\">编辑</a>]&nbsp;&nbsp;[<a href=\"contactlist.aspx?delid=" + HttpUtility.UrlEncode(tblcontact.Rows[i][0].ToString().Trim()) + "\" onclick=\"{if(confirm('确定要删除选中的信息吗?一旦删除将不可恢复!')){return true;}return false;}\"class=\"handle\">删除</a>]</td>\r\n";
            reitemlist += "</tr>\r\n";
        }
        try
        {
            // Every row is rendered, and the pager is only told the total.
            pbComment.RecordCount = tblcontact.Rows.Count;
        }
        catch
        {
            pbComment.RecordCount = 0;
        }
        xmldoc = null;
        // The reader stays open until the rows are built and is closed before returning.
        sr.Close();
        return reitemlist;
    }
    protected void btnpower_Click(object sender, EventArgs e)
    {
        Response.Redirect("addcontact.aspx");
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Sends the checked ids back to this page, where Page_Load deletes them.
        Response.Redirect("contactlist.aspx?delid=" + yiRequest.GetString2("id") + "");
    }
}
