/*
 * Returns as plain text the ClickNum column of the row that InTable.GetModById finds for the id in
 * remark and the type in itemtype.
 */
namespace ASP {
    using System;
    
    
    public class include_click : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
        
        protected void Page_Load(object sender, System.EventArgs e) {
            string itemtype = Microsoft.JScript.GlobalObject.unescape(Company.COMM.yiRequest.GetString2("itemtype"));
            string remark = Microsoft.JScript.GlobalObject.unescape(Company.COMM.yiRequest.GetString2("remark"));
            // The id is the text after the first '='. With no '=', IndexOf gives -1, so the whole
            // remark is parsed as the id.
            string clicknum = new Company.BLL.InTable().GetModById(int.Parse(remark.Substring(remark.IndexOf("=") + 1)), int.Parse(itemtype)).Rows[0]["ClickNum"].ToString().Trim();
            Response.Clear();
            Response.Write(clicknum);
            Response.End();
        }
    }
}
