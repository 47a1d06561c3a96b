/*
 * Back-end page for editing a member record (type 9). Page_Load builds the form rows from the
 * type's custom fields and fills them from the userid in the query string. On submit, after the
 * "add" permission check, BtnSubmit_Click builds matching column and parameter lists from the same
 * field definitions. ReInsUpTable then updates the UserInfo row, reading each value back from the
 * "txt" inputs that comm.FieldRows named.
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
using System.Data.SqlClient;
using Company.DAL;

public partial class System_userInfo : SystemPage
{
    Field bllfield = new Field();
    InTable bllintable = new InTable();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Fills strinfo with the field rows. The values are loaded only when the request carries a
        // non-zero userid.
        strinfo = new Company.Templates.comm().ReInfo(9, 0);
    }
    public string strinfo;
    private Company.Templates.comm tempcomm = new Company.Templates.comm();
    protected void BtnSubmit_Click(object sender, EventArgs e)
    {
        //权限验证
        if (comm.CheckHandPower("add") == false)
        {
            RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有添加操作权限!");
            return;
        }
        //完全编辑构件与字段的绑定
        DataTable dt = bllfield.GetFieldByType(9);

        //密码留空时保留原密码
        string strfield = Request["txtUserPassword"].Trim() == "" ? "UserName" : "UserName,UserPassword";
        string strparam = Request["txtUserPassword"].Trim() == "" ? "@UserName" : "@UserName,@UserPassword";
        // Example: fields Email and Tel with a new password give "UserName,UserPassword,Email,Tel"
        // and "@UserName,@UserPassword,@Email,@Tel". The two lists stay paired by position.
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            if ((dt.Rows[i]["FieldName"].ToString().Trim() == "AddTime") || (dt.Rows[i]["FieldName"].ToString().Trim() == "ClickNum"))
            { 
            }
            else
            {
                strfield = strfield + "," + dt.Rows[i]["FieldName"].ToString().Trim();
                strparam = strparam + "," + "@" + dt.Rows[i]["FieldName"].ToString().Trim();
            }
        }
        // A missing or non-numeric userid throws here, before any update is attempted.
        if (ReInsUpTable("UserInfo", "UserInfoId", strparam, strfield, int.Parse(Request["userid"].Trim()),dt)>0)
        {
            RegisterStartupScript("page", "window.location.href='userInfo.aspx?userid=" + int.Parse(Request["userid"].Trim()) + "';", "成功执行");
        }
        else
        {
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "warning", "<script language='javascript'>alert('更新错误!');window.history.go(-1);</script>");
        }
    }
         public int ReInsUpTable(string Table, string TableId, string ATableInfo, string TableInfo, int id, DataTable dt)
        {
            int r = -1;
            using (SqlConnection cn = new SqlConnection(Company.DAL.SqlHelper.connStr()))
            {
                try
                {
                    string TableText = "";
                    string[] TableField = TableInfo.Split(',');
                    string[] TableParam = ATableInfo.Split(',');
                    // Pairs each column with the parameter at the same position to form
                    // "col=@param" pieces joined by commas.
                    for (int i = 0; i < TableField.Length; i++)
                    {
                        if (i == TableField.Length - 1)
                            TableText += TableField[i].Trim() + "=" + TableParam[i].Trim();
                        else
                            TableText += TableField[i].Trim() + "=" + TableParam[i].Trim() + ",";
                    }
                    string strSql = "update " + Table + " set " + TableText + " where " + TableId + "=" + id + "";

                    cn.Open();
                    SqlCommand myCmd = new SqlCommand(strSql, cn);

                    myCmd.Parameters.AddWithValue("@UserName", Request["txtUserName"].Trim());
                    // The password is always hashed and bound. It is only used when the SET list
                    // names UserPassword.
                    myCmd.Parameters.AddWithValue("@UserPassword", Users.HashPassword(Request["txtUserPassword"].Trim()));

                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        if ((dt.Rows[j]["FieldName"].ToString().Trim() == "AddTime") || (dt.Rows[j]["FieldName"].ToString().Trim() == "ClickNum"))
                        {
                        }
                        else
                        {
                            // Every custom field except AddTime and ClickNum must have a posted
                            // "txt" input. A missing one makes Request return null, the Trim call
                            // throws, and the outer catch rethrows it wrapped.
                            myCmd.Parameters.AddWithValue("@" + dt.Rows[j]["FieldName"].ToString().Trim() + "", Request["txt" + dt.Rows[j]["FieldName"].ToString().Trim() + ""].Trim());
                        }
                    }
                    myCmd.Parameters.Add("@" + TableId + "", SqlDbType.Int);
                    myCmd.Parameters["@" + TableId + ""].Value = id;
                    try
                    {
                        myCmd.ExecuteNonQuery();
                        // r becomes 2 whenever the statement runs without error, even if no row
                        // matched the id. A failure during execution gives -1.
                        r = 2;
                    }
                    catch
                    {
                        r = -1;
                    }
                    finally
                    {
                        myCmd.Parameters.Clear();
                    }
                    myCmd.Dispose();
                    myCmd = null;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.ToString(), ex);
                }
                finally
                {
                    cn.Close();
                }
            }


            return r;
        }
}
