/*
 * Saves the site's base settings from an admin form. It checks the editor right and reads the
 * stored settings row. It then changes only the name, the logo (when a new file is posted) and the
 * statistics code, and writes the row back. On success it runs the static-page build before
 * reloading the form.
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

public partial class System_addbaseinfo : SystemPage
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void BtnSubmit_Click(object sender, EventArgs e)
    {
        // Without the editor right, the page reloads itself with a message and nothing is read or
        // written.
        if (!comm.CheckHandPower("editor"))
        {
            RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有修改操作权限!");
            return;
        }

        DataTable dt = new BaseInfo().GetBaseInfo();
        string BaseLogo = dt.Rows[0]["BaseLogo"].ToString().Trim();
        if (fuBaseLogo.HasFile)
        {
            BaseLogo = Uploadimg.FillUploadimg(fuBaseLogo, "UploadImg");
        }
        string BaseName = txtBaseName.Text.Trim();
        string SeoKeyword = dt.Rows[0]["SeoKeyword"].ToString().Trim();
        string SeoDescription = dt.Rows[0]["SeoDescription"].ToString().Trim();
        string Author = dt.Rows[0]["Author"].ToString().Trim();
        string Copyright = dt.Rows[0]["Copyright"].ToString().Trim();
        string StatisticsCode = Request["txtStatisticsCode"].Trim();

        int Flag = -1;

        BaseInfo bllbaseinfo = new BaseInfo();
        // The update returns its result as text, which is trimmed and parsed; a value above zero
        // counts as success.
        Flag = int.Parse(bllbaseinfo.upBaseInfo(BaseName, BaseLogo, SeoKeyword, SeoDescription, Author, Copyright, StatisticsCode).Trim());

        if (Flag > 0)
        {
            Company.Templates.pagestatic ps = new Company.Templates.pagestatic();
            // Called only after a successful save, so a failed update leaves the generated pages
            // as they were.
            ps.AllAdd();
            RegisterStartupScript("page", "window.location.href='addbaseinfo.aspx';", "成功执行");
        }
        else
        {
            Page.ClientScript.RegisterStartupScript(this.GetType(), "warning", "<script language='javascript'>alert('更新错误!');window.history.go(-1);</script>");
        }
    }
}
