namespace ASP {
    using System;
    
    
    public class include_click : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
        
        protected void Page_Load(object sender, System.EventArgs e) {
            Company.Templates.comm comm = new Company.Templates.comm();
            string str = Microsoft.JScript.GlobalObject.unescape(Company.COMM.yiRequest.GetString2("itemtype"));
            string str2 = Microsoft.JScript.GlobalObject.unescape(Company.COMM.yiRequest.GetString2("remark"));
            string str3 = new Company.BLL.InTable().GetModById(int.Parse(str2.Substring(str2.IndexOf("=") + 1)), int.Parse(str)).Rows[0]["ClickNum"].ToString().Trim();
            Response.Clear();
            Response.Write(str3);
            Response.End();
        }
    }
}
