/*
 * Writes static HTML pages to disk from templates in the style folder named by the cyclostyle
 * setting in PageStation.Config. The output covers the home page, one list page per in-site column
 * and one detail page per record. Fill loads a template once per instance, fills in the site-wide
 * parts through FillSite and caches the result, so each page only swaps in its title and its own
 * placeholders. FillSite also sets siteName, which Fill uses as the title when none is given.
 * RecordList and WriteItem build file names with the same RecordPage rule, so list links point at
 * the detail files that are written.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using Company.COMM;

namespace Company.Templates
{
    /// <summary>
    /// 生成静态页：首页、栏目列表页和内容页，由PageStation.Config所选风格的模板填充
    /// </summary>
    public class pagestatic
    {
        private readonly Company.BLL.Item bllitem = new Company.BLL.Item();
        private readonly Company.BLL.InTable bllintable = new Company.BLL.InTable();
        // 一次生成中各模板填好全站信息后的内容，页面只再换标题
        private readonly System.Collections.Generic.Dictionary<string, string> filled = new System.Collections.Generic.Dictionary<string, string>();
        /// <summary>
        /// Set by FillSite, so it is filled before Fill first uses it as a fallback title.
        /// </summary>
        private string siteName;

        private static string Site(string path)
        {
            return HttpContext.Current.Server.MapPath("~/" + path);
        }

        /// <summary>
        /// Reads a value from the "page" section of PageStation.Config. Callers pass it to
        /// int.Parse, so list-length keys must hold numbers.
        /// </summary>
        private static string Para(string key)
        {
            return handlexml.ReadXMLPara("PageStation.Config", "page", key);
        }

        private static string Encode(object value)
        {
            return HttpUtility.HtmlEncode(value.ToString().Trim());
        }

        /// <summary>
        /// 生成首页及所有本站栏目的页面
        /// </summary>
        public void AllAdd()
        {
            string html = Fill("index.html", "");
            // The company synopsis is inserted without encoding, so markup stored in it appears as
            // markup on the page.
            html = html.Replace("{$CompSynopsis}", new Company.BLL.PageInfo().GetPageInfo().Rows[0]["CompSynopsis"].ToString());
            html = html.Replace("{$NewsList}", RecordList(2, "1=1", int.Parse(Para("pagenewslist"))));
            html = html.Replace("{$Flash}", Flash(new Company.BLL.DefaultFlash().GetDefaultFlash().Rows[0], "DefaultFlashUrl", "DefaultFlashLink"));
            File.WriteAllText(Site("index.html"), html, Encoding.UTF8);
            // Covers in-site columns (ItemAttribute=1) of every type except 0. The home page is
            // written separately above.
            foreach (DataRow item in bllitem.GetItemByRemark("ItemAttribute=1 and ItemType<>0").Rows)
            {
                WriteItem(item);
            }
        }

        /// <summary>
        /// 生成一种内容类型的所有栏目页面
        /// </summary>
        public void SingleAdd(int Type)
        {
            foreach (DataRow item in bllitem.GetItemByRemark("ItemAttribute=1 and ItemType=" + Type).Rows)
            {
                WriteItem(item);
            }
        }

        private void WriteItem(DataRow item)
        {
            // Only types 1 to 5 and 7 pass the checks below. A column with no folder or no static
            // page name is skipped without writing anything.
            int type = (int)item["ItemType"];
            string folder = item["ItemFolder"].ToString().Trim();
            string page = item["StaticPage"].ToString().Trim();
            if (folder == "" || page == "" || type > 7 || type == 6)
            {
                return;
            }
            Directory.CreateDirectory(Site(folder));
            string id = item["ItemId"].ToString();
            // A column with its own FlashUrl uses its own banner. Otherwise it falls back to the
            // default banner, whose first row must exist.
            string flash = item["FlashUrl"].ToString().Trim() != "" ? Flash(item, "FlashUrl", "FlashLink") : Flash(new Company.BLL.DefaultFlash().GetDefaultFlash().Rows[0], "DefaultFlashUrl", "DefaultFlashLink");
            // The list includes records linked to this column through any of the four parent
            // columns, not only its direct records.
            string remark = "ItemId=" + id + " or ItemBigId=" + id + " or BigTypeId=" + id + " or SmallTypeId=" + id;
            string content;
            // Type 1 is a single page: the list page shows the Info of the column's first record,
            // and no detail pages are written.
            if (type == 1)
            {
                DataTable intro = bllintable.GetMod(1, "ItemId=" + id, 0, 1);
                content = intro.Rows.Count > 0 ? intro.Rows[0]["Info"].ToString() : "";
            }
            else
            {
                // Maps the content type to the config key for its list length. Types 2, 6 and 7
                // share "newslist". The empty entries are for types 0 and 1, which never reach
                // this line.
                string[] lengths = { "", "", "newslist", "imageslist", "productlist", "downlist", "newslist", "newslist" };
                content = RecordList(type, remark, int.Parse(Para(lengths[type])));
            }
            string list = Fill("list.html", item["ItemName"].ToString()).Replace("{$Flash}", flash).Replace("{$Content}", content);
            // The list file is folder/page.html. For example, folder "news" and page "list" give
            // news/list.html.
            File.WriteAllText(Site(folder + "/" + page + ".html"), list, Encoding.UTF8);
            if (type == 1)
            {
                return;
            }
            DataTable fields = new Company.BLL.Field().GetFieldByType(type);
            // Detail pages are written only for records whose ItemId is this column. Records
            // reached through the wider remark above appear in the list only.
            foreach (DataRow record in bllintable.GetMod(type, "ItemId=" + id, 0, 0).Rows)
            {
                string fieldHtml = "";
                foreach (DataRow field in fields.Rows)
                {
                    string name = field["FieldName"].ToString().Trim();
                    // ClickNum and fields with Postion "3" are left out of the detail page's field
                    // list.
                    if (name != "ClickNum" && field["Postion"].ToString().Trim() != "3")
                    {
                        fieldHtml += "<p>" + Encode(field["FieldMarker"]) + "：" + Encode(record[name]) + "</p>\r\n";
                    }
                }
                // The first column of the record is taken as its ID. The Remark placeholder
                // receives "ColumnName=id" URL-encoded, built from that same column.
                string recordId = record[0].ToString();
                string info = Fill("info.html", record["InfoTitle"].ToString()).Replace("{$Flash}", flash)
                    .Replace("{$Content}", record["Info"].ToString())
                    .Replace("{$Fields}", fieldHtml + Pictures(type, record))
                    .Replace("{$ModId}", recordId).Replace("{$Type}", type.ToString())
                    .Replace("{$Remark}", HttpUtility.UrlEncode(record.Table.Columns[0].ColumnName + "=" + recordId));
                // Detail files are folder/ + page + id + .html. Example: record 12 with no
                // StaticPage of its own under news/list is written to news/list12.html.
                File.WriteAllText(Site(folder + "/" + RecordPage(record, page) + recordId + ".html"), info, Encoding.UTF8);
            }
        }

        private static string RecordPage(DataRow record, string page)
        {
            // A record's own StaticPage takes precedence over the column's page name when it is
            // not blank.
            return record["StaticPage"].ToString().Trim() == "" ? page : record["StaticPage"].ToString().Trim();
        }

        /// <summary>
        /// 记录列表：图片与产品带缩略图
        /// </summary>
        private string RecordList(int type, string remark, int length)
        {
            string html = "<ul>\r\n";
            foreach (DataRow record in bllintable.GetMod(type, remark, 0, length).Rows)
            {
                // Each record's column is looked up to build its URL. Records whose column no
                // longer exists are left out of the list.
                DataTable item = bllitem.GetItemById((int)record["ItemId"]);
                if (item.Rows.Count == 0)
                {
                    continue;
                }
                string url = "/" + item.Rows[0]["ItemFolder"].ToString().Trim() + "/" + RecordPage(record, item.Rows[0]["StaticPage"].ToString().Trim()) + record[0] + ".html";
                html += "<li>" + Pictures(type, record) + "<a href=\"" + url + "\">" + Encode(record["InfoTitle"]) + "</a></li>\r\n";
            }
            return html + "</ul>";
        }

        private static string Pictures(int type, DataRow record)
        {
            // Types 3 (images) and 4 (products) read thumbnail sizes from the config keys
            // imagewidth/imageheight and productwidth/productheight. Other types return an empty
            // string.
            string size = type == 3 ? "image" : "product";
            string html = "";
            if (type == 3 || type == 4)
            {
                foreach (string picture in record["UploadInfo"].ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    html += "<img src=\"/BreviaryImg/" + Encode(picture) + "\" width=\"" + Para(size + "width") + "\" height=\"" + Para(size + "height") + "\" />";
                }
            }
            return html;
        }

        private static string Flash(DataRow row, string urlColumn, string linkColumn)
        {
            // Image names drop empty entries but links keep them. Each image takes the link at the
            // same position, and images beyond the last link get an empty href.
            string[] urls = row[urlColumn].ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string[] links = row[linkColumn].ToString().Split(',');
            string html = "";
            for (int i = 0; i < urls.Length; i++)
            {
                html += "<a href=\"" + Encode(i < links.Length ? links[i] : "") + "\"><img src=\"/FlashImg/" + Encode(urls[i]) + "\" width=\"" + Para("flashwidth") + "\" height=\"" + Para("flashheight") + "\" /></a>";
            }
            return html;
        }

        /// <summary>
        /// 读取模板并填入全站信息：网站名称、标志、SEO、统计代码、导航、友情链接、在线客服、公司信息
        /// </summary>
        private string Fill(string template, string title)
        {
            if (!filled.ContainsKey(template))
            {
                filled[template] = FillSite(template);
            }
            // The cache holds one filled copy per template for the life of this instance. Only
            // {$Title} differs between pages, and it falls back to the site name.
            return filled[template].Replace("{$Title}", Encode(title == "" ? siteName : title));
        }

        private string FillSite(string template)
        {
            string style = Para("cyclostyle");
            string html = File.ReadAllText(Site("templates/" + style + "/" + template), Encoding.UTF8);
            DataRow baseinfo = new Company.BLL.BaseInfo().GetBaseInfo().Rows[0];
            DataRow pageinfo = new Company.BLL.PageInfo().GetPageInfo().Rows[0];
            string nav = "", bottom = "";
            foreach (DataRow item in bllitem.GetItemByAttribute(0).Rows)
            {
                // ItemAttribute 2 is an external link used as given. Type 0 points to the home
                // page, and any other column points to its list file.
                string url = item["ItemAttribute"].ToString() == "2" ? item["ItemUrl"].ToString().Trim()
                    : (int)item["ItemType"] == 0 ? "/index.html" : "/" + item["ItemFolder"].ToString().Trim() + "/" + item["StaticPage"].ToString().Trim() + ".html";
                string link = "<a href=\"" + Encode(url) + "\"" + (item["OpenModel"].ToString() == "1" ? " target=\"_blank\"" : "") + ">" + Encode(item["ItemName"]) + "</a> ";
                string display = item["Display"].ToString();
                // Display 1 puts the link in the top navigation, 2 in the bottom bar and 3 in
                // both.
                nav += display == "1" || display == "3" ? link : "";
                bottom += display == "2" || display == "3" ? link : "";
            }
            string links = "";
            foreach (DataRow link in new Company.BLL.FriendLink().GetFriendLink().Rows)
            {
                links += "<a href=\"" + Encode(link["LinkAddress"]) + "\">" + (link["LinkType"].ToString() == "2" ? "<img src=\"/UploadImg/" + Encode(link["LinkInfo"]) + "\" alt=\"" + Encode(link["LinkName"]) + "\" />" : Encode(link["LinkName"])) + "</a> ";
            }
            string contacts = "";
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // contact.config is read as GB2312, so the file must be saved in that encoding.
            using (StreamReader sr = new StreamReader(Site("Xml/contact.config"), Encoding.GetEncoding("GB2312")))
            {
                doc.Load(sr);
            }
            foreach (System.Xml.XmlNode contact in doc.SelectNodes("/companycontact/contact"))
            {
                contacts += "<li>" + Encode(contact["contact_title"].InnerText) + " QQ:" + Encode(contact["contact_qq"].InnerText) + "</li>";
            }
            siteName = baseinfo["BaseName"].ToString();
            return html.Replace("{$SiteName}", Encode(baseinfo["BaseName"]))
                .Replace("{$Logo}", baseinfo["BaseLogo"].ToString().Trim() == "" ? "" : "<img src=\"/UploadImg/" + Encode(baseinfo["BaseLogo"]) + "\" alt=\"" + Encode(baseinfo["BaseName"]) + "\" />")
                .Replace("{$Keywords}", Encode(baseinfo["SeoKeyword"]))
                .Replace("{$Description}", Encode(baseinfo["SeoDescription"]))
                .Replace("{$Copyright}", baseinfo["Copyright"].ToString())
                .Replace("{$StatisticsCode}", baseinfo["StatisticsCode"].ToString())
                .Replace("{$Nav}", nav).Replace("{$Bottom}", bottom)
                .Replace("{$FriendLinks}", links).Replace("{$Contacts}", "<ul>" + contacts + "</ul>")
                .Replace("{$CompanyName}", Encode(pageinfo["CompanyName"]))
                .Replace("{$CompanyAddress}", Encode(pageinfo["CompanyAddress"]))
                .Replace("{$CompanyTel}", Encode(pageinfo["CompanyTel"]))
                .Replace("{$CompanyEmail}", Encode(pageinfo["CompanyEmail"]))
                .Replace("{$Style}", "/templates/" + style);
        }
    }
}
