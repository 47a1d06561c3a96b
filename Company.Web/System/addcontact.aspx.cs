/*
 * Adds or edits one contact in the XML contact file, which holds a root companycontact element
 * with one contact element per entry. On submit, a request "id" picks the path: editing needs the
 * "editor" hand power and adding needs "add". Either path loads the file, changes it in memory and
 * saves it back to the same path. On success the browser goes to contactlist.aspx, and any
 * exception on either path shows an alert and steps back one page in history.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using Company.BLL;
using Company.COMM;

public partial class System_addcontact : SystemPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        
    }
    /// <summary>
    /// A denied power returns before the file is touched, while the script registered at the end
    /// runs only when the chosen path finished without throwing.
    /// </summary>
    protected void BtnSubmit_Click(object sender, EventArgs e)
    {
        try
        {
            // A nonzero id is the contact_id of the entry to edit. Zero, the default GetInt
            // returns here, means a new entry.
            if (yiRequest.GetInt("id", 0) != 0)//修改信息
            {
                if (comm.CheckHandPower("editor") == false)
                {
                    // Reloads the same page through the base page's script helper, so nothing is
                    // written.
                    base.RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有修改操作权限!");
                    return;
                }
                UpContact(yiRequest.GetInt("id", 0));
            }
            else//添加信息
            {
                if (comm.CheckHandPower("add") == false)
                {
                    base.RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有添加操作权限!");
                    return;
                }
                InsContact();
            }
            base.RegisterStartupScript("page", "window.location.href='contactlist.aspx';", "成功执行");
        }
        catch
        {
            // Catches every failure from either path: a missing form field (Trim on null), a file
            // that cannot be loaded, or a last id that is not a number.
            Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('更新错误!');window.history.go(-1);</script>");
        }
    }
    /// <summary>
    /// The new id is the text of the first child of the last contact plus one. This works only if
    /// contact_id is always that first child and the last contact holds the highest id.
    /// </summary>
    private void InsContact()
    {
        //读取联系人配置文件,获取当前联系人最大ID
        string readpath = HttpContext.Current.Server.MapPath("../Xml/contact.config");
        XmlDocument xmlcontact = new XmlDocument();
        xmlcontact.Load(readpath);
        XmlNode xmlrow = xmlcontact.SelectSingleNode("companycontact");
        XmlElement xe_contact = xmlcontact.CreateElement("contact");
        string newcontactid;
        // With no contacts yet the id starts at "1".
        if (xmlrow.HasChildNodes)
        {
            // Example: if the last contact's first child reads "7", the new id is "8".
            newcontactid = Convert.ToString(Convert.ToInt32(xmlrow.LastChild.FirstChild.InnerText) + 1);
        }
        else
        {
            newcontactid = "1";
        }
        // The children are appended in a fixed order: id 0, title 1, order 2, qq 3, alww 4, msn 5,
        // time 6. UpContact and the contact list both address fields by these positions, so the
        // order must not change.
        XmlElement xe_contact_id = xmlcontact.CreateElement("contact_id");
        xe_contact_id.InnerText = newcontactid;
        xe_contact.AppendChild(xe_contact_id);
        XmlElement xe_contact_title = xmlcontact.CreateElement("contact_title");
        xe_contact_title.InnerText = Request["txtcontacttitle"].Trim();
        xe_contact.AppendChild(xe_contact_title);
        XmlElement xe_contact_order = xmlcontact.CreateElement("contact_order");
        xe_contact_order.InnerText = Request["txtcontactorder"].Trim();
        xe_contact.AppendChild(xe_contact_order);
        XmlElement xe_contact_qq = xmlcontact.CreateElement("contact_qq");
        xe_contact_qq.InnerText = Request["txtcontactqq"].Trim();
        xe_contact.AppendChild(xe_contact_qq);
        XmlElement xe_contact_alww = xmlcontact.CreateElement("contact_alww");
        xe_contact_alww.InnerText = Request["txtcontactalww"].Trim();
        xe_contact.AppendChild(xe_contact_alww);
        XmlElement xe_contact_msn = xmlcontact.CreateElement("contact_msn");
        xe_contact_msn.InnerText = Request["txtcontactmsn"].Trim();
        xe_contact.AppendChild(xe_contact_msn);
        XmlElement xe_contact_time = xmlcontact.CreateElement("contact_time");
        // The time is formatted in the server's current culture, and UpContact never changes it.
        xe_contact_time.InnerText = DateTime.Now.ToString().Trim();
        xe_contact.AppendChild(xe_contact_time);
        // Appending at the end keeps the newest contact as LastChild, which the next insert reads
        // its id from.
        xmlrow.AppendChild(xe_contact);
        xmlcontact.Save(readpath);
    }
    /// <summary>
    /// Scans every contact and compares its contact_id text with the id as a string. Each match has
    /// children 1 to 5 overwritten from the form, while the id and the time stay unchanged. If
    /// nothing matches, the file is saved unchanged.
    /// </summary>
    private void UpContact(int contactid)
    {
        string readpath = HttpContext.Current.Server.MapPath("../Xml/contact.config");
        XmlDocument xmlcontact = new XmlDocument();
        xmlcontact.Load(readpath);
        XmlNode xmlrow = xmlcontact.SelectSingleNode("companycontact");
        XmlNodeList nlrow;
        XmlNodeList nlcon = xmlrow.ChildNodes;

        for (int j = 0; j < nlcon.Count; j++)
        {
            nlrow = nlcon.Item(j).SelectNodes("contact_id");
            // A contact without a contact_id child gives null here, and the comparison then throws
            // into the caller's catch.
            System.Xml.XmlElement xe1 = (System.Xml.XmlElement)nlrow.Item(0);
            if (xe1.InnerText == contactid.ToString())
            {
                xe1.ParentNode.ChildNodes.Item(1).InnerText = Request["txtcontacttitle"].Trim();
                xe1.ParentNode.ChildNodes.Item(2).InnerText = Request["txtcontactorder"].Trim();
                xe1.ParentNode.ChildNodes.Item(3).InnerText = Request["txtcontactqq"].Trim();
                xe1.ParentNode.ChildNodes.Item(4).InnerText = Request["txtcontactalww"].Trim();
                xe1.ParentNode.ChildNodes.Item(5).InnerText = Request["txtcontactmsn"].Trim();
            }

        }
        xmlcontact.Save(readpath);
    }
}
