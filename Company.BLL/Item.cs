/*
 * Item create, update, picture update and four kinds of lookup all forward to the data layer's
 * Item class, building a new object per call and keeping no state. Writes return the data layer's
 * result as text; reads return its DataTable unchanged.
 */
#region Item

using System;
using System.Data;

namespace Company.BLL
{
    public class Item
    {
        /// <summary>
        /// 增加栏目
        /// </summary>
        public string InsItem(string ItemName, int ItemOrder, int Display, int OpenModel, int ItemAttribute, string ItemUrl, int ItemType, string ItemFolder, string StaticPage, string SeoKeyword, string SeoDescription, int Attribute, int ItemSmallType)
        {
            // Thirteen arguments, seven of them ints (ItemOrder, Display, OpenModel,
            // ItemAttribute, ItemType, Attribute, ItemSmallType), pass by position, so their order
            // must match the data-layer signature or values land in the wrong field with no
            // compile error.
            return new Company.DAL.Item().InsItem(ItemName, ItemOrder, Display, OpenModel, ItemAttribute, ItemUrl, ItemType, ItemFolder, StaticPage, SeoKeyword, SeoDescription, Attribute, ItemSmallType).ToString();
        }
        /// <summary>
        /// 修改栏目
        /// </summary>
        public string UpItem(int ItemId, string ItemName, int ItemOrder, int Display, int OpenModel, int ItemAttribute, string ItemUrl, int ItemType, string ItemFolder, string StaticPage, string SeoKeyword, string SeoDescription, int Attribute, int ItemSmallType)
        {
            // Same order as InsItem with ItemId first; nothing here checks that the id exists.
            return new Company.DAL.Item().UpItem(ItemId, ItemName, ItemOrder, Display, OpenModel, ItemAttribute, ItemUrl, ItemType, ItemFolder, StaticPage, SeoKeyword, SeoDescription, Attribute, ItemSmallType).ToString();
        }
        /// <summary>
        /// 修改栏目图片
        /// </summary>
        public string upItemFlash(int ItemId, int FlashType, string FlashUrl, string FlashLink)
        {
            // Updates only the picture-related values for one ItemId, apart from the full UpItem
            // call.
            return new Company.DAL.Item().upItemFlash(ItemId, FlashType, FlashUrl, FlashLink).ToString();
        }
        /// <summary>
        /// 获取栏目
        /// </summary>
        public DataTable GetItemByType(int ItemType)
        {
            return new Company.DAL.Item().GetItemByType(ItemType);
        }
        /// <summary>
        /// 获取栏目
        /// </summary>
        public DataTable GetItemByRemark(string Remark)
        {
            // Remark is passed as given, with null or empty left for the data layer to interpret.
            return new Company.DAL.Item().GetItemByRemark(Remark);
        }
        /// <summary>
        /// 获取栏目
        /// </summary>
        public DataTable GetItemById(int ItemId)
        {
            return new Company.DAL.Item().GetItemById(ItemId);
        }
        /// <summary>
        /// 获取栏目
        /// </summary>
        public DataTable GetItemByAttribute(int Attribute)
        {
            return new Company.DAL.Item().GetItemByAttribute(Attribute);
        }
    }
}
#endregion
