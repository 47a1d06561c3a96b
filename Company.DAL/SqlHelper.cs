/*
 * Central SQL Server access for the data layer. Each call opens its own connection from the
 * "Company" connection string and builds a command from alternating name and value arguments. It
 * then runs the command and disposes the connection before returning. Insert reads the new
 * identity on that same connection, and Page trims a full result to one page in memory.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace Company.DAL
{
    /// <summary>
    /// 数据库访问：参数按名称、值成对传入
    /// </summary>
    public class SqlHelper
    {
        public static string connStr()
        {
            return ConfigurationManager.ConnectionStrings["Company"].ConnectionString;
        }

        private static SqlCommand Command(SqlConnection conn, string sql, object[] args)
        {
            SqlCommand cmd = new SqlCommand(sql, conn);
            for (int i = 0; i < args.Length; i += 2)
            {
                // Arguments alternate "@name", value. A null value becomes DBNull.Value so it is
                // sent as SQL NULL, and an odd argument count throws IndexOutOfRangeException on
                // the missing value.
                cmd.Parameters.AddWithValue((string)args[i], args[i + 1] ?? DBNull.Value);
            }
            return cmd;
        }

        internal static int Execute(string sql, params object[] args)
        {
            using (SqlConnection conn = new SqlConnection(connStr()))
            {
                conn.Open();
                return Command(conn, sql, args).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 插入一行，返回新行的ID
        /// </summary>
        internal static int Insert(string sql, params object[] args)
        {
            using (SqlConnection conn = new SqlConnection(connStr()))
            {
                conn.Open();
                Command(conn, sql, args).ExecuteNonQuery();
                // Must run on the same open connection as the insert, because @@IDENTITY is the
                // last identity value produced in that session.
                return Convert.ToInt32(new SqlCommand("SELECT @@IDENTITY", conn).ExecuteScalar());
            }
        }

        internal static DataTable Query(string sql, params object[] args)
        {
            using (SqlConnection conn = new SqlConnection(connStr()))
            {
                DataTable dt = new DataTable();
                // Fill opens and closes the connection itself, so no Open call is needed here.
                new SqlDataAdapter(Command(conn, sql, args)).Fill(dt);
                return dt;
            }
        }

        /// <summary>
        /// 第pageindex页（从0起）的pagesize行，pagesize为0时全部；每行带countpage（总行数）
        /// </summary>
        internal static DataTable Page(string sql, int pageindex, int pagesize, params object[] args)
        {
            DataTable dt = Query(sql, args);
            int count = dt.Rows.Count;
            dt.Columns.Add("countpage", typeof(int));
            // Walking backwards stops RemoveAt from shifting rows still to be visited. With 25
            // rows, pageindex 1 and pagesize 10, rows 10–19 stay and each gets countpage 25.
            for (int i = count - 1; i >= 0; i--)
            {
                if (pagesize > 0 && (i < pageindex * pagesize || i >= (pageindex + 1) * pagesize))
                {
                    dt.Rows.RemoveAt(i);
                }
                else
                {
                    dt.Rows[i]["countpage"] = count;
                }
            }
            return dt;
        }
    }
}
