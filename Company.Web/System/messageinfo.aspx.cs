/*
 * Shows and answers a message record. Page_Load gets display markup from comm.ReInfo(6, 1). On
 * submit, after the "add" check, BtnSubmit_Click builds three parallel lists: column names,
 * parameter names and posted values. It extends them with any extra fields defined for type 6 and
 * passes them to ReInsUpTable against the Message table, keyed by MessageId.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Company.BLL;
using Company.COMM;
using Company.Templates;


public partial class System_messageinfo : SystemPage
{
    public string strinfo;
    protected void Page_Load(object sender, EventArgs e)
    {
        strinfo = new comm().ReInfo(6, 1);
    }
    protected void BtnSubmit_Click(object sender, EventArgs e)
    {
        if (!comm.CheckHandPower("add"))
        {
            RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有添加操作权限!");
            return;
        }

        int ret = -1;
        // The column, parameter and value lists are matched by position, so the nth entry in each
        // must belong together.
        string fildstr = "InfoTitle|Info|Peoper|Type|ReInfo";
        string insvalue = "@InfoTitle|@Info|@Peoper|@Type|@ReInfo";


        string txtInfoTitle = Request["txtInfoTitle"].Trim();
        string txtInfo = Request["txtInfo"].Trim();
        string txtPeoper = Request["txtPeoper"].Trim();
        // An unchecked type box is stored as "0".
        string txtType = "0";
        if (Request["txtType"] != null)
        {
            txtType = Request["txtType"].Trim();
        }
        string txtReInfo = Request["txtReInfo"].Trim();

        string str = "" + txtInfoTitle + "\u001f" + txtInfo + "\u001f" + txtPeoper + "\u001f" + txtType + "\u001f" + txtReInfo + "";



        //获取需要插入的表头
        Company.BLL.Field bllfield = new Company.BLL.Field();
        DataTable dt = bllfield.GetFieldByType(6);

        for (int i = 0; i < dt.Rows.Count; i++)
        {
            // AddTime and ClickNum are skipped, so they are never taken from the form. Every other
            // extra field is read from a posted box named "txt" plus the field name.
            if (dt.Rows[i]["FieldName"].ToString().Trim() != "AddTime" && dt.Rows[i]["FieldName"].ToString().Trim() != "ClickNum")
            {
                fildstr = fildstr + "|" + dt.Rows[i]["FieldName"].ToString().Trim() + "";
                insvalue = insvalue + "|@" + dt.Rows[i]["FieldName"].ToString().Trim() + "";
                str = str + "\u001f" + Request["txt" + dt.Rows[i]["FieldName"].ToString().Trim() + ""].Trim() + "";
            }
        }


        //修改表格信息
        ret = new comm().ReInsUpTable("Message", "MessageId", Request["id"].Trim(), insvalue, fildstr, str);
        //跳转
        if (ret > 0)
        {
            RegisterStartupScript("page", "window.location.href=window.location.href;", "成功执行");
        }
        else
        {
            this.Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('更新错误!(可能原因:文本框输入文本太长!)');window.history.go(-1);</script>");
        }

    }
}
