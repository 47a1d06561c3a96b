namespace ASP {
    using System;
    
    
    public class include_upclick : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
        
        protected void Page_Load(object sender, System.EventArgs e) {
            Company.Templates.comm comm = new Company.Templates.comm();
            string str = Microsoft.JScript.GlobalObject.unescape(Company.COMM.yiRequest.GetString2("modeid"));
            string str2 = Microsoft.JScript.GlobalObject.unescape(Company.COMM.yiRequest.GetString2("type"));
            string str3 = Microsoft.JScript.GlobalObject.unescape(Company.COMM.yiRequest.GetString2("remark"));
            string str4 = comm.UpTableClickNum(int.Parse(str), int.Parse(str2), str3);
            Response.Clear();
            Response.Write(str4);
            Response.End();
        }
    }
}
