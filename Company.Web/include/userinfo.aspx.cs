/*
 * Writes the HTML that comm.UserInfoPage builds for the numeric type query value as the whole
 * response. A non-numeric type throws before any output is written.
 */
namespace ASP {
    using System;
    
    
    public class include_userinfo : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
        
        protected void Page_Load(object sender, System.EventArgs e) {
            Company.Templates.comm comm = new Company.Templates.comm();
            string type = Microsoft.JScript.GlobalObject.unescape(Company.COMM.yiRequest.GetString2("type"));
            string html = comm.UserInfoPage(int.Parse(type));
            Response.Clear();
            Response.Write(html);
            Response.End();
        }
    }
}
