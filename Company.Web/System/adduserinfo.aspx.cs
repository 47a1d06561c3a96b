/*
 * Adds a user record whose column list is built at runtime from the fields of type 9, plus the
 * fixed UserName and UserPassword columns. Page_Load fills strinfo from ReInfo(9,0) for the form.
 * On submit the click handler checks the add right and builds matching column and parameter lists.
 * ReIntInsTable then binds each parameter from the posted txt<FieldName> value, inserts the row
 * and returns the new identity. Both methods skip AddTime and ClickNum, so the two lists stay in
 * step.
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
using Company.DAL;
using System.Data.SqlClient;

public partial class System_adduserinfo : SystemPage
{
    //该页面对应的操作类（对应的表）
    Field bllfield = new Field();
    InTable bllintable = new InTable();
    comm tempcomm = new comm();
    /// <summary>
    /// Form markup for the type 9 fields, set on every load and written out by the page.
    /// </summary>
    public string strinfo;

    protected void Page_Load(object sender, EventArgs e)
    {
        strinfo = tempcomm.ReInfo(9,0);
        
    }
    protected void BtnSubmit_Click(object sender, EventArgs e)
    {
        if (!comm.CheckHandPower("add"))
        {
            RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有添加操作权限!");
            return;
        }
        DataTable dt = bllfield.GetFieldByType(9);

        // Both lists must keep the same order; with fields Email and Tel they become
        // UserName,UserPassword,Email,Tel and @UserName,@UserPassword,@Email,@Tel.
        string strinfocolumn = "UserName,UserPassword";
        string strinfoparam = "@UserName,@UserPassword";
        for (int k = 0; k < dt.Rows.Count; k++)
        {
            // AddTime and ClickNum are left out here and again in ReIntInsTable, so every
            // placeholder gets exactly one value.
            if (dt.Rows[k]["FieldName"].ToString().Trim() != "AddTime" && dt.Rows[k]["FieldName"].ToString().Trim() != "ClickNum")
            {
                strinfocolumn = strinfocolumn + "," + dt.Rows[k]["FieldName"].ToString().Trim();
                strinfoparam = strinfoparam + ",@" + dt.Rows[k]["FieldName"].ToString().Trim();
            }
        }
        // A positive result is the new row's identity, not a row count.
        int i = ReIntInsTable("UserInfo", strinfocolumn, strinfoparam, dt);
        if (i > 0)
        {
            RegisterStartupScript("page", "window.location.href='userinfolist.aspx'", "成功执行");
            return;
        }
        Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('更新错误!');window.history.go(-1);</script>");
    }






    /// <summary>
    /// 执行ExecSql命令
    /// </summary>
    /// <param name="Table">表名</param>
    /// <param name="TableInfo">字段串</param>
    /// <param name="ATableInfo">参数串</param>
    /// <param name="dt">字段表</param>
    public int ReIntInsTable(String Table, String TableInfo, String ATableInfo, DataTable dt)
    {
        int iExecute = -1;
        using (SqlConnection conn = new SqlConnection(SqlHelper.connStr()))
        {
            try
            {
                // Table and column names are joined into the SQL text; only the values go through
                // parameters.
                string strSql = "insert into " + Table + " (" + TableInfo + ") VALUES (" + ATableInfo + ")";
                conn.Open();
                SqlCommand cmd = new SqlCommand(strSql, conn);
                cmd.Parameters.AddWithValue("@UserName", yiRequest.GetString2("txtUserName"));
                // The password is stored as the output of Users.HashPassword, not as posted.
                cmd.Parameters.AddWithValue("@UserPassword", Users.HashPassword(yiRequest.GetString2("txtUserPassword")));
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["FieldName"].ToString().Trim() != "AddTime" && dt.Rows[i]["FieldName"].ToString().Trim() != "ClickNum")
                    {
                        // Each value comes from the form item txt<FieldName>; if that item is
                        // missing, Trim throws and the outer catch rethrows.
                        cmd.Parameters.AddWithValue("@" + dt.Rows[i]["FieldName"].ToString().Trim() + "", Request["txt" + dt.Rows[i]["FieldName"].ToString().Trim() + ""].Trim());
                    }
                }
                // A failed insert becomes -1 here instead of an exception, so the caller shows the
                // error alert.
                try
                {
                    iExecute = cmd.ExecuteNonQuery();
                }
                catch
                {
                    iExecute = -1;
                }
                // Parameters are cleared so the same command object can run the identity query.
                cmd.Parameters.Clear();
                if (iExecute > 0)
                {
                    // @@IDENTITY gives the last identity made on this connection, so it has to run
                    // on the same open connection right after the insert.
                    cmd.CommandText = "SELECT @@IDENTITY";
                    iExecute = Convert.ToInt32(cmd.ExecuteScalar());
                }
                cmd.Dispose();
                cmd = null;
            }
            catch (Exception e)
            {
                // Other failures, such as opening the connection, binding a value or the identity
                // query, are rethrown with the full exception text as the message.
                throw new Exception(e.ToString(), e);
            }
            finally
            {
                conn.Close();
            }
        }
        return iExecute;
    }

    
}
