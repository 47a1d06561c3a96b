/*
 * Updates the site's base info record, after checking the editor right, with new SEO meta fields
 * and, when a file is posted, a new logo. It reads the current row first, so the name, statistics
 * code and logo (when nothing is uploaded) are written back unchanged. It then calls upBaseInfo
 * and redirects on a positive result, or alerts and goes back otherwise.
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
using Company.BLL;

public partial class System_addbaseinfo2 : SystemPage
{
   
    protected void Page_Load(object sender, EventArgs e)
    {
        
    }
    protected void BtnSubmit_Click(object sender, EventArgs e)
    {
        // The check runs before any read or write; without the editor right the script only
        // reloads the page.
        if (!comm.CheckHandPower("editor"))
        {
            RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有修改操作权限!");
            return;
        }
        // Only row 0 is used, so the base info table must already hold a row.
        DataTable dt = new BaseInfo().GetBaseInfo();
        String logo = dt.Rows[0]["BaseLogo"].ToString().Trim();
        if (fuBaseLogo.HasFile)//验证上传文件是否为Null(上传文件默认为Null)
        {
            logo = Uploadimg.FillUploadimg(fuBaseLogo, "UploadImg");
        }
        String basename = dt.Rows[0]["BaseName"].ToString().Trim();
        String metatagkeyword = Request["txtSeoKeyword"].Trim();
        String metatagdescription = Request["txtSeoDescription"].Trim();
        String metatagauthor = Request["txtAuthor"].Trim();
        String metatagcopyright = Request["txtSeocopyright"].Trim();
        String statisticscode = dt.Rows[0]["StatisticsCode"].ToString().Trim();

        int iExecute = -1;
        BaseInfo bll = new BaseInfo();
        // upBaseInfo returns a string that is parsed as the affected count; a non-numeric reply
        // makes int.Parse throw.
        iExecute = int.Parse(bll.upBaseInfo(basename, logo, metatagkeyword, metatagdescription, metatagauthor, metatagcopyright, statisticscode).Trim());
        if (iExecute > 0)
        {
            RegisterStartupScript("page", "window.location.href='addbaseinfo2.aspx';", "成功执行");
            return;
        }
        Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('更新错误!');window.history.go(-1);</script>");
    }
}
