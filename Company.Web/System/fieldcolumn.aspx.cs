/*
 * Builds the HTML rows of the field list for one field type, taken from the type query value,
 * which is 0 when absent. Page_Load passes the type to BindFieldColumn. BindFieldColumn stores the
 * markup from ReGetFieldByType in refieldcolumn and sets the pager's record count. Stored fields
 * get an edit link and, except for field types 3 and 4, a delete link through DelContent.aspx.
 * Fixed rows for built-in columns follow, chosen by the list type. The submit button opens
 * addfield.aspx for the same type.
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


public partial class System_fieldcolumn : SystemPage
{
    //该页面对应的操作类（首页内容列表）
    Field bllfield = new Field();
    /// <summary>
    /// HTML table rows written out by the page template.
    /// </summary>
    public string refieldcolumn;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        // With no type in the query the value is 0, which still takes the FieldType < 9 branch, so
        // the InfoTitle and Info rows appear.
        int iFType = yiRequest.GetInt("type", 0);
        BindFieldColumn(iFType);
    }

    /// <summary>
    /// 创建字段列表
    /// </summary>
    private void BindFieldColumn(int FieldType)
    {
        // GetFieldByType runs twice per load: once for the rows and once more for the count.
        refieldcolumn = ReGetFieldByType(FieldType);
        try
        {
            // countId in the first row holds the total; with no rows, Rows[0] throws and the catch
            // sets the count to 4.
            pbComment.RecordCount = int.Parse(bllfield.GetFieldByType(FieldType).Rows[0]["countId"].ToString().Trim());
        }
        catch
        {
            pbComment.RecordCount = 4;
        }
    }

    /// <summary>
    /// 获取内容列表
    /// </summary>
    private string ReGetFieldByType(int FieldType)
    {
        // Each stored field becomes one row of order value, name, label, column type and action
        // links.
        DataTable dtInClass = bllfield.GetFieldByType(FieldType);
        string infieldcolumn = "";
        //内容列表
        for (int k = 0; k < dtInClass.Rows.Count; k++)
        {
            infieldcolumn += "<tr class=\"tdbg\" align=\"center\" onmouseout=\"this.style.backgroundColor=''\" onmouseover=\"this.style.backgroundColor='#bfdfff'\">";
            infieldcolumn += "<td align=\"center\">" + dtInClass.Rows[k]["Gradation"].ToString().Trim() + "</td>";
            infieldcolumn += "<td align=\"center\">" + dtInClass.Rows[k]["FieldName"].ToString().Trim() + "</td>";
            infieldcolumn += "<td align=\"center\">" + dtInClass.Rows[k]["FieldMarker"].ToString().Trim() + "</td>";
            // FieldType codes 1 to 7 each map to a type label in separate if checks; a code
            // outside that range adds no cell, so that row is one cell short.
            if (dtInClass.Rows[k]["FieldType"].ToString().Trim() == "1")
            {
                infieldcolumn += "<td align=\"center\">varchar(100)</td>";
            }
            if (dtInClass.Rows[k]["FieldType"].ToString().Trim() == "2")
            {
                infieldcolumn += "<td align=\"center\">text</td>";
            }
            if (dtInClass.Rows[k]["FieldType"].ToString().Trim() == "3")
            {
                infieldcolumn += "<td align=\"center\">DateTime</td>";
            }
            if (dtInClass.Rows[k]["FieldType"].ToString().Trim() == "4")
            {
                infieldcolumn += "<td align=\"center\">int</td>";
            }
            if (dtInClass.Rows[k]["FieldType"].ToString().Trim() == "5")
            {
                infieldcolumn += "<td align=\"center\">varchar(200)</td>";
            }
            if (dtInClass.Rows[k]["FieldType"].ToString().Trim() == "6")
            {
                infieldcolumn += "<td align=\"center\">多项多选菜单</td>";
            }
            if (dtInClass.Rows[k]["FieldType"].ToString().Trim() == "7")
            {
                infieldcolumn += "<td align=\"center\">单一多选菜单</td>";
            }
            // Field types 3 and 4 are marked as system fields: they only get a position link to
            // addfield.aspx, with time=1 or postion=1 appended, and no delete link.
            if (dtInClass.Rows[k]["FieldType"].ToString().Trim() == "3")
            {
                infieldcolumn = infieldcolumn + "<td>[<a href=\"addfield.aspx?id=" + dtInClass.Rows[k]["FieldId"].ToString().Trim() + "&type=" + FieldType + "&time=1\" class=\"handle\">修改位置</a>]&nbsp;&nbsp;系统字段,不能删除!</td>";
            }
            else if (dtInClass.Rows[k]["FieldType"].ToString().Trim() == "4")
            {
                infieldcolumn = infieldcolumn + "<td>[<a href=\"addfield.aspx?id=" + dtInClass.Rows[k]["FieldId"].ToString().Trim() + "&type=" + FieldType + "&postion=1\" class=\"handle\">修改位置</a>]&nbsp;&nbsp;系统字段,不能删除!</td>";
            }
            else
            {
                // All other fields get an edit link and a delete link to DelContent.aspx for table
                // Field, key FieldId, guarded by a browser confirm.
                infieldcolumn = infieldcolumn + "<td>[<a href=\"addfield.aspx?id=" + dtInClass.Rows[k]["FieldId"].ToString().Trim() + "&type=" + FieldType + "\" class=\"handle\">修改标识</a>]&nbsp;&nbsp;[<a href=\"DelContent.aspx?id=" + dtInClass.Rows[k]["FieldId"].ToString().Trim() + "&tablename=Field&tableid=FieldId\" onclick=\"{if(confirm('确定要删除选中的信息吗?一旦删除将不可恢复!')){return true;}return false;}\"class=\"handle\">删除</a>]</td>";
            }
            infieldcolumn = infieldcolumn + "</tr>";
        }

        // Fixed rows without links are shown for built-in columns that the Field table does not
        // list. Types below 9 get InfoTitle and Info, type 9 gets UserName and UserPassword, and
        // types above 9 get neither.
        if (FieldType < 9)
        {
            infieldcolumn += "<tr class=\"tdbg\" align=\"center\" onmouseout=\"this.style.backgroundColor=''\" onmouseover=\"this.style.backgroundColor='#bfdfff'\">";
            infieldcolumn += "<td align=\"center\">0</td>";
            infieldcolumn += "<td align=\"center\">InfoTitle</td>";
            infieldcolumn += "<td align=\"center\">内容标题</td>";
            infieldcolumn += "<td align=\"center\">varchar(100)</td>";
            infieldcolumn += "<td>系统字段,不能修改!</td>";
            infieldcolumn += "</tr>";

            infieldcolumn += "<tr class=\"tdbg\" align=\"center\" onmouseout=\"this.style.backgroundColor=''\" onmouseover=\"this.style.backgroundColor='#bfdfff'\">";
            infieldcolumn += "<td align=\"center\">0</td>";
            infieldcolumn += "<td align=\"center\">Info</td>";
            infieldcolumn += "<td align=\"center\">内容</td>";
            infieldcolumn += "<td align=\"center\">text</td>";
            infieldcolumn += "<td>系统字段,不能修改!</td>";
            infieldcolumn += "</tr>";
        }
        else if (FieldType == 9)
        {
            infieldcolumn += "<tr class=\"tdbg\" align=\"center\" onmouseout=\"this.style.backgroundColor=''\" onmouseover=\"this.style.backgroundColor='#bfdfff'\">";
            infieldcolumn += "<td align=\"center\">0</td>";
            infieldcolumn += "<td align=\"center\">UserName</td>";
            infieldcolumn += "<td align=\"center\">用户名</td>";
            infieldcolumn += "<td align=\"center\">varchar(50)</td>";
            infieldcolumn += "<td>系统字段,不能修改!</td>";
            infieldcolumn += "</tr>";

            infieldcolumn += "<tr class=\"tdbg\" align=\"center\" onmouseout=\"this.style.backgroundColor=''\" onmouseover=\"this.style.backgroundColor='#bfdfff'\">";
            infieldcolumn += "<td align=\"center\">0</td>";
            infieldcolumn += "<td align=\"center\">UserPassword</td>";
            infieldcolumn += "<td align=\"center\">用户密码</td>";
            infieldcolumn += "<td align=\"center\">varchar(50)</td>";
            infieldcolumn += "<td>系统字段,不能修改!</td>";
            infieldcolumn += "</tr>";
        }
        // Types 3, 4 and 5 add UploadInfo, and type 3 also adds UploadInfoName, so type 3 ends
        // with four fixed rows: InfoTitle, Info, UploadInfo and UploadInfoName.
        if (FieldType == 3 || FieldType == 4 || FieldType == 5)
        {
            infieldcolumn += "<tr class=\"tdbg\" align=\"center\" onmouseout=\"this.style.backgroundColor=''\" onmouseover=\"this.style.backgroundColor='#bfdfff'\">";
            infieldcolumn += "<td align=\"center\">0</td>";
            infieldcolumn += "<td align=\"center\">UploadInfo</td>";
            infieldcolumn += "<td align=\"center\">上传内容</td>";
            infieldcolumn += "<td align=\"center\">varchar(100)</td>";
            infieldcolumn += "<td>系统字段,不能修改!</td>";
            infieldcolumn += "</tr>";
        }
        if (FieldType == 3)
        {
            infieldcolumn += "<tr class=\"tdbg\" align=\"center\" onmouseout=\"this.style.backgroundColor=''\" onmouseover=\"this.style.backgroundColor='#bfdfff'\">";
            infieldcolumn += "<td align=\"center\">0</td>";
            infieldcolumn += "<td align=\"center\">UploadInfoName</td>";
            infieldcolumn += "<td align=\"center\">上传内容名称</td>";
            infieldcolumn += "<td align=\"center\">varchar(200)</td>";
            infieldcolumn += "<td>系统字段,不能修改!</td>";
            infieldcolumn += "</tr>";
        }
        // Type 6 adds ReInfo and Peoper after the InfoTitle and Info rows it already got from the
        // first branch.
        if (FieldType == 6)
        { 
            infieldcolumn += "<tr class=\"tdbg\" align=\"center\" onmouseout=\"this.style.backgroundColor=''\" onmouseover=\"this.style.backgroundColor='#bfdfff'\">";
            infieldcolumn += "<td align=\"center\">0</td>";
            infieldcolumn += "<td align=\"center\">ReInfo</td>";
            infieldcolumn += "<td align=\"center\">回复内容</td>";
            infieldcolumn += "<td align=\"center\">text</td>";
            infieldcolumn += "<td>系统字段,不能修改!</td>";
            infieldcolumn += "</tr>";


            infieldcolumn += "<tr class=\"tdbg\" align=\"center\" onmouseout=\"this.style.backgroundColor=''\" onmouseover=\"this.style.backgroundColor='#bfdfff'\">";
            infieldcolumn += "<td align=\"center\">0</td>";
            infieldcolumn += "<td align=\"center\">Peoper</td>";
            infieldcolumn += "<td align=\"center\">回复人</td>";
            infieldcolumn += "<td align=\"center\">varchar(50)</td>";
            infieldcolumn += "<td>系统字段,不能修改!</td>";
            infieldcolumn += "</tr>";
        }
        return infieldcolumn;
    }
    protected void BtnSubmit_Click(object sender, EventArgs e)
    {
        int iFType = yiRequest.GetInt("type", 0);
        // The same type is passed on, so the new field is added to the list just shown.
        Response.Redirect("addfield.aspx?type=" + iFType);
    }
}
