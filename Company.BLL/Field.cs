/*
 * Custom-field lookups, inserts, updates and deletes pass straight to the data layer's Field
 * class, one new object per call.
 */
#region Field

using System;
using System.Data;

namespace Company.BLL
{
    public class Field
    {
        /// <summary>
        /// 根据类型获取自定义字段
        /// </summary>
        public DataTable GetFieldByType(int Type)
        {
            return new Company.DAL.Field().GetFieldByType(Type);
        }
        /// <summary>
        /// 自定义字段
        /// </summary>
        public DataTable GetFieldById(int FieldId)
        {
            return new Company.DAL.Field().GetFieldById(FieldId);
        }
        /// <summary>
        /// 增加自定义字段
        /// </summary>
        public string InsField(string FieldName, string FieldMarker, int FieldType, int Type, int Gradation, int Postion, string FieldText, int IsNullColumn)
        {
            // No ToString here, unlike UpField and DeField: the data layer's insert result is
            // returned directly, so it already has a string type.
            return new Company.DAL.Field().InsField(FieldName, FieldMarker, FieldType, Type, Gradation, Postion, FieldText, IsNullColumn);
        }
        /// <summary>
        /// 修改自定义字段
        /// </summary>
        public string UpField(int FieldId, string FieldName, string FieldMarker, int FieldType, int Type, int Gradation, int Postion, string FieldText, int IsNullColumn)
        {
            // The eight shared arguments pass by position; FieldType, Type, Gradation, Postion and
            // IsNullColumn are all ints, so mixing their order would compile silently.
            return new Company.DAL.Field().UpField(FieldId, FieldName, FieldMarker, FieldType, Type, Gradation, Postion, FieldText, IsNullColumn).ToString();
        }
        /// <summary>
        /// 删除自定义字段
        /// </summary>
        public string DeField(string StrFieldId)
        {
            // StrFieldId goes through as one string, unparsed by this layer.
            return new Company.DAL.Field().DeField(StrFieldId).ToString();
        }
    }
}
#endregion
