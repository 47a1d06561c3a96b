/*
 * Supplies the admin overview page with upgrade status, account and activity figures, and server
 * and client environment rows. On the first request, Page_Load runs LoadUpgradeInfo. It fetches
 * the version list from a web service, saves it to officialversion.config, reads it back and
 * compares it with localversion.config. The comparison sets isNew, isHotFix, upgradeInfo and
 * footjs, which the markup reads. MangerInfo, ServerList and ClientList are called from the markup
 * and each return an HTML fragment. checkObject supports ServerList by probing COM ProgIDs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Company.COMM;
using Company.BLL;
using System.Xml;
using System.IO;
public partial class System_systeminfo : SystemPage
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    /// <summary>
    /// True when the last official required-upgrade stamp is later than the local one.
    /// </summary>
    protected bool isNew;
    /// <summary>
    /// True when any official optional item for this assembly version has no matching local entry.
    /// </summary>
    protected bool isHotFix;
    /// <summary>
    /// HTML describing the newer version and missing patches; it stays "" when nothing is found or
    /// the check fails.
    /// </summary>
    protected string upgradeInfo = "";
    /// <summary>
    /// Script block written into the page to call showInfo() when either flag is set; otherwise it
    /// stays "".
    /// </summary>
    protected string footjs = "";  
   
    protected void Page_Load(object sender, EventArgs e)
    {
        LoadUpgradeInfo();
    }
    private void LoadUpgradeInfo()
    {
        // Runs only on the first request; on postbacks every field keeps its default, so no notice
        // or script is emitted.
        if (!IsPostBack)
        {
            // Any failure, such as a timeout, an unreadable file, bad XML or a malformed stamp, is
            // swallowed by the empty catch. The fields then keep whatever values were set before
            // the failure.
            try
            {
                autoup.AutoUpdate autoUpdate = new autoup.AutoUpdate();
                // The timeout is in milliseconds, so a slow service costs at most about three
                // seconds before the catch takes over.
                autoUpdate.Timeout = 3000; //设置WEB服务超时时间3秒
                string strAutoUpdateInfo = autoUpdate.GetVersionList();
                // The response overwrites the file each time, with line breaks converted to CRLF.
                using (StreamWriter sw = new StreamWriter(HttpContext.Current.Server.MapPath("../config/officialversion.config")))
                {
                    sw.Write(strAutoUpdateInfo.Replace("\n", "\r\n"));
                }
                // The comparison below parses this saved copy read back from disk, not the string
                // the service returned.
                string strOfficialList = new conn().ReadFile(HttpContext.Current.Server.MapPath("../config/officialversion.config"));
                XmlDocument localXmls = new XmlDocument();
                localXmls.Load(HttpContext.Current.Server.MapPath("../config/localversion.config"));
                // The local required-upgrade text must be a stamp that StrToDateTime accepts.
                DateTime currentDateTime = StrToDateTime(localXmls.SelectSingleNode("/localversion/requiredupgrade").InnerText);
                XmlDocument OfficialXmls = new XmlDocument();
                OfficialXmls.LoadXml(strOfficialList);
                //比较补丁更新记录中的最后版本，是否和本地软件的最后版本一至
                
                XmlNodeList officialpatch = OfficialXmls.SelectNodes("/officialversion/sqlserver/requiredupgrade/item");
                // The last item in document order is taken as the latest. With zero items,
                // Item(-1) returns null and the next line throws into the catch.
                XmlNode officialPatchEnd = officialpatch.Item(officialpatch.Count - 1);
                DateTime officialPatchEndDate = StrToDateTime(officialPatchEnd["version"].InnerText);
                // The comparison is strict: equal stamps mean no new version.
                isNew = (officialPatchEndDate > currentDateTime);
                if (isNew)
                {
                    //如果软件有更新
                    upgradeInfo = "<span style='font-size:16px;'>检测到最新版本：" +
                        officialPatchEnd["versiondescription"].InnerText + "</span><br />" +
                        "<span style='padding:3px 0px 3px 10px;display:block;'>" +
                        officialPatchEnd["description"].InnerText + "</span>";
                }
                // Both optional lists are read from under the element named "yi" plus
                // Utils.GetAssemblyVersion(), so only entries for the running assembly's version
                // are compared.
                XmlNodeList localOptional = localXmls.SelectNodes("/localversion/optionalupgrade/yi" +
                    Utils.GetAssemblyVersion() + "/item");
                XmlNodeList officialOptional = OfficialXmls.SelectNodes("/officialversion/sqlserver/optionalupgrade/yi" +
                    Utils.GetAssemblyVersion() + "/item");
                string strNewPatch = "";
                // Each official item is searched for linearly in the local list. Its first child's
                // text is compared with the whole text of each local item, so an official item
                // whose first child is "A1" matches a local item whose text is "A1".
                foreach (XmlNode node in officialOptional)
                {
                    bool isfind = false;
                    foreach (XmlNode localnode in localOptional)
                    {
                        if (node.FirstChild.InnerText == localnode.InnerText)
                        {
                            isfind = true;
                            break;
                        }
                    }
                    if (!isfind)
                    {
                        // Once set, the flag stays true for the request; each unmatched item adds
                        // its versiondescription followed by a line break.
                        isHotFix = true;
                        strNewPatch += node["versiondescription"].InnerText + "<br />";
                    }
                }
                if (strNewPatch != "")
                {
                    upgradeInfo += "<span style='font-size:16px;'>检测到最新补丁：</span><br />" +
                    "<span style='padding:3px 0px 3px 10px;display:block;'>" + strNewPatch + "</span>";
                }
                // The script goes out when a new version, a missing patch, or both were found.
                if (isNew || isHotFix)
                {
                    footjs = "<script type='text/javascript'>\r\nshowInfo();\r\n</script>\r\n";
                }
            }
            catch { }
        }
    }
    /// <summary>
    /// Turns an 8-character yyyyMMdd stamp into midnight of that day, or a 14-character
    /// yyyyMMddHHmmss stamp into that time. Other lengths above 8 but below 14, and anything
    /// shorter than 8, make Substring throw. Convert.ToDateTime parses with the current culture.
    /// </summary>
    private DateTime StrToDateTime(string str)
    {
        string datestr = str.Substring(0, 4) + "-" + str.Substring(4, 2) + "-" + str.Substring(6, 2);
        if (str.Length == 8)
        {
            datestr = datestr + " 00:00:00";
        }
        else
        {
            datestr = datestr + " " + str.Substring(8, 2) + ":" + str.Substring(10, 2) + ":" + str.Substring(12, 2);
        }
        return Convert.ToDateTime(datestr);
    }
    /// <summary>
    /// 登录信息
    /// </summary>
    /// <returns></returns>
    protected string MangerInfo()
    {
        string strinfo = "";
        // The admin id is read from the htpAdminId cookie through SetCookie. A missing or
        // non-numeric value makes int.Parse throw here, with no catch in this method.
        int AdminId = int.Parse(new SetCookie().selGetCookies(HttpContext.Current.Request.Cookies["htpAdminId"], "valAdminId").Trim());//管理员ＩＤ
        // GetAdmin is called three times with the same filter, and each call takes Rows[0], which
        // throws if no admin row matches. The column name AminName is used as it stands.
        string AminName = new Admin().GetAdmin("AdminId=" + AdminId + "").Rows[0]["AminName"].ToString().Trim();//管理员姓名
        string LoginNum = new Admin().GetAdmin("AdminId=" + AdminId + "").Rows[0]["LoginNum"].ToString().Trim();//登录次数
        string EndTime = new Admin().GetAdmin("AdminId=" + AdminId + "").Rows[0]["EndTime"].ToString().Trim();//最后登录时间
        strinfo = strinfo + "用户名：" + AminName + "&nbsp;&nbsp;&nbsp;&nbsp;登录次数:" + LoginNum + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;登陆时间:" + EndTime + "&nbsp;&nbsp;&nbsp;&nbsp;";
        // Each count below reads the countpage column from the first row GetMod returns. Each has
        // its own try, so one failing query shows 0 without affecting the others.
        InTable bllInTable = new InTable();
        int UserCount = 0;
        try
        {
            //今日新增用户
           UserCount =int.Parse(bllInTable.GetMod(9, "DATEDIFF(dd,AddTime,GETDATE())=0", 0, 100000).Rows[0]["countpage"].ToString().Trim());
        }
        catch
        {
            UserCount = 0;
        }
        int OrderCount = 0;
        try
        {
            OrderCount = int.Parse(bllInTable.GetMod(10, "DATEDIFF(dd,AddTime,GETDATE())=0", 0, 100000).Rows[0]["countpage"].ToString().Trim());
        }
        catch
        {
            OrderCount = 0;
        }
        int MessageCount = 0;
        try
        {
            // Counts rows whose ReInfo is null; the label shows this as unreplied messages.
            MessageCount = int.Parse(bllInTable.GetMod(6, "ReInfo is null", 0, 100000).Rows[0]["countpage"].ToString().Trim());
        }
        catch
        {
            MessageCount = 0;
        }
        int ResumeCount = 0;
        try
        {
            // Counts rows whose ClickNum is null; the label shows this as unread resumes.
            ResumeCount = int.Parse(bllInTable.GetMod(8, "ClickNum is null", 0, 100000).Rows[0]["countpage"].ToString().Trim()); 
        }
        catch
        {
            ResumeCount = 0;
        }
 
        // The four counts are appended after the account line, each in red.
        strinfo = strinfo + "今日新增用户：<span style=\"color:#FF0000\">"+UserCount+"</span>&nbsp;&nbsp;&nbsp;&nbsp;今日订单：<span style=\"color:#FF0000\">"+OrderCount+"</span>&nbsp;&nbsp;&nbsp;&nbsp;未回复留言：<span style=\"color:#FF0000\">"+MessageCount+"</span>&nbsp;&nbsp;&nbsp;&nbsp;未阅简历：<span style=\"color:#FF0000\">"+ResumeCount+"</span>";
        return strinfo;
    }
    /// <summary>
    /// 服务器环境
    /// </summary>
    /// <returns></returns>
    protected string ServerList()
    {
        // Each table row holds two cells, the left one styled tdmainbgleft, so entries are added
        // in pairs.
        string A_list = "";

        A_list = A_list + "<tr class=\"tdmainbg\">";
        A_list = A_list + "<td class=\"tdmainbgleft\" width=\"50%\">服务器名称：" + Server.MachineName + "</td>";
        // Values come from Request.ServerVariables for the current request, and may be empty when
        // the server does not supply them.
        A_list = A_list + "<td>服务器IP：" + Request.ServerVariables["LOCAL_ADDR"] + "</td>";
        A_list = A_list + "</tr>";
        A_list = A_list + "<tr class=\"tdmainbg\">";
        A_list = A_list + "<td class=\"tdmainbgleft\" width=\"50%\">服务器域名：" + Request.ServerVariables["SERVER_NAME"] + "</td>";
        A_list = A_list + "<td>.NET框架版本：" + System.Environment.Version.ToString() + "</td>";
        A_list = A_list + "</tr>";
        A_list = A_list + "<tr class=\"tdmainbg\">";
        A_list = A_list + "<td class=\"tdmainbgleft\" width=\"50%\">操作系统：" + System.Environment.OSVersion.ToString() + "</td>";
        A_list = A_list + "<td>IIS环境：" + Request.ServerVariables["SERVER_SOFTWARE"] + "</td>";
        A_list = A_list + "</tr>";
        A_list = A_list + "<tr class=\"tdmainbg\">";
        A_list = A_list + "<td class=\"tdmainbgleft\" width=\"50%\">服务器端口：" + Request.ServerVariables["SERVER_PORT"] + "</td>";
        A_list = A_list + "<td>脚本超时设置：" + Server.ScriptTimeout.ToString() + "</td>";
        A_list = A_list + "</tr>";
        A_list = A_list + "<tr class=\"tdmainbg\">";
        A_list = A_list + "<td class=\"tdmainbgleft\" width=\"50%\">虚拟目录绝对路径：" + Request.ServerVariables["APPL_PHYSICAL_PATH"] + "</td>";
        A_list = A_list + "<td>HTTPS支持：" + Request.ServerVariables["HTTPS"] + "</td>";
        A_list = A_list + "</tr>";
        A_list = A_list + "<tr class=\"tdmainbg\">";
        // Session.Keys.Count counts the items stored in the current user's session.
        A_list = A_list + "<td class=\"tdmainbgleft\" width=\"50%\">session总数：" + Session.Keys.Count.ToString() + "</td>";

        // Each probe creates a COM instance, so this page builds two objects on every call.
        if ((checkObject("JMail.SmtpMail")) == true)
        {
            A_list = A_list + "<td>jmail支持：√</td>";
        }
        else
        {
            A_list = A_list + "<td>jmail支持：×</td>";
        }
        A_list = A_list + "</tr>";
        A_list = A_list + "<tr class=\"tdmainbg\">";
        if ((checkObject("CDONTS.NewMail")) == true)
        {
            A_list = A_list + "<td class=\"tdmainbgleft\" width=\"50%\">CDONTS邮件：√</td>";
        }
        else
        {
            A_list = A_list + "<td class=\"tdmainbgleft\" width=\"50%\">CDONTS邮件：×</td>";
        }
        // An empty cell keeps the last row at two columns.
        A_list = A_list + "<td></td>";
        A_list = A_list + "</tr>";

        return A_list;
    }
    /// <summary>
    /// 客户端环境
    /// </summary>
    /// <returns></returns>
    protected string ClientList()
    {
        // The capabilities come from ASP.NET's detection based on the request's user agent, not
        // from the client itself.
        System.Web.HttpBrowserCapabilities bc = Request.Browser;     //访问者信息	
        string C_list = "";
        C_list = C_list + "<tr class=\"tdmainbg\">";
        C_list = C_list + "<td class=\"tdmainbgleft\" width=\"50%\">客户端ＩＰ：" + Request.ServerVariables["REMOTE_ADDR"] + "</td>";
        C_list = C_list + "<td>cookies支持：" + bc.Cookies.ToString() + "</td>";
        C_list = C_list + "</tr>";
        C_list = C_list + "<tr class=\"tdmainbg\">";
        C_list = C_list + "<td class=\"tdmainbgleft\" width=\"50%\">操作系统：" + bc.Platform.ToString() + "</td>";
        C_list = C_list + "<td>浏览器：" + bc.Browser.ToString() + "</td>";
        C_list = C_list + "</tr>";
        C_list = C_list + "<tr class=\"tdmainbg\">";
        C_list = C_list + "<td class=\"tdmainbgleft\" width=\"50%\">浏览器版本：" + bc.Version.ToString() + "</td>";
        C_list = C_list + "<td>VBScript：" + bc.VBScript.ToString() + "</td>";
        C_list = C_list + "</tr>";
        C_list = C_list + "<tr class=\"tdmainbg\">";
        C_list = C_list + "<td class=\"tdmainbgleft\" width=\"50%\">JavaScript：" + bc.JavaScript.ToString() + "</td>";
        C_list = C_list + "<td>ActiveX：" + bc.ActiveXControls.ToString() + "</td>";
        C_list = C_list + "</tr>";
        C_list = C_list + "<tr class=\"tdmainbg\">";
        C_list = C_list + "<td class=\"tdmainbgleft\" width=\"50%\">JavaApplets：" + bc.JavaApplets.ToString() + "</td>";
        C_list = C_list + "<td>语言：" + Request.ServerVariables["HTTP_ACCEPT_LANGUAGE"] + "</td>";
        C_list = C_list + "</tr>";
        C_list = C_list + "<tr class=\"tdmainbg\">";
        C_list = C_list + "<td class=\"tdmainbgleft\" width=\"50%\">框架支持：" + bc.Frames.ToString() + "</td>";
        // MSDomVersion is a Version object, written out through ToString.
        C_list = C_list + "<td>DOM：" + bc.MSDomVersion.ToString() + "</td>";
        C_list = C_list + "</tr>";
        return C_list;
    }
    /// <summary>
    /// 判断组件支持
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    private bool checkObject(string obj)
    {
        try
        {
            // Server.CreateObject throws when the ProgID cannot be instantiated, which maps to
            // false; the created object is discarded.
            Server.CreateObject(obj);
            return true;
        }
        catch
        {
            return false;
        }
    }
}
