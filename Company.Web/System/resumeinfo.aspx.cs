/*
 * Shows one resume: Page_Load parses the id, builds the form body through ReStrJoinJob into
 * strjoinjob, and sets ClickNum to 1 on that resume. ReStrJoinJob reads the resume row, lists
 * every type 7 row as a job option with the resume's JobId selected, and adds one labelled input
 * for each configured type 8 field. Submitting only returns to resumelist.aspx.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class System_resumeinfo : SystemPage
{
    public string strjoinjob;//简历职位类型       

    protected void Page_Load(object sender, EventArgs e)
    {
        // id is required and must parse as an integer; otherwise the page throws before anything
        // is read.
        int id = int.Parse(Request["id"].Trim());
        strjoinjob = ReStrJoinJob(id);

        // ClickNum is set to 1, not incremented, so repeated views leave it at 1.
        Company.COMM.sqlserve.RunSql("update Resume set ClickNum=1 where ResumeId=" + id + "");
    }

    /// <summary>
    /// 返回简历个人资料
    /// </summary>
    public string ReStrJoinJob(int ResumeId)
    {
        //获得简历中个人资料的值
        //首先查询出当前模型的字段信息
        //其次通过字段信息与当前用户相关的值
        //最后进行打包         
        DataTable dtvalue = new Company.BLL.InTable().GetMod(8, "ResumeId=" + ResumeId + "", 0, 0);

        // Rows[0] of the resume lookup is read for every value below, so a missing resume throws.
        string strReInt = "";
        strReInt += "<table cellpadding=\"0\" cellspacing=\"0\" width=\"80%\" align=\"center\">\r\n";

        //添加应聘职务
        strReInt += "<tr><td width=\"30%\" align=\"right\" height=\"25\">职位名称:</td>\r\n";
        strReInt += "<td><select name=\"jobid\" id=\"jobid\">\r\n";
        DataTable dtjob = new Company.BLL.InTable().GetMod(7, "1=1", 0, 0);
        for (int i = 0; i < dtjob.Rows.Count; i++)
        {
            // JobId values are compared as trimmed text.
            strReInt += "<option value=\"" + dtjob.Rows[i]["JobId"].ToString().Trim() + "\"" + (dtjob.Rows[i]["JobId"].ToString().Trim() == dtvalue.Rows[0]["JobId"].ToString().Trim() ? " selected=\"selected\"" : "") + ">" + dtjob.Rows[i]["InfoTitle"].ToString().Trim() + "</option>\r\n";
        }
        strReInt += "</select></td></tr>\r\n";

        DataTable dt = new Company.BLL.Field().GetFieldByType(8);
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            // AddTime and ClickNum are left out, the same fields addInfo skips; the rest keep the
            // order GetFieldByType returns.
            if (dt.Rows[i]["FieldName"].ToString().Trim() == "AddTime" || dt.Rows[i]["FieldName"].ToString().Trim() == "ClickNum")
            {
            }
            else
            {
                strReInt += "<tr>\r\n";


                strReInt += "<td width=\"30%\" align=\"right\" height=\"25\">" + dt.Rows[i]["FieldMarker"].ToString().Trim() + ":</td>";

                //textarea标签类型
                if (dt.Rows[i]["FieldType"].ToString().Trim() == "2")
                {
                    // FieldType 2 gets a five-row textarea, and any other type a single-line input
                    // limited to 200 characters. Inputs are named txt plus the field name, and
                    // values are HTML-encoded.
                    strReInt += "<td><textarea name=\"txt" + dt.Rows[i]["FieldName"].ToString().Trim() + "\" id=\"txt" + dt.Rows[i]["FieldName"].ToString().Trim() + "\" cols=\"35\" rows=\"5\">" + HttpUtility.HtmlEncode(dtvalue.Rows[0]["" + dt.Rows[i]["FieldName"].ToString().Trim() + ""].ToString().Trim()) + "</textarea></td>\r\n";
                }
                else
                {
                    strReInt += "<td><input name=\"txt" + dt.Rows[i]["FieldName"].ToString().Trim() + "\" type=\"text\" maxlength=\"200\" id=\"txt" + dt.Rows[i]["FieldName"].ToString().Trim() + "\" class=\"inputtext\" onmouseover=\"this.className='inputtext_hover'\" onmouseout=\"this.className='inputtext'\" size=\"20\" value=\"" + HttpUtility.HtmlAttributeEncode(dtvalue.Rows[0]["" + dt.Rows[i]["FieldName"].ToString().Trim() + ""].ToString().Trim()) + "\" /></td>\r\n";

                }

                strReInt += "</tr>\r\n";
            }
        }

        strReInt += "</table>\r\n";

        return strReInt;
    }

    protected void BtnSubmit_Click(object sender, EventArgs e)
    {
        // Nothing is saved here; the button only redirects.
        Response.Redirect("resumelist.aspx");
    }
}
