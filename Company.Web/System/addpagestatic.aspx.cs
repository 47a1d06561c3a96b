/*
 * Writes the front-end display settings posted from the form into the "page" section of
 * PageStation.Config, one key per setting, then reloads this page. The caller must hold the
 * "editor" right; without it nothing is written. Values are stored exactly as posted strings with
 * no conversion, so widths, heights and list settings keep whatever was typed. The success message
 * appears once every EditXMLPara call has returned, with no check of their results.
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
using Company.DAL;
using Company.Templates;
using ICSharpCode.SharpZipLib.Checksums;
using ICSharpCode.SharpZipLib.Zip;

public partial class System_addpagestatic : Company.COMM.SystemPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected void BtnSubmit_Click(object sender, EventArgs e)
    {
        // The permission check comes before any value is read or written.
        if (!comm.CheckHandPower("editor"))
        {
            base.RegisterStartupScript("page", "location.href=location.href;", "对不起，你没有修改操作权限!");
            return;
        }
        // Each posted input name is also the config key it is written under. Adding a setting
        // therefore needs a matching form input, a read here and one more EditXMLPara line below.
        string strstyle = yiRequest.GetString2("cyclostyle");
        string strcolour = yiRequest.GetString2("colour");
        string strproduct = yiRequest.GetString2("productlist");
        string strnews = yiRequest.GetString2("newslist");
        string strdown = yiRequest.GetString2("downlist");
        string strimages = yiRequest.GetString2("imageslist");
        string strsearch = yiRequest.GetString2("searchlist");
        string strlist = yiRequest.GetString2("listformat");
        string strinfo = yiRequest.GetString2("infoformat");
        string strpage = yiRequest.GetString2("pageformat");
        string strproductwidth = yiRequest.GetString2("productwidth");
        string strproductheight = yiRequest.GetString2("productheight");
        string strimagewidth = yiRequest.GetString2("imagewidth");
        string strimageheight = yiRequest.GetString2("imageheight");
        string strunlockbuy = yiRequest.GetString2("unlockbuy");
        string strflashwidth = yiRequest.GetString2("flashwidth");
        string strflashheight = yiRequest.GetString2("flashheight");
        string strpagenews= yiRequest.GetString2("pagenewslist");


        // All calls write to the same file and the same "page" section, one key each.
        handlexml.EditXMLPara("PageStation.Config", "page", "cyclostyle", strstyle);
        handlexml.EditXMLPara("PageStation.Config", "page", "colour", strcolour);
        handlexml.EditXMLPara("PageStation.Config", "page", "productlist", strproduct);
        handlexml.EditXMLPara("PageStation.Config", "page", "newslist", strnews);
        handlexml.EditXMLPara("PageStation.Config", "page", "downlist", strdown);
        handlexml.EditXMLPara("PageStation.Config", "page", "imageslist", strimages);
        handlexml.EditXMLPara("PageStation.Config", "page", "searchlist", strsearch);
        handlexml.EditXMLPara("PageStation.Config", "page", "listformat", strlist);
        handlexml.EditXMLPara("PageStation.Config", "page", "infoformat", strinfo); 
        handlexml.EditXMLPara("PageStation.Config", "page", "pageformat", strpage);
        handlexml.EditXMLPara("PageStation.Config", "page", "productwidth", strproductwidth);
        handlexml.EditXMLPara("PageStation.Config", "page", "productheight", strproductheight);
        handlexml.EditXMLPara("PageStation.Config", "page", "imagewidth", strimagewidth);
        handlexml.EditXMLPara("PageStation.Config", "page", "imageheight", strimageheight);
        handlexml.EditXMLPara("PageStation.Config", "page", "unlockbuy", strunlockbuy);
        handlexml.EditXMLPara("PageStation.Config", "page", "flashwidth", strflashwidth);
        handlexml.EditXMLPara("PageStation.Config", "page", "flashheight", strflashheight);
        handlexml.EditXMLPara("PageStation.Config", "page", "pagenewslist", strpagenews);
        // The reload is registered without any test of the writes.
        base.RegisterStartupScript("page", "window.location.href='addpagestatic.aspx';", "成功执行");
        return;
    }
}
