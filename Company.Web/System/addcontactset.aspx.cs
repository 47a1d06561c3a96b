/*
 * Saves the contact-widget settings posted from the form into an XML config file, after checking
 * that the current user has editor rights. It loads the whole document and finds the child record
 * whose contactsetid is "1". It then overwrites that record's following child nodes by position
 * with the trimmed form values and writes the file back. Any exception leaves a generic alert and
 * sends the browser one step back in history.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;

public partial class System_addcontactset : SystemPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    protected void BtnSubmit_Click(object sender, EventArgs e)
    {
        // Without editor rights the page only reloads itself with a message, and nothing is read
        // or written.
        if (comm.CheckHandPower("editor") == false)
        {
            RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有修改操作权限!");
            return;
        }
        try
        {
            string readpath = HttpContext.Current.Server.MapPath("../Xml/contactset.config");
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, loading does not fetch external resources such as DTDs referenced
            // by the file.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(readpath);
            // This selects the root element by name; if it is missing, xmlrow is null and the next
            // line throws into the catch.
            XmlNode xmlrow = xmlDoc.SelectSingleNode("companycontactset");
            XmlNodeList nlcon = xmlrow.ChildNodes;

            for (int i = 0; i < nlcon.Count; i++)
            {
                XmlNodeList nlrow = nlcon.Item(i).SelectNodes("contactsetid");
                XmlElement xe1 = (XmlElement)nlrow.Item(0);

                // Only the record with id "1" is edited, so the file holds one editable settings
                // record in practice.
                if (xe1.InnerText == "1")
                {
                    // The children are addressed by index, so the element order in the config must
                    // stay fixed: type, right distance, top distance, then the three radio options
                    // and the intro text.
                    xe1.ParentNode.ChildNodes.Item(1).InnerText = Request["radcontactsettype"].Trim();
                    xe1.ParentNode.ChildNodes.Item(2).InnerText = Request["txtrightdistance"].Trim();
                    xe1.ParentNode.ChildNodes.Item(3).InnerText = Request["txttopdistance"].Trim();
                    xe1.ParentNode.ChildNodes.Item(4).InnerText = Request["rdqq"].Trim();
                    xe1.ParentNode.ChildNodes.Item(5).InnerText = Request["rdalww"].Trim();
                    xe1.ParentNode.ChildNodes.Item(6).InnerText = Request["rdmsn"].Trim();
                    xe1.ParentNode.ChildNodes.Item(7).InnerText = Request["txtcontactsetintro"].Trim();
                    
                }

            }
            // The file is saved even when no record matched, which rewrites it unchanged.
            xmlDoc.Save(readpath);
            RegisterStartupScript("page", "window.location.href='addcontactset.aspx';", "成功执行");
        }
        catch
        {
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "warning", "<script language='javascript'>alert('更新错误!');window.history.go(-1);</script>");
        }
    }
}
