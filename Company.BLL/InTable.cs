/*
 * Business-layer front for the generic content tables. Each method builds a fresh
 * Company.DAL.InTable, passes its arguments on unchanged, and turns integer results (new row IDs
 * or affected-row counts) into strings. Type numbers and where-clause text go through untouched,
 * so the data layer decides the table mapping and the paging rules.
 */
#region InTable

using System;
using System.Data;

namespace Company.BLL
{
    public class InTable
    {
        /// <summary>
        /// 添加主表信息
        /// </summary>
        public string InsTable(string TableInfo, string TableInfovalue, string Table)
        {
            return new Company.DAL.InTable().InsTable(TableInfo,TableInfovalue, Table).ToString();
        }
        /// <summary>
        ///修改信息
        /// </summary>
        public string UpTableClickNum(int ModId, int Type, string ReMark)
        { 
            return new Company.DAL.InTable().UpTableClickNum(ModId, Type, ReMark).ToString();
        }
        /// <summary>
        /// 修改静态文件
        /// </summary>
        public string UpTable(string StrId, string TableName, string TableId, string ReMark)
        {
            return new Company.DAL.InTable().UpTable(StrId, TableName, TableId, ReMark).ToString();
        }
        /// <summary>
        /// 按ID取一条信息
        /// </summary>
        public DataTable GetModById(int ModId, int Type)
        {
            return new Company.DAL.InTable().GetModById(ModId, Type);
        }
        /// <summary>
        /// Returns one page of rows from the Type's table that match the ReMark condition, newest
        /// ID first, with the total match count in each row's countpage column.
        /// </summary>
        public DataTable GetMod(int Type, string ReMark, int pageindex, int pagesize)
        {
            return new Company.DAL.InTable().GetMod(Type, ReMark, pageindex, pagesize);
        }
        /// <summary>
        /// 显示分页数量
        /// </summary>
        public DataTable GetModCount(int Type, string ReMark)
        {
            return new Company.DAL.InTable().GetModCount(Type, ReMark);
        }
    }
}
#endregion
