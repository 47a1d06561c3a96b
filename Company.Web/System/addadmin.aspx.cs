/*
 * Adds or edits an administrator account from one form. BtnSubmit_Click picks the path from the
 * "id" request value. InsAdmin and UpAdmin read the same text boxes and posted checkbox values,
 * and each requires its own hand power. Both resolve the operation and column powers by a fixed
 * priority, then pass everything to the business-layer Admin class. Its string result is read as a
 * count: a positive count moves the browser to adminlist.aspx, and anything else alerts and steps
 * back.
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


public partial class System_addadmin : SystemPage
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void BtnSubmit_Click(object sender, EventArgs e)
    {
        // GetInt falls back to 0, so a missing or non-numeric id takes the insert path.
        if (yiRequest.GetInt("id", 0) != 0)
        {
            UpAdmin();
        }
        else
        {
            InsAdmin();
        }
    }
    /// <summary>
    /// 添加管理员
    /// </summary>
    private void InsAdmin()
    {
        // Without "add" power, a script that reloads the page is registered and nothing is read or
        // stored.
        if (!comm.CheckHandPower("add"))
        {
            RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有添加操作权限!");
            return;
        }
        int ret = -1;
        string AdminName = txtAdminName.Text.Trim();
        // The stored password comes from the second password box, txtAdminPassword2.
        string AdminPassword = txtAdminPassword2.Text.Trim();
        string AdminTrueName = txtAdminTrueName.Text.Trim();
        // Sex comes from the raw posted radio-group value, not from a server control.
        string AdminSex = yiRequest.GetString2("rdAdminSex");
        string AdminPhone = txtAdminPhone.Text.Trim();
        string AdminTel = txtAdminTel.Text.Trim();
        string AdminEmail = txtAdminEmail.Text.Trim();
        string AdminQq = txtAdminQq.Text.Trim();
        string AdminMsn = txtAdminMsn.Text.Trim();
        string AdminTaobao = txtAdminTaobao.Text.Trim();
        string AdminIntro = txtAdminIntro.Text.Trim();

        string AdminIntropower = "";
        // An unchecked intro-power box is stored as "0" rather than as an empty string.
        if (yiRequest.GetString2("ckAdminIntropower") != "")
        {
            AdminIntropower = yiRequest.GetString2("ckAdminIntropower");
        }
        else
        {
            AdminIntropower = "0";
        }


        string AdminHandpower = "";
        // Only one operation-power source is kept. ckAdminHandpower2 wins over ckAdminHandpower3,
        // which wins over ckAdminHandpower, so lower-priority values posted alongside are ignored.
        // When none is posted, an alert is shown and the method returns before any insert.
        if (yiRequest.GetString2("ckAdminHandpower2") != "")
        {
            AdminHandpower = yiRequest.GetString2("ckAdminHandpower2");
        }
        else if (yiRequest.GetString2("ckAdminHandpower3") != "")
        {
            AdminHandpower = yiRequest.GetString2("ckAdminHandpower3");
        }
        else if (yiRequest.GetString2("ckAdminHandpower") != "")
        {
            AdminHandpower = yiRequest.GetString2("ckAdminHandpower");
        }
        else
        {
            this.Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('请选择操作权限!');window.history.go(-1);</script>");
            return;
        }

        string AdminColumnpower = "";
        // The same priority rule applies to column power, with ckAdminColumnpower2 ahead of
        // ckAdminColumnpower. Having neither stops the insert.
        if (yiRequest.GetString2("ckAdminColumnpower2") != "")
        {
            AdminColumnpower = yiRequest.GetString2("ckAdminColumnpower2");
        }
        else if (yiRequest.GetString2("ckAdminColumnpower") != "")
        {
            AdminColumnpower = yiRequest.GetString2("ckAdminColumnpower");
        }
        else
        {
            this.Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('请选择栏目权限!');window.history.go(-1);</script>");
            return;
        }
        // The requesting client's IP is stored with a new account. UpAdmin does not pass it.
        string AdminLandIp = new Company.COMM.IP().IPAddress.Trim();





        Company.BLL.Admin bll = new Company.BLL.Admin();
        // The business call returns a string that int.Parse turns into a count. A non-numeric
        // result throws instead of reaching the alert branch.
        ret = int.Parse(bll.InsAdmin(AdminName, AdminPassword, AdminTrueName, AdminSex, AdminPhone, AdminTel, AdminEmail, AdminQq, AdminMsn, AdminTaobao, AdminIntro, AdminIntropower, AdminHandpower, AdminColumnpower, AdminLandIp));
        if (ret > 0)
        {
            RegisterStartupScript("page", "window.location.href='adminlist.aspx';", "成功执行");
        }
        else
        {
            this.Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('更新错误!');window.history.go(-1);</script>");
        }
    }
    /// <summary>
    /// 修改管理员
    /// </summary>
    private void UpAdmin()
    {
        // Editing needs the "editor" hand power rather than "add".
        if (!comm.CheckHandPower("editor"))
        {
            RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有添加操作权限!");
            return;
        }
        int ret = -1;
        string AdminName = txtAdminName.Text.Trim();
        // Every edit passes the current content of the password box along with the other fields.
        string AdminPassword = txtAdminPassword2.Text.Trim();
        string AdminTrueName = txtAdminTrueName.Text.Trim();
        string AdminSex = yiRequest.GetString2("rdAdminSex");
        string AdminPhone = txtAdminPhone.Text.Trim();
        string AdminTel = txtAdminTel.Text.Trim();
        string AdminEmail = txtAdminEmail.Text.Trim();
        string AdminQq = txtAdminQq.Text.Trim();
        string AdminMsn = txtAdminMsn.Text.Trim();
        string AdminTaobao = txtAdminTaobao.Text.Trim();
        string AdminIntro = txtAdminIntro.Text.Trim();

        string AdminIntropower = "";
        if (yiRequest.GetString2("ckAdminIntropower") != "")
        {
            AdminIntropower = yiRequest.GetString2("ckAdminIntropower");
        }
        else
        {
            AdminIntropower = "0";
        }


        // The power selection repeats the insert path's priority order, so both paths store the
        // same value for the same posted boxes.
        string AdminHandpower = "";
        if (yiRequest.GetString2("ckAdminHandpower2") != "")
        {
            AdminHandpower = yiRequest.GetString2("ckAdminHandpower2");
        }
        else if (yiRequest.GetString2("ckAdminHandpower3") != "")
        {
            AdminHandpower = yiRequest.GetString2("ckAdminHandpower3");
        }
        else if (yiRequest.GetString2("ckAdminHandpower") != "")
        {
            AdminHandpower = yiRequest.GetString2("ckAdminHandpower");
        }
        else
        {
            this.Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('请选择操作权限!');window.history.go(-1);</script>");
            return;
        }

        string AdminColumnpower = "";
        if (yiRequest.GetString2("ckAdminColumnpower2") != "")
        {
            AdminColumnpower = yiRequest.GetString2("ckAdminColumnpower2");
        }
        else if (yiRequest.GetString2("ckAdminColumnpower") != "")
        {
            AdminColumnpower = yiRequest.GetString2("ckAdminColumnpower");
        }
        else
        {
            this.Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('请选择栏目权限!');window.history.go(-1);</script>");
            return;
        }


        Company.BLL.Admin bll = new Company.BLL.Admin();
        // Request["id"] is parsed directly. BtnSubmit_Click only comes here after GetInt found a
        // non-zero id.
        ret = int.Parse(bll.UpAdmin(int.Parse(Request["id"].Trim()), AdminName, AdminPassword, AdminTrueName, AdminSex, AdminPhone, AdminTel, AdminEmail, AdminQq, AdminMsn, AdminTaobao, AdminIntro, AdminIntropower, AdminHandpower, AdminColumnpower));
        if (ret > 0)
        {
            RegisterStartupScript("page", "window.location.href='adminlist.aspx';", "成功执行");
        }
        else
        {
            this.Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('更新错误!');window.history.go(-1);</script>");
        }
    }
}
