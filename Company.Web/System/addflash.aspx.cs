/*
 * Edits slideshow images and their target addresses, either for the site-wide default slideshow
 * (type=1) or for one item's slideshow (id). Page_Load fills strDefaultFlash with HTML rows, each
 * holding a file box and an address box prefilled from stored comma-separated lists, and sets
 * strFlashType for the markup to render. BtnSubmit_Click saves each upload under a generated name
 * in a FlashImg folder one level up. It appends those names to the stored list, rebuilds the
 * address list from every posted "Link" box, and writes both through DefaultFlash.upDefaultFlash
 * or Item.upItemFlash. Stored lists end with a comma, so loops stop one short of the split length.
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
using Company.BLL;
using Company.COMM;
using Company.Templates;


public partial class System_addflash : SystemPage
{
    /// <summary>
    /// Both fields are public so the page markup can emit them.
    /// </summary>
    public string strDefaultFlash;
    public string strFlashType;

    protected void Page_Load(object sender, EventArgs e)
    {


        // Only type 1 loads the default slideshow. The navigation-type selector is hidden because
        // no type is chosen for it.
        if (yiRequest.GetInt("type", 0) != 0 && yiRequest.GetInt("type", 0) == 1)
        {
            navtype.Visible = false;

            DataTable dtDefaultFlash = new Company.BLL.DefaultFlash().GetDefaultFlash();
            // Stored lists end with a comma. For example, "a.jpg,b.png," splits into three parts,
            // so the loop below builds two rows. The address list is read at the same index and
            // needs at least as many entries.
            string[] strUrl = dtDefaultFlash.Rows[0]["DefaultFlashUrl"].ToString().Split(',');
            string[] strLinkUrl = dtDefaultFlash.Rows[0]["DefaultFlashLink"].ToString().Split(',');
            for (int i = 0; i < strUrl.Length - 1; i++)
            {
                strDefaultFlash = strDefaultFlash + "图片地址：<input name=\"File\" type=\"file\" class=\"FileUpStyle\" id=\"File1\" value=\"" + strUrl[i].Trim() + "\"/>&nbsp;&nbsp;<label id=\"Linkname\">链接地址：</label>";
                strDefaultFlash = strDefaultFlash + "<input name=\"Link\" type=\"text\" maxlength=\"20\" class=\"inputtext\"  size=\"20\" value=\"" + strLinkUrl[i].Trim() + "\"/>";
                strDefaultFlash = strDefaultFlash + "<input name=\"button1\" id=\"button1\" type=\"button\" value=\"增加上传文件\" onclick=\"addFile()\" style=\"border-right: #6699cc 1px solid; border-top: #6699cc 1px solid; font-size: 9pt; border-left: #6699cc 1px solid; width: 100px; border-bottom: #6699cc 1px solid;\">";
                strDefaultFlash = strDefaultFlash + "<br />";
            }
        }
        // When both type and id are present, the item's rows are appended after the default rows
        // in the same string.
        if (yiRequest.GetInt("id", 0) != 0)
        {
            // Each line here calls GetItemById again for the same item.
            if (new Company.BLL.Item().GetItemById(yiRequest.GetInt("id", 0)).Rows[0]["FlashUrl"].ToString() != "")
            {
                string[] strUrl = new Company.BLL.Item().GetItemById(yiRequest.GetInt("id", 0)).Rows[0]["FlashUrl"].ToString().Split(',');
                string[] strLinkUrl = new Company.BLL.Item().GetItemById(yiRequest.GetInt("id", 0)).Rows[0]["FlashLink"].ToString().Split(',');
                strFlashType = new Company.BLL.Item().GetItemById(yiRequest.GetInt("id", 0)).Rows[0]["FlashType"].ToString().Trim();
                // The same trailing-comma rule as the default list applies, so the final empty
                // part gets no row.
                for (int i = 0; i < strUrl.Length - 1; i++)
                {
                    strDefaultFlash = strDefaultFlash + "图片地址：<input name=\"File\" type=\"file\" class=\"FileUpStyle\" id=\"File1\" value=\"" + strUrl[i].Trim() + "\"/>&nbsp;&nbsp;<label id=\"Linkname\">链接地址：</label>";
                    strDefaultFlash = strDefaultFlash + "<input name=\"Link\" type=\"text\" maxlength=\"20\" class=\"inputtext\"  size=\"20\" value=\"" + strLinkUrl[i].Trim() + "\"/>";
                    strDefaultFlash = strDefaultFlash + "<input name=\"button1\" id=\"button1\" type=\"button\" value=\"增加上传文件\" onclick=\"addFile()\" style=\"border-right: #6699cc 1px solid; border-top: #6699cc 1px solid; font-size: 9pt; border-left: #6699cc 1px solid; width: 100px; border-bottom: #6699cc 1px solid;\">";
                    strDefaultFlash = strDefaultFlash + "<br />";
                }

            }
            else
            {
                // An item with no stored images gets one empty row whose address box carries a
                // preset value.
                strDefaultFlash = strDefaultFlash + "图片地址：<input name=\"File\" type=\"file\" class=\"FileUpStyle\" id=\"File1\"/>&nbsp;&nbsp;<label id=\"Linkname\">链接地址：</label>";
                strDefaultFlash = strDefaultFlash + "<input name=\"Link\" type=\"text\" maxlength=\"20\" class=\"inputtext\"  size=\"20\" value=\"http://www.zenvavan.example\"/>";
                strDefaultFlash = strDefaultFlash + "<input name=\"button1\" id=\"button1\" type=\"button\" value=\"增加上传文件\" onclick=\"addFile()\" style=\"border-right: #6699cc 1px solid; border-top: #6699cc 1px solid; font-size: 9pt; border-left: #6699cc 1px solid; width: 100px; border-bottom: #6699cc 1px solid;\">";
                strDefaultFlash = strDefaultFlash + "<br />";
            }
        }

    }
    protected void BtnSubmit_Click(object sender, EventArgs e)
    {

        // Any non-zero type takes this branch, but only type 1 saves anything. Other values end
        // without writing after the permission check.
        if (yiRequest.GetInt("type", 0) != 0)
        {
            if (!comm.CheckHandPower("editor"))
            {
                RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有修改操作权限!");
                return;
            }
            //更新数据库

            string PicUrl = "";


            DataTable dtDefaultFlash = new Company.BLL.DefaultFlash().GetDefaultFlash();
            // The stored list is the base and new uploads are appended, so existing entries are
            // never removed here.
            PicUrl = dtDefaultFlash.Rows[0]["DefaultFlashUrl"].ToString().Trim();

            if (yiRequest.GetInt("type", 0) == 1)
            {
                HttpFileCollection uploadedFiles = System.Web.HttpContext.Current.Request.Files;
                for (int i = 0; i < uploadedFiles.Count; i++)
                {
                    // Keeps only the part after the last backslash, so a full client path like
                    // C:\pics\a.jpg becomes a.jpg. File boxes left empty give "" and are skipped.
                    string filename = uploadedFiles[i].FileName.Substring(uploadedFiles[i].FileName.LastIndexOf("\\") + 1);
                    if (filename != "")
                    {
                        // The loop index is appended so files saved in the same request get
                        // distinct names even if the date-time value repeats.
                        string name = RandomCreator.CreateRandomByDateTime() + i.ToString();
                        string extension = Path.GetExtension(filename);
                        // The first disallowed extension ends the request. Files saved earlier in
                        // the loop remain on disk, and no list is written.
                        if (!IsFlashFile(extension))
                        {
                            this.Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('上传文件格式超出限制范围!');window.history.go(-1);</script>");
                            return;
                        }
                        string savePath = "FlashImg";

                        //判断文件夹是否创建
                        if (!Directory.Exists(System.Web.HttpContext.Current.Server.MapPath(@"..\") + @"\" + savePath))
                        {
                            Directory.CreateDirectory(System.Web.HttpContext.Current.Server.MapPath(@"..\") + @"\" + savePath);
                        }

                        uploadedFiles[i].SaveAs(Server.MapPath(@"..\\FlashImg\" + name + extension));
                        // Each new name is added with a trailing comma to keep the "a.jpg,b.png,"
                        // format that the loops rely on.
                        PicUrl = PicUrl + name + extension + ",";
                    }
                }


                string strLinkUrl = "";
                // GetValues returns every posted "Link" box in page order. Position k pairs with
                // position k in the image list.
                string[] strLinkArr = Request.Form.GetValues("Link");
                for (int k = 0; k < strLinkArr.Length; k++)
                {
                    strLinkUrl = strLinkUrl + strLinkArr[k].Trim() + ",";
                }
                Company.BLL.DefaultFlash bll = new Company.BLL.DefaultFlash();
                int ret = -1;
                //更新
                ret = int.Parse(bll.upDefaultFlash(PicUrl, strLinkUrl).Trim());
                //跳转

                if (ret > 0)
                {
                    RegisterStartupScript("page", "window.location.href='flashlist.aspx';", "成功执行");
                    return;
                }
                else
                {
                    this.Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('更新错误!');window.history.go(-1);</script>");
                    return;
                }
            }
        }
        else
        {

            if (!comm.CheckHandPower("editor"))
            {
                RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有修改操作权限!");
                return;
            }
            //更新数据库



            HttpFileCollection uploadedFiles = System.Web.HttpContext.Current.Request.Files;
            string PicUrl = "";
            // The item's current image list is the base that new uploads are appended to.
            PicUrl = new Company.BLL.Item().GetItemById(yiRequest.GetInt("id", 0)).Rows[0]["FlashUrl"].ToString().Trim();

            for (int i = 0; i < uploadedFiles.Count; i++)
            {
                string filename = uploadedFiles[i].FileName.Substring(uploadedFiles[i].FileName.LastIndexOf("\\") + 1);
                if (filename != "")
                {
                    // Unlike the default branch, no index is appended, so names in one request
                    // rely on the generator alone.
                    string name = RandomCreator.CreateRandomByDateTime();
                    string extension = Path.GetExtension(filename);
                    if (!IsFlashFile(extension))
                    {
                        this.Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('上传文件格式超出限制范围!');window.history.go(-1);</script>");
                        return;
                    }
                    string savePath = "FlashImg";

                    //判断文件夹是否创建
                    if (!Directory.Exists(System.Web.HttpContext.Current.Server.MapPath(@"..\") + @"\" + savePath))
                    {
                        Directory.CreateDirectory(System.Web.HttpContext.Current.Server.MapPath(@"..\") + @"\" + savePath);
                    }


                    uploadedFiles[i].SaveAs(Server.MapPath(@"..\\FlashImg\" + name + extension));
                    PicUrl = PicUrl + name + extension + ",";

                }
            }

            string strLinkUrl = "";
            string[] strLinkArr = Request.Form.GetValues("Link");
            for (int k = 0; k < strLinkArr.Length; k++)
            {
                strLinkUrl = strLinkUrl + strLinkArr[k].Trim() + ",";
            }

            // The posted "nav" value becomes the item's slideshow type through int.Parse.
            string type = yiRequest.GetString2("nav");
            int id = yiRequest.GetInt("id", 0);
            Company.BLL.Item bll = new Company.BLL.Item();
            int ret = -1;
            //更新
            ret = int.Parse(bll.upItemFlash(id, int.Parse(type.Trim()), PicUrl, strLinkUrl).Trim());
            //跳转

            if (ret > 0)
            {
                RegisterStartupScript("page", "window.location.href='flashlist.aspx';", "成功执行");
            }
            else
            {
                this.Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('更新错误!');window.history.go(-1);</script>");
            }


        }

    }

    /// <summary>
    /// 幻灯片只收图片与Flash动画
    /// </summary>
    private static bool IsFlashFile(string extension)
    {
        // The comparison ignores case, so ".JPG" passes. A file without an extension gives "" and
        // is refused.
        return Array.IndexOf(new string[] { ".jpg", ".jpeg", ".gif", ".png", ".bmp", ".swf" }, extension.ToLowerInvariant()) >= 0;
    }
}
