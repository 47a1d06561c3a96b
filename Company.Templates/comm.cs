/*
 * Shared helpers for the admin back end and the page templates. They cover admin login and cookie
 * checks, per-operation permission lookup, watermark settings kept in an XML file and applied to
 * uploaded images, a generic single-row update, and HTML form rows built from a content type's
 * custom fields. CheckAdmin writes the htpAdminId cookie that CheckAdminCookie and CheckHandPower
 * read back later. HandEditXml and GetWartMark use the same WartMarkColumns order, and
 * HandWartMark reads its settings through GetWartMark. UserInfoPage and ReInfo both go through
 * FieldRows, which names every input "txt" plus the field name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Xml;
using Company.COMM;

namespace Company.Templates
{
    /// <summary>
    /// 模板与后台公用方法
    /// </summary>
    public class comm
    {
        /// <summary>
        /// Child element names of a watermark item, in the order of the pipe-separated values that
        /// HandEditXml receives and the columns GetWartMark returns. Index 8, Watemarktext, is the
        /// only value allowed to contain a pipe.
        /// </summary>
        private static readonly string[] WartMarkColumns = { "ImgFormat", "ImgSiz", "IsAbbreviative", "AbbreviativeWidth", "AbbreviativeHeight", "WatemarkIsAdd", "WatemarkType", "WatemarkImg", "Watemarktext", "WatemarkImgClarity", "WatemarktextClarity", "WatemarkLocation" };

        /// <summary>
        /// 管理员登录：成功时记录登录信息、写入Cookie（管理员ID与加密签名的票据）并返回管理员ID，失败返回"0"
        /// </summary>
        public string CheckAdmin(string AdminName, string AdminPassword)
        {
            object id;
            using (SqlConnection conn = new SqlConnection(Company.DAL.SqlHelper.connStr()))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("select AdminId from Admin where AminName=@AminName and AdminPassword=@AdminPassword", conn);
                cmd.Parameters.AddWithValue("@AminName", AdminName);
                cmd.Parameters.AddWithValue("@AdminPassword", AdminPassword);
                id = cmd.ExecuteScalar();
            }
            if (id == null)
            {
                return "0";
            }
            new Company.BLL.Admin().upAdminLogin((int)id, new IP().IPAddress);
            // The cookie carries the admin ID in plain form and, on the next line, an encrypted
            // ticket named with the same ID that expires after 600 minutes. CheckAdminCookie
            // accepts the cookie only while both agree.
            HttpCookie cookie = new SetCookie().selSetCookie("htpAdminId", "valAdminId", id.ToString(), 600);
            cookie.Values["valAdminTicket"] = FormsAuthentication.Encrypt(new FormsAuthenticationTicket(id.ToString(), false, 600));
            HttpContext.Current.Response.AppendCookie(cookie);
            return id.ToString();
        }

        /// <summary>
        /// 管理员Cookie是否为登录时签发：票据有效、未过期且属于Cookie中的管理员ID
        /// </summary>
        public static bool CheckAdminCookie()
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies["htpAdminId"];
            try
            {
                // Decrypt throws on an empty or malformed value, and the catch turns that into
                // false. A missing cookie therefore fails the check instead of raising an error.
                FormsAuthenticationTicket ticket = FormsAuthentication.Decrypt(new SetCookie().selGetCookies(cookie, "valAdminTicket"));
                // The ticket name must equal valAdminId. Changing the plain ID in the cookie
                // without a matching ticket makes this return false.
                return ticket != null && !ticket.Expired && ticket.Name == new SetCookie().selGetCookies(cookie, "valAdminId");
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 当前管理员是否有此操作权限（add、editor、del）：AdminHandpower为1时全部，否则为逗号分隔的操作
        /// </summary>
        public static bool CheckHandPower(string power)
        {
            int adminId;
            // The admin ID is read from the cookie value alone. A missing or non-numeric ID means
            // no permission.
            if (!int.TryParse(new SetCookie().selGetCookies(HttpContext.Current.Request.Cookies["htpAdminId"], "valAdminId"), out adminId))
            {
                return false;
            }
            DataTable dt = new Company.BLL.Admin().GetAdmin("AdminId=" + adminId);
            if (dt.Rows.Count == 0)
            {
                return false;
            }
            string handpower = dt.Rows[0]["AdminHandpower"].ToString().Trim();
            // Only the whole string is trimmed. For example, "add,editor" grants "editor" but not
            // "del", and "add, del" does not grant "del" because of the leading space.
            return handpower == "1" || Array.IndexOf(handpower.Split(','), power) >= 0;
        }

        private static string WartMarkFile()
        {
            return HttpContext.Current.Server.MapPath("~/Xml/wartmark.config");
        }

        /// <summary>
        /// 保存水印设置：12项以|分隔，存为编号为id的一项；多出的项是水印文字（第9项）中的|
        /// </summary>
        public void HandEditXml(string list, string id)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(WartMarkFile());
            XmlNode item = doc.SelectSingleNode("/wartmark/item[@id='" + id + "']");
            List<string> values = new List<string>(list.Split('|'));
            // Extra pieces come from pipes inside the watermark text, so they are folded back into
            // index 8. Example: 13 pieces with "a" at 8 and "b" at 9 become 12 pieces with "a|b"
            // at 8. Fewer than 12 pieces leave the missing settings empty.
            while (values.Count > WartMarkColumns.Length)
            {
                values[8] += "|" + values[9];
                values.RemoveAt(9);
            }
            for (int i = 0; i < WartMarkColumns.Length; i++)
            {
                item[WartMarkColumns[i]].InnerText = i < values.Count ? values[i] : "";
            }
            doc.Save(WartMarkFile());
        }

        /// <summary>
        /// 读取水印设置
        /// </summary>
        public DataTable GetWartMark()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(WartMarkFile());
            // Always reads item 1, so HandWartMark applies only the settings saved under id "1".
            XmlNode item = doc.SelectSingleNode("/wartmark/item[@id='1']");
            DataTable dt = new DataTable();
            DataRow row = dt.NewRow();
            // Each column is added and filled in the same pass, so the single row's columns follow
            // WartMarkColumns order.
            foreach (string column in WartMarkColumns)
            {
                dt.Columns.Add(column);
                row[column] = item[column].InnerText;
            }
            dt.Rows.Add(row);
            return dt;
        }

        /// <summary>
        /// 给上传图片加水印，写到destination
        /// </summary>
        public void HandWartMark(string destination, string source)
        {
            DataTable dt = GetWartMark();
            DataRow set = dt.Rows[0];
            // Wrapping the value in commas makes ",1," and ",2," match whole entries only. For
            // example, "1,2" enables both image and text marks, while "12" enables neither.
            string isAdd = "," + set["WatemarkIsAdd"].ToString().Trim() + ",";
            using (Image src = Image.FromFile(HttpContext.Current.Server.MapPath(source)))
            using (Bitmap bmp = new Bitmap(src.Width, src.Height))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // The source is copied into a new bitmap so the marks are drawn on a separate
                // canvas. The result is always saved as JPEG, whatever ImgFormat holds.
                g.DrawImage(src, 0, 0, src.Width, src.Height);
                // Prefixing "0" turns an empty setting into 0, which MarkPosition clamps to cell 1
                // (top left).
                int location = int.Parse("0" + set["WatemarkLocation"].ToString().Trim());
                if (isAdd.Contains(",1,") && set["WatemarkImg"].ToString().Trim() != "")
                {
                    using (Image mark = Image.FromFile(HttpContext.Current.Server.MapPath("~/UploadImg/" + set["WatemarkImg"].ToString().Trim())))
                    {
                        ImageAttributes attributes = new ImageAttributes();
                        // Matrix33 scales the alpha channel of the watermark image by the clarity
                        // fraction, so 50 draws it half transparent.
                        attributes.SetColorMatrix(new ColorMatrix { Matrix33 = Clarity(set["WatemarkImgClarity"]) });
                        Point p = MarkPosition(location, src.Size, mark.Size);
                        g.DrawImage(mark, new Rectangle(p, mark.Size), 0, 0, mark.Width, mark.Height, GraphicsUnit.Pixel, attributes);
                    }
                }
                if (isAdd.Contains(",2,") && set["Watemarktext"].ToString().Trim() != "")
                {
                    using (Font font = new Font(FontFamily.GenericSansSerif, 14))
                    using (Brush brush = new SolidBrush(Color.FromArgb((int)(255 * Clarity(set["WatemarktextClarity"])), Color.White)))
                    {
                        string text = set["Watemarktext"].ToString().Trim();
                        // The text is measured with the same font so it can be placed by the same
                        // nine-cell rule as an image mark.
                        Size size = g.MeasureString(text, font).ToSize();
                        g.DrawString(text, font, brush, MarkPosition(location, src.Size, size));
                    }
                }
                bmp.Save(HttpContext.Current.Server.MapPath(destination), ImageFormat.Jpeg);
            }
        }

        /// <summary>
        /// 透明度：设置值为百分数
        /// </summary>
        private static float Clarity(object value)
        {
            float clarity;
            // Returns the percentage as a fraction capped at 1: "50" gives 0.5 and "150" gives 1.
            // Text that does not parse as a number gives full opacity.
            return float.TryParse(value.ToString().Trim(), out clarity) ? Math.Min(1f, clarity / 100f) : 1f;
        }

        /// <summary>
        /// 九宫格位置：1左上 ... 5中央 ... 9右下
        /// </summary>
        private static Point MarkPosition(int location, Size image, Size mark)
        {
            // Clamps location into 1..9, then splits cell into a column (cell % 3) and a row (cell
            // / 3). Each coordinate is 0, half or all of the free space. Example: an 800x600 image
            // with a 100x50 mark at location 5 gives cell 4 and the point (350, 275). Location 9
            // gives (700, 550).
            int cell = Math.Max(1, Math.Min(9, location)) - 1;
            return new Point((image.Width - mark.Width) * (cell % 3) / 2, (image.Height - mark.Height) * (cell / 3) / 2);
        }

        /// <summary>
        /// 修改一行："@a|@b"参数、"a|b"列、以\u001f分隔的值（值中可含|）；成功返回大于0
        /// </summary>
        public int ReInsUpTable(string Table, string TableId, string id, string insvalue, string fildstr, string str)
        {
            string[] names = insvalue.Split('|');
            string[] columns = fildstr.Split('|');
            string[] values = str.Split('\u001f');
            string set = "";
            for (int i = 0; i < columns.Length; i++)
            {
                // names must have at least as many entries as columns. Otherwise the index throws
                // here, before the try block, and the exception reaches the caller.
                set += (i == 0 ? "" : ",") + columns[i] + "=" + names[i];
            }
            try
            {
                using (SqlConnection conn = new SqlConnection(Company.DAL.SqlHelper.connStr()))
                {
                    conn.Open();
                    SqlCommand cmd = new SqlCommand("update " + Table + " set " + set + " where " + TableId + "=@TableIdValue", conn);
                    for (int i = 0; i < names.Length; i++)
                    {
                        // Each parameter takes the value at the same position. Missing values
                        // become empty strings.
                        cmd.Parameters.AddWithValue(names[i], i < values.Length ? values[i] : "");
                    }
                    cmd.Parameters.AddWithValue("@TableIdValue", int.Parse(id));
                    // Returns the number of rows changed, which is 0 when no row has that key. A
                    // failed parse of id or a failed statement is returned as -1.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public string UpTableClickNum(int ModId, int Type, string ReMark)
        {
            return new Company.BLL.InTable().UpTableClickNum(ModId, Type, ReMark);
        }

        public DataTable GetMod(int Type, string ReMark, int pageindex, int pagesize)
        {
            return new Company.BLL.InTable().GetMod(Type, ReMark, pageindex, pagesize);
        }

        /// <summary>
        /// 前台表单：类型的自定义字段，不带值
        /// </summary>
        public string UserInfoPage(int Type)
        {
            return FieldRows(Type, null);
        }

        /// <summary>
        /// 后台表单：类型的自定义字段，请求带id（会员为userid）时填入该记录的值
        /// </summary>
        public string ReInfo(int Type, int flag)
        {
            DataRow record = null;
            // Member records (type 9) take their key from "userid" and all other types from "id".
            // A value of 0 from yiRequest.GetInt means an empty form.
            int id = yiRequest.GetInt(Type == 9 ? "userid" : "id", 0);
            if (id != 0)
            {
                // The key column is the type's entry plus "Id". For example, type 2 with id 5
                // gives "NewsId=5". A Type outside 0..10 throws IndexOutOfRangeException.
                DataTable dt = GetMod(Type, new string[] { "", "Introduce", "News", "Images", "Product", "DownLoad", "Message", "Job", "Resume", "UserInfo", "OrderList" }[Type] + "Id=" + id, 0, 0);
                record = dt.Rows.Count > 0 ? dt.Rows[0] : null;
            }
            return FieldRows(Type, record);
        }

        /// <summary>
        /// Emits one table row per custom field of the type. Each input is named "txt" plus
        /// FieldName, which is how userInfo.aspx reads the values back. When a record is given, it
        /// must contain a column for every listed field name.
        /// </summary>
        private string FieldRows(int Type, DataRow record)
        {
            DataTable fields = new Company.BLL.Field().GetFieldByType(Type);
            string html = "";
            foreach (DataRow field in fields.Rows)
            {
                string name = field["FieldName"].ToString().Trim();
                // AddTime and ClickNum are never shown as inputs. The update in userInfo.aspx
                // skips the same two names, so the set of inputs and the set of parameters stay
                // aligned.
                if (name == "AddTime" || name == "ClickNum")
                {
                    continue;
                }
                string value = record == null ? "" : record[name].ToString().Trim();
                html += "<tr><td class=\"tdbgleft\">" + HttpUtility.HtmlEncode(field["FieldMarker"].ToString().Trim()) + "：</td><td>";
                switch (field["FieldType"].ToString().Trim())
                {
                    case "2":
                        html += "<textarea name=\"txt" + name + "\" id=\"txt" + name + "\" cols=\"50\" rows=\"5\">" + HttpUtility.HtmlEncode(value) + "</textarea>";
                        break;
                    case "6":
                    case "7":
                        html += "<select name=\"txt" + name + "\" id=\"txt" + name + "\">";
                        // Options come from FieldText split on newlines or commas, with empty
                        // entries dropped. Trimming each option removes the carriage return left
                        // by CRLF line ends. The option whose trimmed text equals the stored value
                        // is marked selected.
                        foreach (string option in field["FieldText"].ToString().Split(new char[] { '\n', ',' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            string text = HttpUtility.HtmlEncode(option.Trim());
                            html += "<option value=\"" + text + "\"" + (option.Trim() == value ? " selected" : "") + ">" + text + "</option>";
                        }
                        html += "</select>";
                        break;
                    default:
                        html += "<input name=\"txt" + name + "\" id=\"txt" + name + "\" type=\"text\" value=\"" + HttpUtility.HtmlEncode(value) + "\" />";
                        break;
                }
                html += "</td></tr>\r\n";
            }
            return html;
        }
    }
}
