/*
 * Generic access to the numbered content tables. TableName maps a Type to its table, TableId
 * appends Id to get the key column, and the other methods build SQL from these names plus caller
 * text. Values are sent as parameters, while table names, SET text and where text are spliced in
 * as given.
 */
using System.Data;

namespace Company.DAL
{
    internal class InTable
    {
        /// <summary>
        /// 类型对应的表：1介绍 2新闻 3图片 4产品 5下载 6留言 7招聘 8简历 9会员 10订单
        /// </summary>
        internal static string TableName(int Type)
        {
            // A Type outside 0–10 throws IndexOutOfRangeException. Type 2 gives News and, through
            // TableId, NewsId.
            return new string[] { "", "Introduce", "News", "Images", "Product", "DownLoad", "Message", "Job", "Resume", "UserInfo", "OrderList" }[Type];
        }

        internal static string TableId(int Type)
        {
            return TableName(Type) + "Id";
        }

        /// <summary>
        /// 插入一行："a|b"列与"va|vb"值，返回新行ID
        /// </summary>
        public int InsTable(string TableInfo, string TableInfovalue, string Table)
        {
            string[] columns = TableInfo.Split('|');
            string[] values = TableInfovalue.Split('|');
            object[] args = new object[columns.Length * 2];
            for (int i = 0; i < columns.Length; i++)
            {
                args[2 * i] = "@" + columns[i];
                // Every value is bound as a string. With "Title|Author" and "Hi|Me", the SQL
                // becomes insert into T (Title,Author) values (@Title,@Author). Fewer values than
                // columns throws IndexOutOfRangeException, and extra values are ignored.
                args[2 * i + 1] = values[i];
            }
            return SqlHelper.Insert("insert into " + Table + " (" + string.Join(",", columns) + ") values (@" + string.Join(",@", columns) + ")", args);
        }

        /// <summary>
        /// 点击数加1；ReMark（来自请求，形如NewsId=12）只取其中的ID，作为参数
        /// </summary>
        public int UpTableClickNum(int ModId, int Type, string ReMark)
        {
            // With Type 2, ModId 5 and ReMark "NewsId=12", the where clause becomes NewsId=5 and
            // NewsId=12, so a row is counted only when both IDs agree. Without '=', the whole
            // ReMark is parsed.
            return SqlHelper.Execute("update " + TableName(Type) + " set ClickNum=COALESCE(ClickNum,0)+1 where " + TableId(Type) + "=@id" + (ReMark == "" ? "" : " and " + TableId(Type) + "=@remarkid"),
                "@id", ModId, "@remarkid", ReMark == "" ? 0 : int.Parse(ReMark.Substring(ReMark.IndexOf('=') + 1)));
        }

        public DataTable GetModById(int ModId, int Type)
        {
            return SqlHelper.Query("select * from " + TableName(Type) + " where " + TableId(Type) + "=@id", "@id", ModId);
        }

        public int UpTable(string StrId, string TableName, string TableId, string ReMark)
        {
            return SqlHelper.Execute("update " + TableName + " set " + ReMark + " where " + TableId + "=@id", "@id", int.Parse(StrId));
        }

        public DataTable GetMod(int Type, string ReMark, int pageindex, int pagesize)
        {
            return SqlHelper.Page("select * from " + TableName(Type) + " where " + ReMark + " order by " + TableId(Type) + " desc", pageindex, pagesize);
        }

        public DataTable GetModCount(int Type, string ReMark)
        {
            // Returns one row whose countpage column holds the match count.
            return SqlHelper.Query("select count(*) as countpage from " + TableName(Type) + " where " + ReMark);
        }
    }
}
