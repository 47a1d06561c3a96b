/*
 * Adds or edits a custom field definition for one content type. The "type" query value decides
 * which position labels are offered, and it is passed to the insert or update and to the redirect
 * back to fieldcolumn.aspx. A nonzero "id" puts the page in edit mode: the form is filled once on
 * the first load, and on submit UpField runs, which needs the "editor" right. Otherwise InsField
 * runs and needs the "add" right. Both paths read the same controls and the posted "radFieldType"
 * value.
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

public partial class System_addfield : Company.COMM.SystemPage
{
    /// <summary>
    /// Only BindField sets this, so it stays null on new-field requests and on postbacks.
    /// </summary>
    public string strFieldType;
    protected void Page_Load(object sender, EventArgs e)
    {
        // The postback goes ahead only if the client-side check() returns true.
        BtnSubmit.Attributes.Add("onclick", "return check();");
        if (!Page.IsPostBack)
        {
            if (yiRequest.GetInt("type", 0) != 0)
            {
                // Types 1 and 2 offer "below title" as the first position, and other nonzero types
                // offer "list position". Both lists use values 1 to 3, with 3 meaning not shown,
                // so a stored Postion number keeps its slot across types.
                if (yiRequest.GetInt("type", 0) == 1 || yiRequest.GetInt("type", 0) == 2)
                {
                    rblPostion.Items.Clear();
                    rblPostion.Items.Add(new ListItem("标题下方", "1"));
                    rblPostion.Items.Add(new ListItem("底部位置", "2"));
                    rblPostion.Items.Add(new ListItem("不显示", "3"));
                    rblPostion.Items[0].Selected = true;
                }
                else
                {
                    rblPostion.Items.Clear();
                    rblPostion.Items.Add(new ListItem("列表位置", "1"));
                    rblPostion.Items.Add(new ListItem("底部位置", "2"));
                    rblPostion.Items.Add(new ListItem("不显示", "3"));
                    rblPostion.Items[0].Selected = true;
                    
                }
            }
            // This runs after the position list is rebuilt, so BindField's SelectedValue is
            // matched against the items for the current type.
            if (yiRequest.GetInt("id", 0) != 0)
            {
                int FieldId = yiRequest.GetInt("id", 0);
                BindField(FieldId);
            }
        }
    }

    //绑定字段值
    private void BindField(int FieldId)
    {
        // Assumes the id matches a row; an unknown id makes Rows[0] throw on the first load.
        DataTable FieldDT = field.GetFieldById(FieldId);
        txtFieldMarker.Text = FieldDT.Rows[0]["FieldMarker"].ToString().Trim();
        txtFieldName.Text = FieldDT.Rows[0]["FieldName"].ToString().Trim();
        txtGradation.Text = FieldDT.Rows[0]["Gradation"].ToString().Trim();
        // The stored value must equal one of the list values (1 to 3), or setting SelectedValue
        // throws.
        rblPostion.SelectedValue = FieldDT.Rows[0]["Postion"].ToString().Trim();
        strFieldType = FieldDT.Rows[0]["FieldType"].ToString().Trim();
        txtFieldText.Text = FieldDT.Rows[0]["FieldText"].ToString().Trim();
        slIsNullColumn.SelectedValue = FieldDT.Rows[0]["IsNullColumn"].ToString().Trim();
        txtFieldName.Enabled = false;
    }

    protected void BtnSubmit_Click(object sender, EventArgs e)
    {
        try
        {
            // This uses the same id test as Page_Load, so the page stays in one mode across
            // postbacks while the query string is kept.
            if (yiRequest.GetInt("id", 0) != 0)//更新
            {
                if (!comm.CheckHandPower("editor"))
                {
                    base.RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有修改操作权限!");
                    return;
                }
                UpField();
            }
            else//插入
            {
                if (!comm.CheckHandPower("add"))
                {
                    base.RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有添加操作权限!");
                    return;
                }
                InsField();
            }
        }
        catch
        {
            // Any exception from either path lands here, including parse errors on the gradation
            // box, and it shows the same duplicate-field alert before going back one page.
            Page.ClientScript.RegisterStartupScript(base.GetType(), "warning", "<script language='javascript'>alert('数据库中已存在此字段!');window.history.go(-1);</script>");
        }
    }

    //插入字段
    private void InsField()
    {
        int iId = -1;
        int TypeFlag = yiRequest.GetInt("type", 0);
        string strFieldName = txtFieldName.Text.Trim();
        
        string strFieldMarker = txtFieldMarker.Text.Trim();
        int iFieldType = yiRequest.GetInt("radFieldType", 0);
        // Gradation must be an integer. Empty or non-numeric text throws, and BtnSubmit_Click's
        // catch handles it.
        int iGradation = int.Parse(txtGradation.Text.Trim().Trim());
        int Postion = int.Parse(rblPostion.SelectedValue.Trim());
        string FieldText = txtFieldText.Text.Trim();
        int IsNullColumn = int.Parse(slIsNullColumn.SelectedValue.Trim());


        // InsField returns the new id as a string; a value above zero counts as inserted.
        iId = int.Parse(field.InsField(strFieldName, strFieldMarker, iFieldType, TypeFlag, iGradation, Postion, FieldText, IsNullColumn).Trim());
        if (iId > 0)
        {
            // The type is passed back so the list page shows the fields of the same content type.
            base.RegisterStartupScript("page", "window.location.href='fieldcolumn.aspx?type="+TypeFlag+"';", "成功执行");
            return;
        }
        else
        {
            Page.ClientScript.RegisterStartupScript(base.GetType(), "warning", "<script language='javascript'>alert('更新错误!');window.history.go(-1);</script>");
        }
    }

    //更新字段
    private void UpField()
    {
        int iId = -1;
        // The record to change comes from the query string, not from the form.
        int upFieldId = yiRequest.GetInt("id", 0);
        int TypeFlag = yiRequest.GetInt("type", 0);
        string strFieldName = txtFieldName.Text.Trim();
        string strFieldMarker = txtFieldMarker.Text.Trim();
        int iFieldType = yiRequest.GetInt("radFieldType", 0);
        int iGradation = int.Parse(txtGradation.Text.Trim().Trim());
        int Postion = int.Parse(rblPostion.SelectedValue.Trim());
        string FieldText = txtFieldText.Text.Trim();
        int IsNullColumn = int.Parse(slIsNullColumn.SelectedValue.Trim());

        // The result is handled like the insert's: a positive value means success and leads to the
        // same redirect.
        iId = int.Parse(field.UpField(upFieldId, strFieldName, strFieldMarker, iFieldType, TypeFlag, iGradation, Postion, FieldText, IsNullColumn).Trim());
        if (iId > 0)
        {
            base.RegisterStartupScript("page", "window.location.href='fieldcolumn.aspx?type=" + TypeFlag + "';", "成功执行");
            return;
        }
        else
        {
            Page.ClientScript.RegisterStartupScript(base.GetType(), "warning", "<script language='javascript'>alert('更新错误!');window.history.go(-1);</script>");
        }
    }
    /// <summary>
    /// One instance per page request, shared by BindField, InsField and UpField.
    /// </summary>
    public Field field = new Field(); 
}
