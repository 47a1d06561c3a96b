/*
 * Lets an editor view and overwrite a text template under the templates folder, or restore it from
 * a default backup copy. Page_Load builds the target path from the path and filename query values
 * and redirects to the tree page if path is empty or the file lies outside templates. On the first
 * load it shows the file's UTF-8 text in the editor box. Both buttons re-read the query, check
 * editor rights, recheck the folder boundary with IsInsideFolder and rewrite the file in full.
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
public partial class System_mg_templatesedit : SystemPage
{
    /// <summary>
    /// This holds a virtual path after Page_Load, and the button handlers replace it with a
    /// physical path.
    /// </summary>
    public string filenamefullpath;
    public string path;
    public string filename;
    protected void Page_Load(object sender, EventArgs e)
    {        
        path = yiRequest.GetString2("path");
        if (path == "")
        {
            Response.Redirect("mg_templatestree.aspx");
            return;
        }
        filename = yiRequest.GetString2("filename");
        // For example, path "default/css" and filename "a.css" give
        // "../templates/default/css/a.css".
        filenamefullpath = "../templates/"+path+"/"+filename;
        if (!Page.IsPostBack)
        {
            // The boundary check and the file read run only on the first GET. Postbacks skip them,
            // and each handler does its own check.
            if (!IsInsideFolder(Server.MapPath(filenamefullpath), Server.MapPath("../templates/")))
            {
                Response.Redirect("mg_templatestree.aspx");
                return;
            }
            using (System.IO.StreamReader sr = new System.IO.StreamReader(Server.MapPath(filenamefullpath), System.Text.Encoding.UTF8))
            {
                templatenew.Text = sr.ReadToEnd();
                sr.Close();
            }

        }

 
    }
    protected void btedit_Click(object sender, EventArgs e)
    {
        if (comm.CheckHandPower("editor") == false)
        {
            RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有修改操作权限!");
            return;
        }

        string path = yiRequest.GetString2("path");
        string filename = yiRequest.GetString2("filename");
        // The query is read again instead of using the fields, so the check below covers exactly
        // the path that gets written.
        filenamefullpath = Server.MapPath("../templates/" + path + "/" + filename);
        if (!IsInsideFolder(filenamefullpath, Server.MapPath("../templates/")))
        {
            Response.Redirect("mg_templatestree.aspx");
            return;
        }
        // FileMode.Create truncates an existing file, so the old content is replaced and no old
        // bytes are left at the end.
        using (System.IO.FileStream sr = new System.IO.FileStream(filenamefullpath, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite))
        {
            byte[] bit = System.Text.Encoding.UTF8.GetBytes(templatenew.Text);
            sr.Write(bit, 0, bit.Length);
            sr.Close();
        }
        RegisterStartupScript("page", "window.location.href='mg_templatestree.aspx';", "成功执行");
    }
    protected void btbackup_Click(object sender, EventArgs e)
    {
        if (comm.CheckHandPower("editor") == false)
        {
            RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有修改操作权限!");
            return;
        }
        string path = yiRequest.GetString2("path");
        string filename = yiRequest.GetString2("filename");
        // filetype selects the backup subfolder: "css" and "js" have their own folders, and any
        // other value reads from the backupdefault root.
        string filetype = yiRequest.GetString2("filetype");
        filenamefullpath = Server.MapPath("../templates/" + path + "/" + filename);
        string backupfile;
        if (filetype == "css")
        {
            backupfile = HttpContext.Current.Server.MapPath("../templates/backupdefault/css/" + filename);
        }
        else if (filetype == "js")
        {
            backupfile = HttpContext.Current.Server.MapPath("../templates/backupdefault/js/" + filename);
        }
        else
        {
            backupfile = HttpContext.Current.Server.MapPath("../templates/backupdefault/" + filename);
        }
        // Both the target and the backup source must resolve inside their own folders before
        // anything is overwritten.
        if (!IsInsideFolder(filenamefullpath, Server.MapPath("../templates/")) || !IsInsideFolder(backupfile, Server.MapPath("../templates/backupdefault/")))
        {
            Response.Redirect("mg_templatestree.aspx");
            return;
        }
        using (System.IO.FileStream sr = new System.IO.FileStream(filenamefullpath, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite))
        {
            // The backup text is read through conn.ReadFile and re-encoded as UTF-8 before it
            // replaces the template.
            byte[] bit = System.Text.Encoding.UTF8.GetBytes(new Company.COMM.conn().ReadFile(backupfile));
            sr.Write(bit, 0, bit.Length);
            sr.Close();
        }
        RegisterStartupScript("page", "window.location.href=window.location.href;", "成功执行");
    }
    /// <summary>
    /// GetFullPath collapses ".." segments before the prefix test. The root is given exactly one
    /// trailing separator, so with a base of "C:\site\templates" the path
    /// "C:\site\templatesX\a.css" fails while "C:\site\templates\a.css" passes. The comparison
    /// ignores case.
    /// </summary>
    private static bool IsInsideFolder(string fullPath, string baseFolder)
    {
        string full = System.IO.Path.GetFullPath(fullPath);
        string root = System.IO.Path.GetFullPath(baseFolder).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
        return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }
}
