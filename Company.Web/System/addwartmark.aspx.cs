/*
 * Edits the image upload and watermark settings. Every load reads the stored watermark row and
 * draws a three-by-three grid of radio buttons with the saved position checked. On submit, after
 * the editor right check, an uploaded watermark image is saved under UploadImg, or else the stored
 * image name is kept. The posted fields are then read by name, joined into one pipe-separated line
 * and passed to HandEditXml, and the page reloads itself.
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
using System.IO;
using Company.Templates;

public partial class System_addwartmark : SystemPage
{
    /// <summary>
    /// Runs on postbacks too, so the grid is always redrawn with the stored position checked.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        int location;
        // If the stored location is not a number, TryParse yields 0, which matches no cell, so no
        // radio is checked.
        int.TryParse(new comm().GetWartMark().Rows[0]["WatemarkLocation"].ToString().Trim(), out location);
        LoadPosition(location);
    }

    #region 布局生成
    /// <summary>
    /// Builds the grid as raw HTML in the position control. Positions run 1 to 9 row by row, left
    /// to right: 1 is top left, 5 the centre, 9 bottom right.
    /// </summary>
    public void LoadPosition(int selectid)
    {
        position.Text = "<table width=\"256\" height=\"207\" border=\"0\" background=\"images/flower.jpg\">";
        for (int i = 1; i < 10; i++)
        {
            string PositionTitle = "";
            switch (i)
            {
                case 1:
                    PositionTitle = "左上";
                    break;
                case 2:
                    PositionTitle = "中上";
                    break;
                case 3:
                    PositionTitle = "右上";
                    break;
                case 4:
                    PositionTitle = "左中";
                    break;
                case 5:
                    PositionTitle = "中央";
                    break;
                case 6:
                    PositionTitle = "右中";
                    break;
                case 7:
                    PositionTitle = "左下";
                    break;
                case 8:
                    PositionTitle = "中下";
                    break;
                case 9:
                    PositionTitle = "右下";
                    break;
            }
            // A row opens before positions 1, 4 and 7 (i % 3 == 1) and closes after 3, 6 and 9 (i
            // % 3 == 0), giving three rows of three cells.
            if (i % 3 == 1)
            {
                position.Text += "<tr>";
            }
            // All nine radios share one name, so only the checked value is posted as
            // txtWatemarkLocation; only the cell equal to selectid gets the checked attribute.
            position.Text += (selectid != i ? "<td width=\"33%\" align=\"center\" style=\"vertical-align:middle;\"><input type=\"radio\" id=\"txtWatemarkLocation\" name=\"txtWatemarkLocation\" value=\"" + i + "\" ><b>" + PositionTitle + "</b></td>" : "<td width=\"33%\" align=\"center\" style=\"vertical-align:middle;\"><input type=\"radio\" id=\"txtWatemarkLocation\" name=\"txtWatemarkLocation\" value=\"" + i + "\" checked><b>" + PositionTitle + "</b></td>");
            if (i % 3 == 0) 
            {
                position.Text += "</tr>"; 
            }
        }
        position.Text += "</table>";
    }
    #endregion
    #region 提交事件

    protected void BtnSubmit_Click(object sender, EventArgs e)
    {
        if (!comm.CheckHandPower("editor"))
        {
            RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有修改操作权限!");
            return;
        }

        string txtWatemarkImgUrl = "";
        try
        {
            HttpFileCollection uploadFiles = HttpContext.Current.Request.Files;
            // Each posted file is handled in turn, and the last one decides the stored image name.
            for (int i = 0; i < uploadFiles.Count; i++)
            {
                string fName = uploadFiles[i].FileName.Substring(uploadFiles[i].FileName.LastIndexOf("\\") + 1);
                if (fName != "" && IsImageFile(fName))
                {
                    // The index suffix keeps names distinct when several files are saved in the
                    // same moment.
                    string newname = RandomCreator.CreateRandomByDateTime() + i.ToString();
                    string extension = fName.Substring(fName.LastIndexOf("."));
                    string savePath = "UploadImg";
                    if (!Directory.Exists(Context.Server.MapPath("..\\") + "\\" + savePath))
                    {
                        Directory.CreateDirectory(Context.Server.MapPath("..\\") + "\\" + savePath);
                    }
                    uploadFiles[i].SaveAs(Server.MapPath("..\\\\UploadImg\\" + newname + extension));
                    txtWatemarkImgUrl = newname + extension;
                }
                else
                {
                    // An empty or non-image entry falls back to the stored watermark image, so
                    // saving without an upload keeps the current image.
                    Company.Templates.comm commObj = new Company.Templates.comm();
                    DataTable dt = commObj.GetWartMark();
                    txtWatemarkImgUrl = dt.Rows[0]["WatemarkImg"].ToString().Trim();
                }
            }
        }
        catch
        {
            // An exception while saving the file stops the request before the settings are
            // written.
            Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('更新错误!');window.history.go(-1);</script>");
            return;
        }
        // The other settings come straight from the posted form by field name, not from server
        // controls.
        string txtImgFormat = yiRequest.GetString2("txtImgFormat");
        string txtImgSiz = yiRequest.GetString2("txtImgSiz");
        // When this flag comes back empty it is stored as 0; the watermark flag below follows the
        // same rule.
        string txtIsAbbreviative = "0";
        if (yiRequest.GetString2("txtIsAbbreviative") != "")
        {
            txtIsAbbreviative = yiRequest.GetString2("txtIsAbbreviative");
        }
        string txtAbbreviativeWidth = yiRequest.GetString2("txtAbbreviativeWidth");
        string txtAbbreviativeHeight = yiRequest.GetString2("txtAbbreviativeHeight");
        string txtWatemarkIsAdd = "0";
        if (yiRequest.GetString2("txtWatemarkIsAdd") != "")
        {
            txtWatemarkIsAdd = yiRequest.GetString2("txtWatemarkIsAdd");
        }
        string txtWatemarkType = "0";
        if (yiRequest.GetString2("txtWatemarkType") != null)
        {
            txtWatemarkType = yiRequest.GetString2("txtWatemarkType");
        }
        string txtWatemarktext = yiRequest.GetString2("txtWatemarktext");
        string txtWatemarkImgClarity = yiRequest.GetString2("txtWatemarkImgClarity");
        string txtWatemarktextClarity = yiRequest.GetString2("txtWatemarktextClarity");
        string txtWatemarkLocation = yiRequest.GetString2("txtWatemarkLocation");
        // Twelve fields are joined by "|" in a fixed order: format, size, thumbnail flag, width,
        // height, watermark flag, type, image, text, image clarity, text clarity, location. A "|"
        // typed into the watermark text stays in the text: HandEditXml gives the extra fields back to it.
        string typelist = txtImgFormat + "|" + txtImgSiz + "|" + txtIsAbbreviative + "|" + txtAbbreviativeWidth + "|" + txtAbbreviativeHeight + "|" + txtWatemarkIsAdd + "|" + txtWatemarkType + "|" + txtWatemarkImgUrl + "|" + txtWatemarktext + "|" + txtWatemarkImgClarity + "|" + txtWatemarktextClarity + "|" + txtWatemarkLocation;

        Company.Templates.comm commobj = new Company.Templates.comm();
        // All twelve fields go out in this single call, so every setting is replaced together,
        // including the unchanged ones.
        commobj.HandEditXml(typelist, "1");
        // Reloading the page redraws the grid from the location just saved.
        RegisterStartupScript("page", "window.location.href='addwartmark.aspx';", "成功执行");
    }

    /// <summary>
    /// Only these five extensions pass, compared in lower case.
    /// </summary>
    private static bool IsImageFile(string fileName)
    {
        string ext = Path.GetExtension(fileName).ToLowerInvariant();
        return ext == ".jpg" || ext == ".jpeg" || ext == ".gif" || ext == ".png" || ext == ".bmp";
    }
    #endregion
}
