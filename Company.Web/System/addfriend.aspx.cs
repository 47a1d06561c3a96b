/*
 * Adds or edits a friend link. With an id in the query string, the first load fills the form from
 * that record. On submit, posted image files are saved under UploadImg with generated names and
 * the address is checked against a URL pattern. The record is then updated (needs the editor
 * right) or inserted (needs the add right). A positive result sends the browser to
 * friendlinklist.aspx; any other result, or an exception during upload, shows an alert and steps
 * back in history.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using Company.COMM;
using Company.BLL;

public partial class System_addfriend : SystemPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only on the first request, so a postback keeps what the user typed instead of reloading
        // the record.
        if (!IsPostBack)
        {
            // An id of 0 means a new link, and the form stays empty.
            if (yiRequest.GetInt("id", 0) != 0)
            {
                int FriendLinkId = yiRequest.GetInt("id", 0);
                BindFriendLink(FriendLinkId);
            } 
        }
    }
    /// <summary>
    /// One instance per page object, shared by loading, the upload fallback and the save.
    /// </summary>
    FriendLink bllfriendlink = new FriendLink();

    #region 绑定数据
    /// <summary>
    /// 绑定列表
    /// </summary>
    public void BindFriendLink(int FriendLinkId)
    {
        // Expects the record to exist: row 0 is read without a count check, so an unknown id
        // throws.
        DataTable dt = bllfriendlink.GetFriendLinkById(FriendLinkId);
        rblLinkType.SelectedValue = dt.Rows[0]["LinkType"].ToString().Trim();
        txtLinkAddress.Text = dt.Rows[0]["LinkAddress"].ToString().Trim();
        txtExplain.Text = dt.Rows[0]["Explain"].ToString().Trim();
        txtGadation.Text = dt.Rows[0]["Gadation"].ToString().Trim();
        txtLinkName.Text = dt.Rows[0]["LinkName"].ToString().Trim();
    }
    #endregion
    
    protected void BtnSubmit_Click(object sender, EventArgs e)
    {
        int Flag = -1;
        string LinkInfoPic = "";
        try
        {
            // Walks every posted file, not one control; if several images are posted, the last
            // saved name is the one stored.
            HttpFileCollection uploadFiles = HttpContext.Current.Request.Files;
            for (int i = 0; i < uploadFiles.Count; i++)
            {
                // Keeps only the part after the last backslash, since a full client path may be
                // sent; for example C:\pics\logo.png becomes logo.png.
                string fName = uploadFiles[i].FileName.Substring(uploadFiles[i].FileName.LastIndexOf("\\") + 1);
                if (fName != "" && IsImageFile(fName))
                {
                    // The loop index is appended so two files named in the same moment still
                    // differ.
                    string newname = RandomCreator.CreateRandomByDateTime() + i.ToString();
                    // Includes the dot, e.g. ".png"; IsImageFile already ensured the name has one.
                    string extension = fName.Substring(fName.LastIndexOf("."));
                    string savePath = "UploadImg";
                    // Creates the UploadImg folder one level above this page's folder the first
                    // time it is needed.
                    if (!Directory.Exists(this.Server.MapPath("..\\") + "\\" + savePath))
                    {
                        Directory.CreateDirectory(this.Server.MapPath("..\\") + "\\" + savePath);
                    }
                    uploadFiles[i].SaveAs(Server.MapPath("..\\\\UploadImg\\" + newname + extension));
                    LinkInfoPic = newname + extension;
                }
                else
                {
                    // For an empty or non-image entry while editing, the stored picture name is
                    // reloaded, so an edit without an upload keeps the current picture; when
                    // adding, it stays empty.
                    if (yiRequest.GetInt("id", 0) != 0)
                    {
                        DataTable dt = bllfriendlink.GetFriendLinkById(int.Parse(Request["id"].Trim()));
                        LinkInfoPic = dt.Rows[0]["LinkInfo"].ToString().Trim();
                    }
                }
            }
        }
        catch
        {
            // Any exception in the upload loop ends the request before anything is saved to the
            // database.
            Page.ClientScript.RegisterStartupScript(this.GetType(), "warning", "<script language='javascript'>alert('更新错误!');window.history.go(-1);</script>");
            return;
        }

        bool exeTrue = true;
        Regex RegexObj = new Regex(@"(http(s)?://([\w-]+\.)+[A-Za-z0-9]+(/[A-Za-z0-9] ./?%&=]*)?)", RegexOptions.IgnoreCase);
        if (!RegexObj.IsMatch(txtLinkAddress.Text.Trim()))
        {
            exeTrue = false;
            Page.ClientScript.RegisterStartupScript(this.GetType(), "warning", "<script language='javascript'>alert('地址格式必须为网址!');window.history.go(-1);</script>");
        }
        if (exeTrue)
        {
            // The link type and order fields must hold integers for int.Parse to succeed.
            int LinkType = int.Parse(rblLinkType.SelectedValue.Trim());
            string LinkAddress = txtLinkAddress.Text.Trim();
            string Explain = txtExplain.Text.Trim();
            int Gadation = int.Parse(txtGadation.Text.Trim());
            string LinkName = txtLinkName.Text.Trim();
            if (yiRequest.GetInt("id", 0) != 0)
            {
                // Editing needs the editor right; adding, in the else branch, needs the add right.
                if (!comm.CheckHandPower("editor"))
                {
                    RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有修改操作权限!");
                    return;
                }
                int FriendLinkId = yiRequest.GetInt("id", 0);
                // Update and insert both return text whose trimmed integer value above zero means
                // success.
                Flag = int.Parse(bllfriendlink.UpFriendLink(FriendLinkId, LinkType, LinkAddress, LinkInfoPic, Explain, Gadation, LinkName).Trim());
            }
            else
            {
                if (!comm.CheckHandPower("add"))
                {
                    RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有添加操作权限!");
                    return;
                }
                Flag = int.Parse(bllfriendlink.InsFriendLink(LinkType, LinkAddress, LinkInfoPic, Explain, Gadation, LinkName).Trim());
            }
            if (Flag > 0)
            {
                RegisterStartupScript("page", "window.location.href='friendlinklist.aspx';", "成功执行");
            }
            else
            {
                Page.ClientScript.RegisterStartupScript(this.GetType(), "warning", "<script language='javascript'>alert('更新错误!');window.history.go(-1);</script>");
            }
        }
    }

    /// <summary>
    /// Only these five extensions pass, compared in lower case, so ".PNG" is accepted and ".webp"
    /// is not.
    /// </summary>
    private static bool IsImageFile(string fileName)
    {
        string ext = Path.GetExtension(fileName).ToLowerInvariant();
        return ext == ".jpg" || ext == ".jpeg" || ext == ".gif" || ext == ".png" || ext == ".bmp";
    }
}
