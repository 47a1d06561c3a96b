/*
 * Data access for site-wide settings and shared content operations. BaseInfo, PageInfo and
 * DefaultFlash read and update settings tables. DelContent and GetContent delete or read one row
 * of any table, given its name and key column. FriendLink manages the link list ordered by
 * Gadation. All values are passed as SqlHelper parameters; only table and column names are spliced
 * into the SQL.
 */
using System.Data;

namespace Company.DAL
{
    internal class BaseInfo
    {
        public int upBaseInfo(string BaseName, string BaseLogo, string SeoKeyword, string SeoDescription, string Author, string Copyright, string StatisticsCode)
        {
            // There is no where clause, so every BaseInfo row receives these values. The return
            // value is the number of rows changed, which is 0 when the table is empty.
            return SqlHelper.Execute("update BaseInfo set BaseName=@BaseName,BaseLogo=@BaseLogo,SeoKeyword=@SeoKeyword,SeoDescription=@SeoDescription,Author=@Author,Copyright=@Copyright,StatisticsCode=@StatisticsCode",
                "@BaseName", BaseName, "@BaseLogo", BaseLogo, "@SeoKeyword", SeoKeyword, "@SeoDescription", SeoDescription, "@Author", Author, "@Copyright", Copyright, "@StatisticsCode", StatisticsCode);
        }

        public DataTable GetBaseInfo()
        {
            return SqlHelper.Query("select * from BaseInfo");
        }
    }

    internal class PageInfo
    {
        public int upPageInfo(string CompanyName, string CompanyAddress, string CompanyPhone, string CompanyTel, string CompanyFax, string Companyqq, string CompanyPost, string CompanyEmail, string CompanyHttp, string CompanyNews, string CompSynopsis, string CompanyCase, string Copyright)
        {
            // Like upBaseInfo, this updates every PageInfo row at once and returns the count. An
            // empty table stays empty, since nothing is inserted.
            return SqlHelper.Execute("update PageInfo set CompanyName=@CompanyName,CompanyAddress=@CompanyAddress,CompanyPhone=@CompanyPhone,CompanyTel=@CompanyTel,CompanyFax=@CompanyFax,Companyqq=@Companyqq,CompanyPost=@CompanyPost,CompanyEmail=@CompanyEmail,CompanyHttp=@CompanyHttp,CompanyNews=@CompanyNews,CompSynopsis=@CompSynopsis,CompanyCase=@CompanyCase,Copyright=@Copyright",
                "@CompanyName", CompanyName, "@CompanyAddress", CompanyAddress, "@CompanyPhone", CompanyPhone, "@CompanyTel", CompanyTel, "@CompanyFax", CompanyFax, "@Companyqq", Companyqq, "@CompanyPost", CompanyPost, "@CompanyEmail", CompanyEmail, "@CompanyHttp", CompanyHttp, "@CompanyNews", CompanyNews, "@CompSynopsis", CompSynopsis, "@CompanyCase", CompanyCase, "@Copyright", Copyright);
        }

        public DataTable GetPageInfo()
        {
            return SqlHelper.Query("select * from PageInfo");
        }
    }

    internal class DefaultFlash
    {
        public int upDefaultFlash(string DefaultFlashUrl, string DefaultFlashLink)
        {
            // Updates every DefaultFlash row and returns the number of rows changed.
            return SqlHelper.Execute("update DefaultFlash set DefaultFlashUrl=@DefaultFlashUrl,DefaultFlashLink=@DefaultFlashLink", "@DefaultFlashUrl", DefaultFlashUrl, "@DefaultFlashLink", DefaultFlashLink);
        }

        public DataTable GetDefaultFlash()
        {
            return SqlHelper.Query("select * from DefaultFlash");
        }
    }

    internal class DelContent
    {
        public int DeTable(string StrId, string TableName, string TableId)
        {
            // StrId must be a single integer. int.Parse throws FormatException on text such as
            // "1,2" before any connection opens.
            return SqlHelper.Execute("delete from " + TableName + " where " + TableId + "=@id", "@id", int.Parse(StrId));
        }
    }

    internal class GetContent
    {
        public DataTable GetTable(string StrId, string TableName, string TableId)
        {
            // TableName and TableId are spliced in as given, so they must be exact names such as
            // News and NewsId. StrId is parsed and bound as @id.
            return SqlHelper.Query("select * from " + TableName + " where " + TableId + "=@id", "@id", int.Parse(StrId));
        }
    }

    internal class FriendLink
    {
        public DataTable GetFriendLink()
        {
            // Gadation sets the display order, ascending; rows with equal values come back in no
            // fixed order.
            return SqlHelper.Query("select * from FriendLink order by Gadation");
        }

        public DataTable GetFriendLinkById(int FriendLinkId)
        {
            return SqlHelper.Query("select * from FriendLink where FriendLinkId=@id", "@id", FriendLinkId);
        }

        public DataTable GetFriendLinkByLinkType(int LinkType)
        {
            return SqlHelper.Query("select * from FriendLink where LinkType=@LinkType order by Gadation", "@LinkType", LinkType);
        }

        public string InsFriendLink(int LinkType, string LinkAddress, string LinkInfo, string Explain, int Gadation, string LinkName)
        {
            // Returns the new FriendLinkId converted to a string.
            return SqlHelper.Insert("insert into FriendLink (LinkType,LinkAddress,LinkInfo,Explain,Gadation,LinkName) values (@LinkType,@LinkAddress,@LinkInfo,@Explain,@Gadation,@LinkName)",
                "@LinkType", LinkType, "@LinkAddress", LinkAddress, "@LinkInfo", LinkInfo, "@Explain", Explain, "@Gadation", Gadation, "@LinkName", LinkName).ToString();
        }

        public int UpFriendLink(int FriendLinkId, int LinkType, string LinkAddress, string LinkInfo, string Explain, int Gadation, string LinkName)
        {
            // Rewrites every column of the link, so unchanged fields must be passed back with
            // their current values.
            return SqlHelper.Execute("update FriendLink set LinkType=@LinkType,LinkAddress=@LinkAddress,LinkInfo=@LinkInfo,Explain=@Explain,Gadation=@Gadation,LinkName=@LinkName where FriendLinkId=@id",
                "@LinkType", LinkType, "@LinkAddress", LinkAddress, "@LinkInfo", LinkInfo, "@Explain", Explain, "@Gadation", Gadation, "@LinkName", LinkName, "@id", FriendLinkId);
        }

        public int DeFriendLink(string FriendLinkId)
        {
            // Takes one ID as text and parses it with int.Parse, so a list or a blank value throws
            // instead of deleting.
            return SqlHelper.Execute("delete from FriendLink where FriendLinkId=@id", "@id", int.Parse(FriendLinkId));
        }
    }
}
