/*
 * Forwards ids, a table name and an id column name unchanged to the data layer's delete.
 */
#region DelContent


namespace Company.BLL
{
    public class DelContent
    {
        public string DeTable(string StrId, string TableName, string TableId)
        {
            return new Company.DAL.DelContent().DeTable(StrId, TableName, TableId).ToString();
        }
    }
}
#endregion
