/*
 * Custom fields for the content types: each Field row describes an extra column in the content
 * table named by InTable.TableName. Adding or removing a field also changes that table's schema.
 * The schema change runs before the Field row is written or deleted, so a failed ALTER leaves the
 * Field table untouched.
 */
using System.Data;

namespace Company.DAL
{
    internal class Field
    {
        /// <summary>
        /// 字段类型1-7对应的列类型
        /// </summary>
        private static string ColumnType(int FieldType)
        {
            // Index 0 also maps to text. A FieldType outside 0–7 throws IndexOutOfRangeException
            // before any SQL runs.
            return new string[] { "text", "varchar(100)", "text", "DateTime", "int", "varchar(200)", "text", "text" }[FieldType];
        }

        public DataTable GetFieldByType(int Type)
        {
            DataTable dt = SqlHelper.Query("select * from Field where Type=@Type order by Gradation", "@Type", Type);
            dt.Columns.Add("countId", typeof(int));
            foreach (DataRow row in dt.Rows)
            {
                // Every row gets the same value, the number of fields of this Type; with three
                // fields, each row has countId 3.
                row["countId"] = dt.Rows.Count;
            }
            return dt;
        }

        public DataTable GetFieldById(int FieldId)
        {
            return SqlHelper.Query("select * from Field where FieldId=@FieldId", "@FieldId", FieldId);
        }

        /// <summary>
        /// 增加字段及类型表中的列，列已存在时抛出异常
        /// </summary>
        public string InsField(string FieldName, string FieldMarker, int FieldType, int Type, int Gradation, int Postion, string FieldText, int IsNullColumn)
        {
            // FieldName goes into the DDL as given. For example, Type 2, FieldType 3 and FieldName
            // Extra run ALTER TABLE News ADD Extra DateTime.
            SqlHelper.Execute("ALTER TABLE " + InTable.TableName(Type) + " ADD " + FieldName + " " + ColumnType(FieldType));
            return SqlHelper.Insert("insert into Field (FieldName,FieldMarker,FieldType,Type,Gradation,Postion,FieldText,IsNullColumn) values (@FieldName,@FieldMarker,@FieldType,@Type,@Gradation,@Postion,@FieldText,@IsNullColumn)",
                "@FieldName", FieldName, "@FieldMarker", FieldMarker, "@FieldType", FieldType, "@Type", Type, "@Gradation", Gradation, "@Postion", Postion, "@FieldText", FieldText, "@IsNullColumn", IsNullColumn).ToString();
        }

        public int UpField(int FieldId, string FieldName, string FieldMarker, int FieldType, int Type, int Gradation, int Postion, string FieldText, int IsNullColumn)
        {
            // Changes only the Field row; the content table's column keeps its name and type.
            return SqlHelper.Execute("update Field set FieldName=@FieldName,FieldMarker=@FieldMarker,FieldType=@FieldType,Type=@Type,Gradation=@Gradation,Postion=@Postion,FieldText=@FieldText,IsNullColumn=@IsNullColumn where FieldId=@FieldId",
                "@FieldName", FieldName, "@FieldMarker", FieldMarker, "@FieldType", FieldType, "@Type", Type, "@Gradation", Gradation, "@Postion", Postion, "@FieldText", FieldText, "@IsNullColumn", IsNullColumn, "@FieldId", FieldId);
        }

        /// <summary>
        /// 删除字段（逗号分隔的ID）及其列
        /// </summary>
        public int DeField(string StrFieldId)
        {
            int count = 0;
            // "3,7" deletes fields 3 and 7. An empty or non-numeric piece makes int.Parse throw,
            // and pieces handled before it stay deleted.
            foreach (string id in StrFieldId.Split(','))
            {
                DataTable dt = GetFieldById(int.Parse(id));
                if (dt.Rows.Count == 0)
                {
                    // Unknown IDs are skipped and do not add to the count.
                    continue;
                }
                SqlHelper.Execute("ALTER TABLE " + InTable.TableName((int)dt.Rows[0]["Type"]) + " DROP COLUMN " + dt.Rows[0]["FieldName"]);
                count += SqlHelper.Execute("delete from Field where FieldId=@FieldId", "@FieldId", int.Parse(id));
            }
            return count;
        }
    }
}
