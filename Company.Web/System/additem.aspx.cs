/*
 * Shows and submits the form for adding or editing a site item through the Item business class. On
 * first load, a nonzero "type" fixes the type dropdown. Type 1 marks a top-level item. Other types
 * take the parent named by "id", show its name, and fill the folder box from the parent's
 * ItemType. "update=1" loads an existing item through BindItem. On submit, a site item (attribute
 * "1") must have a folder and a static page name that is unique in that folder and not one of the
 * reserved directory names, while a link item needs a URL. Only when every check passes does the
 * page test the hand power and call InsItem or UpItem.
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

public partial class System_additem : SystemPage
{
    /// <summary>
    /// Business object shared by the lookups, the insert and the update.
    /// </summary>
    Item bllitem = new Item();
    /// <summary>
    /// Assigned only during first load, from the parent's or the bound item's ItemType, so it stays
    /// null on postbacks.
    /// </summary>
    public string ItemTypePage;
    public string ItemSmallTypePage;
    protected void Page_Load(object sender, EventArgs e)
    {
        // The client-side check() runs first, and a false result cancels the postback.
        BtnSubmit.Attributes.Add("onclick", "return check();");
        if (!IsPostBack)
        {
            if (yiRequest.GetInt("type", 0) != 0)
            {
                // The raw query text becomes the dropdown value, while GetInt above only decides
                // whether the branch runs.
                string type = yiRequest.GetString2("type");
                dodtype.SelectedValue = type;
                dodtype.Enabled = false;
                if (yiRequest.GetInt("type", 0) == 1)
                {
                    // Type 1 items have no parent, so the parent box shows a fixed label and is
                    // locked.
                    txtPreItemName.Text = "一级分类";
                    txtPreItemName.Enabled = false;
                }
                else
                {
                    // When adding a child item, "id" is the parent's id. If no item has that id,
                    // Rows[0] throws.
                    if (yiRequest.GetInt("id", 0) != 0)
                    {
                        int preid = yiRequest.GetInt("id", 0);
                        txtPreItemName.Text = bllitem.GetItemById(preid).Rows[0]["ItemName"].ToString().Trim();
                        string tempmodel="";
                        //新增加的子类不会获取父类的值
                        ItemTypePage = bllitem.GetItemById(preid).Rows[0]["ItemType"].ToString().Trim() ;
                        // Maps the parent's ItemType to a folder name. For example, "4" gives
                        // "product". Any value without a case, such as "8", leaves the folder box
                        // empty.
                        switch (ItemTypePage)
                        {
                            case "1" :
                                tempmodel="intro";
                                break;
                            case "2":
                                tempmodel = "news";
                                break;
                            case "3":
                                tempmodel = "draw";
                                break;
                            case "4":
                                tempmodel = "product";
                                break;
                            case "5":
                                tempmodel = "dload";
                                break;
                            case "6":
                                tempmodel = "message";
                                break;
                            case "7":
                                tempmodel = "jobs";
                                break;
                            case "9":
                                tempmodel = "user";
                                break;
                        }
                        txtItemFolder.Text =tempmodel.ToString ().Trim ();
                    }
                    txtPreItemName.Enabled = false;
                }
                // Any nonempty "update" lets "preid" name the parent, but only "1" also loads the
                // item's stored values.
                if (yiRequest.GetString2("update") != "")
                {
                    if (yiRequest.GetString2("update") == "1")
                    {
                        BindItem();
                    }
                    if (yiRequest.GetString2("preid") != "")
                    {
                        int preid = yiRequest.GetInt("preid", 0);
                        txtPreItemName.Text = bllitem.GetItemById(preid).Rows[0]["ItemName"].ToString().Trim();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Attribute "1" shows the site-item fields and hides the link field. Any other value hides
    /// both site-item panels and shows the link field, and types 2 and 3 then show nolinkhidden2
    /// again.
    /// </summary>
    protected void rblItemAttribute_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (rblItemAttribute.SelectedValue.Trim() == "1")//栏目属性为[本站栏目]
        {
            nolinkhidden.Visible = true;
            linkhidden.Visible = false;
        }
        else
        {
            nolinkhidden.Visible = false;
            nolinkhidden2.Visible = false;
            linkhidden.Visible = true;
            //资讯大类和下面的小类存储为静态页面.
            if (yiRequest.GetInt("type", 0) == 2 || yiRequest.GetInt("type", 0) == 3)
            {
                nolinkhidden2.Visible = true;
            }
        }
    }
    /// <summary>
    /// flag collects the result of every check. Each failure registers its alert under the same
    /// type and key "warning", so only the first one registered reaches the page.
    /// </summary>
    protected void BtnSubmit_Click(object sender, EventArgs e)
    {
        bool flag = true;
        // A dodItemType of 0 in the posted form skips all validation.
        if (rblItemAttribute.SelectedValue.Trim() == "1" && yiRequest.GetInt("dodItemType", 0) != 0)//为本站栏目
        {
                if (txtItemFolder.Text.Trim() == "")
                {
                    flag = false;
                    Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('静态页面文件夹不能为空!');window.history.go(-1);</script>");
                }
                if (txtStaticPage.Text.Trim() == "")
                {
                    flag = false;
                    Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('静态页面名称不能为空!');window.history.go(-1);</script>");
                }
                // If a lookup throws, the empty catch skips the remaining checks in this block,
                // and flag keeps whatever it already held.
                try
                {
                    string remark;
                    DataTable tblsame;
                    if (yiRequest.GetString2("update") != "")
                    {
                        // When updating, ItemId <> id leaves the item's own row out, so keeping
                        // its current page name does not count as a clash. Single quotes in the
                        // folder are doubled for the SQL literal.
                        remark = "ItemFolder ='" + txtItemFolder.Text.Trim().Replace("'", "''") + "' and ItemId <> " + yiRequest.GetInt("id", 0) + "";
                        tblsame = bllitem.GetItemByRemark(remark);
                        // Example: folder "news" with page "index" is rejected if another item in
                        // "news" already stores StaticPage "index". The comparison trims both
                        // sides and is case-sensitive.
                        if (Array.Exists(tblsame.Select(), row => txtStaticPage.Text.Trim() == row["StaticPage"].ToString().Trim()))
                        {
                            flag = false;
                            Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('静态页面名称在相同静态页面文件夹下已存在!请修改!');window.history.go(-1);</script>");
                        }
                    }
                    else
                    {
                        remark = "ItemFolder ='" + txtItemFolder.Text.Trim().Replace("'", "''") + "'";
                        tblsame = bllitem.GetItemByRemark(remark);
                        if (Array.Exists(tblsame.Select(), row => txtStaticPage.Text.Trim() == row["StaticPage"].ToString().Trim()))
                        {
                            flag = false;
                            Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('静态页面名称在相同静态页面文件夹下已存在!请修改!');window.history.go(-1);</script>");
                        }
                    }
                    //判断静态页面在用户目录下是否存在。
                    bool flag1 = true;
                    // Names of the site's own directories. A static page name that exactly equals
                    // any entry is rejected.
                    string s = "BreviaryImg,cache,config,cache,config,FCKeditor,FlashImg,include,Javascript,install,System,templates,UploadFiles,UploadImg,UserControls,Xml,public";
                    string[] sArray = s.Split(',');
                    for (int i = 0; i <= sArray.Length - 1; i++)
                    {
                        if (txtStaticPage.Text.Trim() == sArray[i].Trim())
                        {
                            flag1 = false;
                        }
                    }
                    if (!flag1)
                    {
                        flag = false;
                        Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('静态页面名称在已存在!请修改!');window.history.go(-1);</script>");
                    }
                }
                catch
                { }
        }
        else if (txtItemUrl.Text.Trim() == "" && yiRequest.GetInt("dodItemType", 0) != 0)//不为本站栏目
        {
            flag = false;
            Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('模块链接地址不能为空!');window.history.go(-1);</script>");
        }
        if (flag)
        {
            // An "update" value other than 0 or 1 leads to neither an insert nor an update.
            if (yiRequest.GetInt("update", 0) != 0)
            {
                if (yiRequest.GetInt("update", 0) == 1)//更新栏目
                {
                    //判断有无修改权限
                    if (comm.CheckHandPower("editor") == false)
                    {
                        base.RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有修改操作权限!");
                        return;
                    }
                    UpItem();
                }
            }
            else
            {
                //判断有无添加权限
                if (comm.CheckHandPower("add") == false)
                {
                    base.RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有添加操作权限!");
                    return;
                }
                InsItem();//添加栏目
            }
        }
    }
    /// <summary>
    /// 根据栏目ID绑定栏目信息
    /// </summary>
    public void BindItem()
    {
        DataTable tblitem = bllitem.GetItemById(yiRequest.GetInt("id", 0));
        txtItemName.Text = tblitem.Rows[0]["ItemName"].ToString().Trim();
        rblDisplay.SelectedValue = tblitem.Rows[0]["Display"].ToString().Trim();
        if (tblitem.Rows[0]["OpenModel"].ToString().Trim() == "1")
        {
            cbOpenModel.Checked = true;
        }
        rblItemAttribute.SelectedValue = tblitem.Rows[0]["ItemAttribute"].ToString().Trim();
        txtItemUrl.Text = tblitem.Rows[0]["ItemUrl"].ToString().Trim();
        txtOrder.Text = tblitem.Rows[0]["ItemOrder"].ToString().Trim();
        txtItemFolder.Text = tblitem.Rows[0]["ItemFolder"].ToString().Trim();
        txtStaticPage.Text = tblitem.Rows[0]["StaticPage"].ToString().Trim();
        txtSeoKeyword.Text = tblitem.Rows[0]["SeoKeyword"].ToString().Trim();
        txtSeoDescription.Text = tblitem.Rows[0]["SeoDescription"].ToString().Trim();
        ItemSmallTypePage = tblitem.Rows[0]["ItemSmallType"].ToString().Trim();
        ItemTypePage = tblitem.Rows[0]["ItemType"].ToString().Trim();
        // Sets the same panels as the else branch of rblItemAttribute_SelectedIndexChanged, so an
        // edited link item opens with the link field visible.
        if (tblitem.Rows[0]["ItemAttribute"].ToString().Trim() == "2")//不为本站栏目 隐藏静态页面名和文件路径
        {
            nolinkhidden.Visible = false;
            nolinkhidden2.Visible = false;
            linkhidden.Visible = true;
            //资讯大类和下面的小类存储为静态页面.
            if (yiRequest.GetInt("type", 0) == 2 || yiRequest.GetInt("type", 0) == 3)
            {
                nolinkhidden2.Visible = true;
            }
        }
    }
    /// <summary>
    /// 添加栏目
    /// </summary>
    public void InsItem()
    {
        string ItemName = txtItemName.Text.Trim();
        int ItemOrder = int.Parse(txtOrder.Text.Trim());
        int Display = int.Parse(rblDisplay.SelectedValue.Trim());
        int OpenModel = 0;
        if (cbOpenModel.Checked)
        {
            OpenModel = 1;
        }
        int ItemAttribute = int.Parse(rblItemAttribute.SelectedValue.Trim());
        string ItemUrl = txtItemUrl.Text.Trim();
        int ItemType = yiRequest.GetInt("dodItemType", 0);
        int ItemDyn = yiRequest.GetInt("radUser", 0);
        int PreId = 0;
        // For a child item, "id" is the parent, so it becomes PreId. A top-level item keeps 0.
        if (yiRequest.GetInt("id", 0) != 0)//如果添加二级栏目,父栏目ID为添加的二级栏目PreId
        {
            PreId = yiRequest.GetInt("id", 0);
        }
        string ItemFolder = txtItemFolder.Text.Trim();
        string StaticPage = txtStaticPage.Text.Trim();
        string SeoKeyword = txtSeoKeyword.Text.Trim();
        string SeoDescription = txtSeoDescription.Text.Trim();
        int ItemId = -1;
        // The business layer returns the result as text. A value above zero is treated as the new
        // item's id and leads to the item list.
        ItemId = int.Parse(bllitem.InsItem(ItemName, ItemOrder, Display, OpenModel, ItemAttribute, ItemUrl, ItemType, ItemFolder, StaticPage, SeoKeyword, SeoDescription, PreId, ItemDyn).Trim());
        if (ItemId > 0)
        {
            //添加后操作提示，并跳转到栏目管理页面
            base.RegisterStartupScript("page", "window.location.href='itemlist.aspx';", "成功执行,请到内容管理中管理此栏目!");
        }
        else
        {
            Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('更新错误!');window.history.go(-1);</script>");
        }
    }
    /// <summary>
    /// 更新栏目
    /// </summary>
    public void UpItem()
    {
        string ItemName = txtItemName.Text.Trim();
        int ItemOrder = int.Parse(txtOrder.Text.Trim());
        int Display = int.Parse(rblDisplay.SelectedValue.Trim());
        int OpenModel = 0;
        if (cbOpenModel.Checked)
        {
            OpenModel = 1;
        }
        int ItemAttribute = int.Parse(rblItemAttribute.SelectedValue.Trim());
        string ItemUrl = txtItemUrl.Text.Trim();
        int ItemType = yiRequest.GetInt("dodItemType", 0);
        int ItemDyn = yiRequest.GetInt("radUser", 0);
        // The parent is taken from "preid" and is 0 if the query lacks it.
        int PreId = yiRequest.GetInt("preid", 0);
        int ItemId = yiRequest.GetInt("id", 0);
        string ItemFolder = txtItemFolder.Text.Trim();
        string StaticPage = txtStaticPage.Text.Trim();
        string SeoKeyword = txtSeoKeyword.Text.Trim();
        string SeoDescription = txtSeoDescription.Text.Trim();
        int rsCount = -1;
        // The result text is parsed as a count, and any value above zero counts as success.
        rsCount = int.Parse(bllitem.UpItem(ItemId, ItemName, ItemOrder, Display, OpenModel, ItemAttribute, ItemUrl, ItemType, ItemFolder, StaticPage, SeoKeyword, SeoDescription, PreId, ItemDyn).Trim());
        if (rsCount > 0)
        {
            //跳转到栏目管理界面
            base.RegisterStartupScript("page", "window.location.href='itemlist.aspx';", "成功执行,请到内容管理中管理此栏目!");
        }
        else
        {
            Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('更新错误!');window.history.go(-1);</script>");
        }
    }
}
