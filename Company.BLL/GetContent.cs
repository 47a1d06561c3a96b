/*
 * Passes ids, a table name and an id column name unchanged to the data layer and returns its
 * DataTable.
 */
#region GetContent

using System.Data;

namespace Company.BLL
{
    public class GetContent
    {
        public DataTable GetTable(string StrId, string TableName, string TableId)
        {
            return new Company.DAL.GetContent().GetTable(StrId, TableName, TableId);
        }
    }
}
#endregion
