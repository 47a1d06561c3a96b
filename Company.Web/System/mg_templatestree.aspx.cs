/*
 * Lists template files under ../templates for four kinds (html, css, js and images) as HTML table
 * rows of three cells, each cell linking to an edit page. It also handles image uploads. Page_Load
 * builds one string per kind through Restrtemplatefile or Restrtemplatefileimg. Each of these
 * calls LoadTemplateFileDT, which scans the default folder and then, if given, the "path" query
 * folder, whose files replace same-named default entries. The shared templateCounter gives rows
 * ids that keep rising across all four scans in one request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using Microsoft.Win32;
using Company.COMM;

public partial class System_mg_templatestree : SystemPage
{
    /// <summary>
    /// Never reset between the four scans. If the html scan adds 5 rows, css row ids start at 6.
    /// </summary>
    private int templateCounter = 1;
    public string templatefile;
    public string templatecss;
    public string templatejs;
    public string templateimg;

    protected void Page_Load(object sender, EventArgs e)
    {

        templatefile = Restrtemplatefile("html");
        templatecss = Restrtemplatefile("css");
        templatejs = Restrtemplatefile("js");
        templateimg = Restrtemplatefileimg("img");

    }

    /// <summary>
    /// Emits three cells per table row and pads the last row with empty cells. For example, 4 files
    /// give cells 1 to 3, a row break, cell 4 and two blank cells. Exactly 3 files leave an empty
    /// final row, and 0 files give "&lt;tr&gt;&lt;/tr&gt;".
    /// </summary>
    public string Restrtemplatefile(string filetype)
    { 
        DataTable dt = LoadTemplateFileDT(filetype);

        string str = "<tr>\r\n";
        int numTd = 0;
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            numTd++;
            // The icon name follows the file type, for example images/css.gif. The link passes the
            // scanned folder and full file name to mg_templatesedit.aspx.
            str += "<td width=\"33%\" height=\"25\"><img src=\"images/"+filetype+".gif\" border=\"0\"  style=\"position:relative;top:5 px;height:16 px\">" + dt.Rows[i]["fullfilename"].ToString().Trim() + "&nbsp;&nbsp;<a href=\"mg_templatesedit.aspx?path=" + dt.Rows[i]["filepath"].ToString().Trim() + "&filename=" + dt.Rows[i]["fullfilename"].ToString().Trim() + "&filetype=" + filetype + "\" class=\"listmain\">编辑文件</a></td>\r\n";

            if ((i + 1) % 3 == 0)
            {
                str += "</tr>\r\n<tr>\r\n";
            }

        }
        // numTd equals the file count here, so padding brings it up to the next multiple of 3.
        while (numTd % 3 != 0)
        {
            str += "<td width=\"33%\"></td>\r\n";
            numTd++;

        }


        str += "</tr>\r\n";
        return str;
    
    
    }
    /// <summary>
    /// Same three-column layout as Restrtemplatefile, but with a fixed html.gif icon and links to
    /// mg_templatesimg.aspx.
    /// </summary>
    public string Restrtemplatefileimg(string filetype)
    {
        DataTable dt = LoadTemplateFileDT(filetype);

        string str = "<tr>\r\n";
        int numTd = 0;
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            numTd++;
            str += "<td width=\"33%\" height=\"25\"><img src=\"images/html.gif\" border=\"0\"  style=\"position:relative;top:5 px;height:16 px\">" + dt.Rows[i]["fullfilename"].ToString().Trim() + "&nbsp;&nbsp;<a href=\"mg_templatesimg.aspx?path=" + dt.Rows[i]["filepath"].ToString().Trim() + "&filename=" + dt.Rows[i]["fullfilename"].ToString().Trim() + "&filetype=" + filetype + "\" class=\"listmain\">编辑图片</a></td>\r\n";

            if ((i + 1) % 3 == 0)
            {
                str += "</tr>\r\n<tr>\r\n";
            }

        }
        while (numTd % 3 != 0)
        {
            str += "<td width=\"33%\"></td>\r\n";
            numTd++;

        }


        str += "</tr>\r\n";
        return str;


    }
    /// <summary>
    /// Builds a fresh table per file type. The id column is an integer while parentid holds text,
    /// starting as "0".
    /// </summary>
    private DataTable LoadTemplateFileDT(string filetype)
    {
        DataTable templateFileList = new DataTable("templatefilelist");
        templateFileList.Columns.Add("fullfilename", System.Type.GetType("System.String"));
        templateFileList.Columns.Add("filename", System.Type.GetType("System.String"));
        templateFileList.Columns.Add("id", System.Type.GetType("System.Int32"));
        templateFileList.Columns.Add("extension", System.Type.GetType("System.String"));
        templateFileList.Columns.Add("parentid", System.Type.GetType("System.String"));
        templateFileList.Columns.Add("filepath", System.Type.GetType("System.String"));
        templateFileList.Columns.Add("filedescription", System.Type.GetType("System.String"));
        string path = yiRequest.GetString2("path");
        // The html scan starts at the default root and recurses into its css and js folders, but
        // keeps only .html and .config files. The other types start in their own subfolder.
        if (filetype == "html")
        {
            CreateTemplateFileList(templateFileList, "default", false, filetype);
        }
        if (filetype == "css")
        {
            CreateTemplateFileList(templateFileList, "default/css", false, filetype);
        }
        if (filetype == "js")
        {
            CreateTemplateFileList(templateFileList, "default/js", false, filetype);
        }
        if (filetype == "img")
        {
             CreateTemplateFileList(templateFileList, "default/images", false, filetype);
        }
        // A second folder is scanned in replace mode, so same-named files repoint existing rows
        // instead of adding new ones. "default" in any letter case is skipped because it has
        // already been scanned.
        if (path != "" && path.ToLower() != "default")
        {
            CreateTemplateFileList(templateFileList, path, true, filetype);
        }
        foreach (DataRow drParent in templateFileList.Rows)
        {
            // Links rows by name prefix. A row named "list_page" gets the id of a row named "list"
            // as its parentid. The inequality check keeps a row from becoming its own parent.
            foreach (DataRow drChild in templateFileList.Select("filename like '" + drParent["filename"] + "_%%'"))
            {
                if (drParent["filename"].ToString() != drChild["filename"].ToString())
                {
                    drChild["parentid"] = drParent["id"].ToString();
                }
            }
        }
        return templateFileList;
    }
    /// <summary>
    /// Maps ..\templates\{path} and walks it recursively, joining subfolder names with a backslash.
    /// For example, a folder inside default/css gets filepath "default/css\sub". Matching files
    /// become rows according to filetype.
    /// </summary>
    private void CreateTemplateFileList(DataTable templateFileList, string path, bool resetList, string filetype)
    {
        DirectoryInfo diParent = new DirectoryInfo(HttpContext.Current.Server.MapPath("..\\templates\\" + @path));
        FileSystemInfo[] AllFiles = diParent.GetFileSystemInfos();
        foreach (FileSystemInfo fi in AllFiles)
        {
            if (fi != null)
            {
                // Any entry named exactly "images" is skipped at every level. This keeps the html
                // scan out of default/images, while the img scan, which starts inside that folder,
                // still sees its files.
                if (fi.Name == "images")
                {
                    continue;
                }
                if ((fi.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    // The recursion shares the table and counter, so nested files are numbered in
                    // walk order.
                    CreateTemplateFileList(templateFileList, path + "\\" + fi.Name, resetList, filetype);
                }
                else
                {
                    if (filetype == "html")
                    {
                        // Names are lowercased first, so ".HTML" and ".Config" also qualify.
                        if (fi.Name.ToLower().EndsWith(".html") || fi.Name.ToLower().EndsWith(".config"))
                        {
                            if (resetList)
                            {
                                // Replace mode matches on base name only, whatever the folder or
                                // extension. For example, default "index.html" plus
                                // "blue/index.html" leaves one row whose filepath becomes "blue",
                                // with its id and parentid kept.
                                DataRow[] dr = templateFileList.Select("filename='" + fi.Name.Substring(0, fi.Name.LastIndexOf(".")) + "'");
                                if (dr.Length != 0)
                                {
                                    dr[0]["filename"] = fi.Name.Substring(0, fi.Name.LastIndexOf("."));
                                    dr[0]["fullfilename"] = dr[0]["filename"] + fi.Extension.ToLower();
                                    dr[0]["extension"] = fi.Extension.ToLower();
                                    dr[0]["filepath"] = path;
                                    // continue moves on to the next entry, so a replaced file is
                                    // never added a second time.
                                    continue;
                                }
                            }
                            DataRow dr1 = templateFileList.NewRow();
                            dr1["id"] = templateCounter;
                            // The base name is the text before the last dot, so "page.list.html"
                            // gives "page.list".
                            dr1["filename"] = fi.Name.Substring(0, fi.Name.LastIndexOf("."));
                            dr1["fullfilename"] = dr1["filename"] + fi.Extension.ToLower();
                            dr1["extension"] = fi.Extension.ToLower();
                            dr1["parentid"] = "0";
                            dr1["filepath"] = path;
                            dr1["filedescription"] = "";
                            templateFileList.Rows.Add(dr1);
                            templateCounter++;
                        }
                    }
                    // The css test is a plain suffix check on the lowercased name, applied in
                    // every folder the walk reaches.
                    if ((filetype == "css") && (fi.Name.ToLower().EndsWith("css")))
                    {
                        if (resetList)
                        {
                            DataRow[] dr = templateFileList.Select("filename='" + fi.Name.Substring(0, fi.Name.LastIndexOf(".")) + "'");
                            if (dr.Length != 0)
                            {
                                dr[0]["filename"] = fi.Name.Substring(0, fi.Name.LastIndexOf("."));
                                dr[0]["fullfilename"] = dr[0]["filename"] + fi.Extension.ToLower();
                                dr[0]["extension"] = fi.Extension.ToLower();
                                dr[0]["filepath"] = path;
                                continue;
                            }
                        }
                        DataRow dr1 = templateFileList.NewRow();
                        dr1["id"] = templateCounter;
                        dr1["filename"] = fi.Name.Substring(0, fi.Name.LastIndexOf("."));
                        dr1["fullfilename"] = dr1["filename"] + fi.Extension.ToLower();
                        dr1["extension"] = fi.Extension.ToLower();
                        dr1["parentid"] = "0";
                        dr1["filepath"] = path;
                        dr1["filedescription"] = "";
                        templateFileList.Rows.Add(dr1);
                        templateCounter++;
                    }
                    if ((filetype == "js") && (fi.Name.ToLower().EndsWith("js")))
                    {
                        if (resetList)
                        {
                            DataRow[] dr = templateFileList.Select("filename='" + fi.Name.Substring(0, fi.Name.LastIndexOf(".")) + "'");
                            if (dr.Length != 0)
                            {
                                dr[0]["filename"] = fi.Name.Substring(0, fi.Name.LastIndexOf("."));
                                dr[0]["fullfilename"] = dr[0]["filename"] + fi.Extension.ToLower();
                                dr[0]["extension"] = fi.Extension.ToLower();
                                dr[0]["filepath"] = path;
                                continue;
                            }
                        }
                        DataRow dr1 = templateFileList.NewRow();
                        dr1["id"] = templateCounter;
                        dr1["filename"] = fi.Name.Substring(0, fi.Name.LastIndexOf("."));
                        dr1["fullfilename"] = dr1["filename"] + fi.Extension.ToLower();
                        dr1["extension"] = fi.Extension.ToLower();
                        dr1["parentid"] = "0";
                        dr1["filepath"] = path;
                        dr1["filedescription"] = "";
                        templateFileList.Rows.Add(dr1);
                        templateCounter++;
                    }
                    if ((filetype == "img"))
                    {
                        // The image scan keeps only names ending in jpg or gif, in any letter
                        // case.
                        if (fi.Name.ToLower().EndsWith("jpg") || fi.Name.ToLower().EndsWith("gif"))
                        {
                            if (resetList)
                            {
                                DataRow[] dr = templateFileList.Select("filename='" + fi.Name.Substring(0, fi.Name.LastIndexOf(".")) + "'");
                                if (dr.Length != 0)
                                {
                                    dr[0]["filename"] = fi.Name.Substring(0, fi.Name.LastIndexOf("."));
                                    dr[0]["fullfilename"] = dr[0]["filename"] + fi.Extension.ToLower();
                                    dr[0]["extension"] = fi.Extension.ToLower();
                                    dr[0]["filepath"] = path;
                                    continue;
                                }
                            }
                            DataRow dr1 = templateFileList.NewRow();
                            dr1["id"] = templateCounter;
                            dr1["filename"] = fi.Name.Substring(0, fi.Name.LastIndexOf("."));
                            dr1["fullfilename"] = dr1["filename"] + fi.Extension.ToLower();
                            dr1["extension"] = fi.Extension.ToLower();
                            dr1["parentid"] = "0";
                            dr1["filepath"] = path;
                            dr1["filedescription"] = "";
                            templateFileList.Rows.Add(dr1);
                            templateCounter++;
                        }
                    }
                }
            }
        }  
    }

    /// <summary>
    /// Requires the "editor" permission, then saves the uploaded file under
    /// templates/default/images. A non-empty return value counts as success and reloads the page.
    /// An empty return, or no file chosen, shows the upload failure alert.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (comm.CheckHandPower("editor") == false)
        {
            RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有修改操作权限!");
            return;

        }
        string str = "";
        if (!fluimg.HasFile)
        {
            str = "";
        }
        else
        {
            str = Uploadimg.FillUploadimg(fluimg, "templates/default/images");
        }
        if (str != "")
        {
            RegisterStartupScript("page", "window.location.href=window.location.href;", "成功执行");
        }
        else
        {
            Page.ClientScript.RegisterStartupScript(this.GetType(), "warning", "<script language='javascript'>alert('上传失败!');window.history.go(-1);</script>");
        }

     }

}
