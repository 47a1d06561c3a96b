/*
 * Renders a pager: a line with the record count and the page position, then first/previous and
 * next/last links. Each link rebuilds the current query string with only page changed.
 */
using System;
using System.Web;
using System.Web.UI;

namespace WebControls
{
    /// <summary>
    /// 分页控件：当前页取自地址参数page，链接保留其他参数
    /// </summary>
    public class PageBar : Control
    {
        private int pageSize = 20;

        public int PageSize
        {
            get { return pageSize; }
            set { pageSize = value; }
        }

        public int RecordCount { get; set; }

        public int CurrentPage
        {
            get
            {
                int page;
                // A missing, non-numeric, zero or negative page value all mean page 1.
                return int.TryParse(HttpContext.Current.Request.QueryString["page"], out page) && page > 0 ? page : 1;
            }
        }

        private string PageUrl(int page)
        {
            // Parsing a copy of the query string keeps every other parameter in the links. Setting
            // page replaces any existing page value rather than adding a second one.
            var query = HttpUtility.ParseQueryString(HttpContext.Current.Request.QueryString.ToString());
            query["page"] = page.ToString();
            return "?" + query.ToString();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // This rounds up: 41 records at 20 per page give (41 + 19) / 20 = 3 pages. Zero
            // records still give 1 page.
            int pageCount = Math.Max(1, (RecordCount + pageSize - 1) / pageSize);
            // A page number past the end, such as page=9 of 3, is shown as the last page.
            int current = Math.Min(CurrentPage, pageCount);
            writer.Write("共" + RecordCount + "条 第" + current + "/" + pageCount + "页 ");
            if (current > 1)
            {
                writer.Write("<a href=\"" + PageUrl(1) + "\">首页</a> <a href=\"" + PageUrl(current - 1) + "\">上一页</a> ");
            }
            if (current < pageCount)
            {
                writer.Write("<a href=\"" + PageUrl(current + 1) + "\">下一页</a> <a href=\"" + PageUrl(pageCount) + "\">尾页</a>");
            }
        }
    }
}
