/*
 * Shows the templates listed in ../Xml/templates.Config as table rows. On every load, ReadXML
 * loads the file as GB2312 text into a DataSet. Restrtemplateslist then writes columns 1 to 6 of
 * each row of its first table into templateslist. Each row ends with a link to
 * mg_templatestree.aspx.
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
using System.IO;
using System.Xml;

public partial class System_mg_templates : SystemPage
{
    protected void Page_Load(object sender, System.EventArgs e)
    {
        templateslist = Restrtemplateslist();
    }

    /// <summary>
    /// 读XML配置文件
    /// </summary>
    private DataTable ReadXML()
    {
        string path = Server.MapPath("../Xml/templates.Config");
        // The file is decoded as GB2312, so it must be stored in that encoding for non-ASCII text
        // to read correctly.
        StreamReader sr = new StreamReader(path, System.Text.Encoding.GetEncoding("GB2312"));
        XmlDataDocument xmldoc = new XmlDataDocument();
        xmldoc.DataSet.ReadXml(sr);
        // Only the first table the DataSet infers from the XML is used; the reader is closed after
        // the table is taken.
        DataTable dt = xmldoc.DataSet.Tables[0];

        xmldoc = null;
        sr.Close();
        return dt;
    }
    public string templateslist;

    /// <summary>
    /// 设置模版列表
    /// </summary>
    private string Restrtemplateslist()
    {
        string strTemplates = "";

        DataTable dt = ReadXML();
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            strTemplates += "<tr class=\"tdbg\" align=\"center\" onmouseout=\"this.style.backgroundColor=''\" onmouseover=\"this.style.backgroundColor='#bfdfff'\">\r\n";

            // Columns are read by position: 0 is skipped and 1 to 6 are shown, so the table needs
            // at least seven columns or this throws.
            strTemplates = strTemplates + "<td align=\"center\">" + dt.Rows[i][1].ToString().Trim() + "</td>\r\n";
            strTemplates = strTemplates + "<td align=\"center\">" + dt.Rows[i][2].ToString().Trim() + "</td>\r\n";
            strTemplates = strTemplates + "<td align=\"center\">" + dt.Rows[i][3].ToString().Trim() + "</td>\r\n";
            strTemplates = strTemplates + "<td align=\"center\">" + dt.Rows[i][4].ToString().Trim() + "</td>\r\n";
            strTemplates = strTemplates + "<td align=\"center\">" + dt.Rows[i][5].ToString().Trim() + "</td>\r\n";
            strTemplates = strTemplates + "<td align=\"center\">" + dt.Rows[i][6].ToString().Trim() + "</td>\r\n";
            // Every row links to the same management page, with no id.
            strTemplates += "<td align=\"center\">[<a href=\"mg_templatestree.aspx\" class=\"listmain\">管理</a>]</td>\r\n";
            strTemplates += "</tr>\r\n";
        }
        return strTemplates;
    }
}
