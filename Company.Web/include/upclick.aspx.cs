/*
 * Passes the unescaped modeid, type and remark query values to comm.UpTableClickNum and writes its
 * returned string as the whole response.
 */
namespace ASP {
    using System;
    
    
    public class include_upclick : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
        
        protected void Page_Load(object sender, System.EventArgs e) {
            Company.Templates.comm comm = new Company.Templates.comm();
            string modeid = Microsoft.JScript.GlobalObject.unescape(Company.COMM.yiRequest.GetString2("modeid"));
            string type = Microsoft.JScript.GlobalObject.unescape(Company.COMM.yiRequest.GetString2("type"));
            string remark = Microsoft.JScript.GlobalObject.unescape(Company.COMM.yiRequest.GetString2("remark"));
            // A non-numeric modeid or type makes int.Parse throw, so the request fails before
            // UpTableClickNum runs.
            string result = comm.UpTableClickNum(int.Parse(modeid), int.Parse(type), remark);
            Response.Clear();
            Response.Write(result);
            Response.End();
        }
    }
}
