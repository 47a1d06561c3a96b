/*
 * Saves the site's contact and profile details posted from the form, then regenerates the static
 * pages once the save succeeds. The caller must hold the "editor" right. Most values are read from
 * the request by input name through yiRequest.GetString2, while the news and synopsis text come
 * from server-side controls. A positive result from upPageInfo leads to regeneration and a reload
 * of this page; any other result shows an alert and steps back in browser history.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Company.BLL;
using Company.COMM;
using Company.Templates;
public partial class System_addPageInfo : Company.COMM.SystemPage
{
    

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected void BtnSubmit_Click(object sender, EventArgs e)
    {
        // The permission check runs before anything is read, so a caller without the right changes
        // nothing, and the reload script discards the posted form.
        if (!comm.CheckHandPower("editor"))
        {
            base.RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有修改操作权限!");
            return;
        }

        string strCompanyName = yiRequest.GetString2("txtCompanyName");
        string strCompanyAddress = yiRequest.GetString2("txtCompanyAddress");
        string strCompanyPhone = yiRequest.GetString2("txtCompanyPhone");
        string strCompanyTel = yiRequest.GetString2("txtCompanyTel");
        string strCompanyFax = yiRequest.GetString2("txtCompanyFax");
        string strCompanyQq = yiRequest.GetString2("txtCompanyqq");
        string strCompanyPost = yiRequest.GetString2("txtCompanyPost");
        string strCompanyEmail = yiRequest.GetString2("txtCompanyEmail");
        string strCompanyHttp = yiRequest.GetString2("txtCompanyHttp");
        // These two are taken from the server controls' Value and trimmed here, not read from the
        // request by name.
        string strCompanyNews = txtCompanyNews.Value.Trim();
        string strCompSynopsis = txtCompSynopsis.Value.Trim();
        string strCompanyCase = yiRequest.GetString2("txtCompanyCase");
        string strCopyright = yiRequest.GetString2("txtCopyright");

        PageInfo bllPageInfo = new PageInfo();
        int iResult = -1;
        // upPageInfo returns a string, which is trimmed and parsed; a reply that is not numeric
        // makes int.Parse throw, and this handler has no catch.
        iResult = int.Parse(bllPageInfo.upPageInfo(strCompanyName, strCompanyAddress, strCompanyPhone, strCompanyTel, strCompanyFax, strCompanyQq, strCompanyPost, strCompanyEmail, strCompanyHttp, strCompanyNews, strCompSynopsis, strCompanyCase, strCopyright).Trim());
        if (iResult > 0)
        {
            pagestatic mc = new pagestatic();
            // Static pages are rebuilt only after a successful update, so the output is built from
            // the values just saved.
            mc.AllAdd();
            base.RegisterStartupScript("page", "window.location.href='addPageInfo.aspx';", "成功执行");
            return;
        }
        else
        {
            Page.ClientScript.RegisterStartupScript(base.GetType(), "warning", "<script language='javascript'>alert('更新错误!');window.history.go(-1);</script>");
        }
    }
}
