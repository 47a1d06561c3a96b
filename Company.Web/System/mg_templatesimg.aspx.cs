/*
 * Lets an editor replace an image under the templates folder and restore it from a backup copy. On
 * the first load it clears the temp image folder and writes a 200x200 thumbnail of the chosen
 * image there under a random name. It exposes that thumbnail as an img tag in templateimg and
 * shows the restore button only according to the backup check. The upload and restore handlers
 * check editor rights, then rebuild the paths from the path and filename query values and confirm
 * they stay under templates.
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
using FredCK.FCKeditorV2;
public partial class System_mg_templatesimg : SystemPage
{
    /// <summary>
    /// This holds the img markup for the thumbnail. It is set only on the first load.
    /// </summary>
    public string templateimg;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            //先删除所有文件
            string tempfolder = HttpContext.Current.Server.MapPath("../") + "System/tempimg";
            Company.COMM.handfile.DeFile(tempfolder);

            // A random file name per load keeps the new thumbnail from reusing the name of a
            // cached older one.
            string path = Company.COMM.RandomCreator.CreateRandomByDateTime();
            string thumbpath = HttpContext.Current.Server.MapPath("../") + "System/tempimg/" + path + ".jpg";
            string imagepath = HttpContext.Current.Server.MapPath(this.RestrImgUrl());
            // If the requested image resolves outside templates, the page redirects before any
            // thumbnail is made.
            if (!IsInsideFolder(imagepath, HttpContext.Current.Server.MapPath("../") + "templates"))
            {
                Response.Redirect("mg_templatestree.aspx");
                return;
            }
           

            Company.COMM.handimg.MakeThumbnail(imagepath, thumbpath, 200, 200);

            templateimg = "<img src=\"../System/tempimg/" + path + ".jpg\" />";


            //备份文件
            string filename = Company.COMM.yiRequest.GetString2("filename");
            // Only the images backup folder is consulted, whatever the path query value is.
            if (Company.COMM.handfile.BoolFile(filename,HttpContext.Current.Server.MapPath("../")+"templates/backupdefault/images"))
            {
              btbackup.Visible=true;
            }
            else 
            {
              btbackup.Visible = false;
            }
        }

    }
    /// <summary>
    /// 绑定路径
    /// </summary>
    /// <returns></returns>
    public string RestrImgUrl()
    {
        // This builds the virtual path of the image being edited. Page_Load maps it to disk for
        // the boundary check and the thumbnail source.
        string path = Company.COMM.yiRequest.GetString2("path");
        string filename = Company.COMM.yiRequest.GetString2("filename");
        return "../templates/" + path + "/" + filename;
    }

    protected void btedit_Click(object sender, EventArgs e)
    {
        if (comm.CheckHandPower("editor") == false)
        {
            RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有修改操作权限!");
            return;
        }
        string path = Company.COMM.yiRequest.GetString2("path");
        string filename = Company.COMM.yiRequest.GetString2("filename");

        // A path outside templates makes the handler return with no message.
        if (!IsInsideFolder(HttpContext.Current.Server.MapPath("../") + "templates/" + path + "/" + filename, HttpContext.Current.Server.MapPath("../") + "templates"))
        {
            return;
        }

        // Without a chosen file the page still reports success, but nothing is changed.
        if (fluimg.HasFile == true)
        {
            Company.COMM.Uploadimg.FillNameUploadimg(fluimg, "templates/"+path, filename);
        }

        RegisterStartupScript("page", "window.location.href=window.location.href;", "成功执行");
    }
    protected void btbackup_Click(object sender, EventArgs e)
    {

        if (comm.CheckHandPower("editor") == false)
        {
            RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有修改操作权限!");
            return;
        }
        string filename = Company.COMM.yiRequest.GetString2("filename");
        string path = Company.COMM.yiRequest.GetString2("path");

        // No separator follows "backup", so path "default/images" and filename "a.jpg" give
        // "templates/backupdefault/images/a.jpg", the same folder that Page_Load checks.
        string backup_FileName = HttpContext.Current.Server.MapPath("../") + "templates/backup" + path + "/" + filename;
        string normal_FileName = HttpContext.Current.Server.MapPath("../") + "templates/" + path + "/" + filename;
        string templates_Folder = HttpContext.Current.Server.MapPath("../") + "templates";
        if (!IsInsideFolder(backup_FileName, templates_Folder) || !IsInsideFolder(normal_FileName, templates_Folder))
        {
            return;
        }
        try
        {
            // Both files must already exist. If either is missing, the handler returns silently
            // and neither file changes.
            if (!System.IO.File.Exists(backup_FileName))
            {
                return;
            }
            if (!System.IO.File.Exists(normal_FileName))
            {
                return;
            }
            // The final true argument overwrites the current image with the backup copy.
            System.IO.File.Copy(backup_FileName, normal_FileName, true);
        }
        catch (Exception)
        {
            Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('更新错误!');window.history.go(-1);</script>");
            return;
        }
        


        RegisterStartupScript("page", "window.location.href=window.location.href;", "成功执行");
    }
    private static bool IsInsideFolder(string fullPath, string baseFolder)
    {
        string full = System.IO.Path.GetFullPath(fullPath);
        string root = System.IO.Path.GetFullPath(baseFolder).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
        return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }
}
