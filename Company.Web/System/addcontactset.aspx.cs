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
        if (comm.CheckHandPower("editor") == false)
        {
            RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有修改操作权限!");
            return;
        }
        try
        {
            string newpinlumu = HttpContext.Current.Server.MapPath("../Xml/contactset.config");
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(newpinlumu);
            XmlNode businessfollow = xmlDoc.SelectSingleNode("companycontactset");
            XmlNodeList businessfollowlist = businessfollow.ChildNodes;

            for (int i = 0; i < businessfollowlist.Count; i++)
            {
                XmlNodeList node1 = businessfollowlist.Item(i).SelectNodes("contactsetid");
                XmlElement xmll = (XmlElement)node1.Item(0);

                if (xmll.InnerText == "1")
                {
                    xmll.ParentNode.ChildNodes.Item(1).InnerText = Request["radcontactsettype"].Trim();
                    xmll.ParentNode.ChildNodes.Item(2).InnerText = Request["txtrightdistance"].Trim();
                    xmll.ParentNode.ChildNodes.Item(3).InnerText = Request["txttopdistance"].Trim();
                    xmll.ParentNode.ChildNodes.Item(4).InnerText = Request["rdqq"].Trim();
                    xmll.ParentNode.ChildNodes.Item(5).InnerText = Request["rdalww"].Trim();
                    xmll.ParentNode.ChildNodes.Item(6).InnerText = Request["rdmsn"].Trim();
                    xmll.ParentNode.ChildNodes.Item(7).InnerText = Request["txtcontactsetintro"].Trim();
                    
                }

            }
            xmlDoc.Save(newpinlumu);
            RegisterStartupScript("page", "window.location.href='addcontactset.aspx';", "成功执行");
        }
        catch
        {
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "warning", "<script language='javascript'>alert('更新错误!');window.history.go(-1);</script>");
        }
    }
}
