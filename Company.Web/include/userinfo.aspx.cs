namespace ASP {
    using System;
    
    
    public class include_userinfo : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
        
        protected void Page_Load(object sender, System.EventArgs e) {
            Company.Templates.comm comm = new Company.Templates.comm();
            string str = Microsoft.JScript.GlobalObject.unescape(Company.COMM.yiRequest.GetString2("type"));
            string str2 = comm.UserInfoPage(int.Parse(str));
            Response.Clear();
            Response.Write(str2);
            Response.End();
        }
    }
}
