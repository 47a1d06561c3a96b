/*
 * Data access for Item rows through SqlHelper. The insert and the full update bind every column as
 * a parameter, and upItemFlash changes only the three flash columns. Each reader returns rows
 * sorted by ItemOrder ascending.
 */
using System.Data;

namespace Company.DAL
{
    internal class Item
    {
        public int InsItem(string ItemName, int ItemOrder, int Display, int OpenModel, int ItemAttribute, string ItemUrl, int ItemType, string ItemFolder, string StaticPage, string SeoKeyword, string SeoDescription, int Attribute, int ItemSmallType)
        {
            // Returns the new ItemId. FlashType, FlashUrl and FlashLink are not written here;
            // upItemFlash sets them.
            return SqlHelper.Insert("insert into Item (ItemName,ItemOrder,Display,OpenModel,ItemAttribute,ItemUrl,ItemType,ItemFolder,StaticPage,SeoKeyword,SeoDescription,Attribute,ItemSmallType) values (@ItemName,@ItemOrder,@Display,@OpenModel,@ItemAttribute,@ItemUrl,@ItemType,@ItemFolder,@StaticPage,@SeoKeyword,@SeoDescription,@Attribute,@ItemSmallType)",
                "@ItemName", ItemName, "@ItemOrder", ItemOrder, "@Display", Display, "@OpenModel", OpenModel, "@ItemAttribute", ItemAttribute, "@ItemUrl", ItemUrl, "@ItemType", ItemType, "@ItemFolder", ItemFolder, "@StaticPage", StaticPage, "@SeoKeyword", SeoKeyword, "@SeoDescription", SeoDescription, "@Attribute", Attribute, "@ItemSmallType", ItemSmallType);
        }

        public int UpItem(int ItemId, string ItemName, int ItemOrder, int Display, int OpenModel, int ItemAttribute, string ItemUrl, int ItemType, string ItemFolder, string StaticPage, string SeoKeyword, string SeoDescription, int Attribute, int ItemSmallType)
        {
            // Rewrites every column except the flash ones, so an edit of only some fields must
            // still pass the current values of the others.
            return SqlHelper.Execute("update Item set ItemName=@ItemName,ItemOrder=@ItemOrder,Display=@Display,OpenModel=@OpenModel,ItemAttribute=@ItemAttribute,ItemUrl=@ItemUrl,ItemType=@ItemType,ItemFolder=@ItemFolder,StaticPage=@StaticPage,SeoKeyword=@SeoKeyword,SeoDescription=@SeoDescription,Attribute=@Attribute,ItemSmallType=@ItemSmallType where ItemId=@ItemId",
                "@ItemName", ItemName, "@ItemOrder", ItemOrder, "@Display", Display, "@OpenModel", OpenModel, "@ItemAttribute", ItemAttribute, "@ItemUrl", ItemUrl, "@ItemType", ItemType, "@ItemFolder", ItemFolder, "@StaticPage", StaticPage, "@SeoKeyword", SeoKeyword, "@SeoDescription", SeoDescription, "@Attribute", Attribute, "@ItemSmallType", ItemSmallType, "@ItemId", ItemId);
        }

        public int upItemFlash(int ItemId, int FlashType, string FlashUrl, string FlashLink)
        {
            return SqlHelper.Execute("update Item set FlashType=@FlashType,FlashUrl=@FlashUrl,FlashLink=@FlashLink where ItemId=@ItemId", "@FlashType", FlashType, "@FlashUrl", FlashUrl, "@FlashLink", FlashLink, "@ItemId", ItemId);
        }

        public DataTable GetItemByType(int ItemType)
        {
            // ItemType is bound as a parameter; an unknown type gives an empty table rather than
            // an error.
            return SqlHelper.Query("select * from Item where ItemType=@ItemType order by ItemOrder", "@ItemType", ItemType);
        }

        public DataTable GetItemByRemark(string Remark)
        {
            // Remark becomes the whole where clause and must be a complete condition. The order by
            // is appended after it, so Remark cannot carry its own ordering.
            return SqlHelper.Query("select * from Item where " + Remark + " order by ItemOrder");
        }

        public DataTable GetItemById(int ItemId)
        {
            return SqlHelper.Query("select * from Item where ItemId=@ItemId", "@ItemId", ItemId);
        }

        /// <summary>
        /// 下级栏目，0为顶级
        /// </summary>
        public DataTable GetItemByAttribute(int Attribute)
        {
            // Attribute is compared by equality, so passing 0 returns exactly the rows stored with
            // 0.
            return SqlHelper.Query("select * from Item where Attribute=@Attribute order by ItemOrder", "@Attribute", Attribute);
        }
    }
}
