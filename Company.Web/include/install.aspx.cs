/*
 * Reads ../Xml/install.config as GB2312 text into a DataSet, then writes the trimmed installtype
 * value from the first row of its first table as the whole plain-text response.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Xml;
    using System.IO;
    using System.Text;
    
    
    public class include_install : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
        
        protected void Page_Load(object sender, System.EventArgs e) {
            string path = System.Web.HttpContext.Current.Server.MapPath("../Xml/install.config");
            StreamReader f = new StreamReader(path, Encoding.GetEncoding("GB2312"));
            XmlDataDocument xmlDoc = new XmlDataDocument();
            xmlDoc.DataSet.ReadXml(f);
            DataTable dataTable = xmlDoc.DataSet.Tables[0];
            xmlDoc = null;
            // The reader is closed only after ReadXml has copied everything into the DataSet.
            f.Close();
            string installtype = dataTable.Rows[0]["installtype"].ToString().Trim();
            Response.Clear();
            Response.Write(installtype);
            Response.End();
        }
    }
}
