/*
 * Friend-link reads and writes pass through to the data layer: lookups by id or link type return
 * its DataTable, updates and deletes return its result as text.
 */
#region FriendLink

using System.Data;

namespace Company.BLL
{
    public class FriendLink
    {
        public DataTable GetFriendLink()
        {
            return new Company.DAL.FriendLink().GetFriendLink();
        }
        public DataTable GetFriendLinkById(int FriendLinkId)
        {
            return new Company.DAL.FriendLink().GetFriendLinkById(FriendLinkId);
        }
        public DataTable GetFriendLinkByLinkType(int LinkType)
        {
            return new Company.DAL.FriendLink().GetFriendLinkByLinkType(LinkType);
        }
        public string InsFriendLink(int LinkType, string LinkAddress, string LinkInfo, string Explain, int Gadation, string LinkName)
        {
            // Returned without ToString, so the data layer's insert already yields a string,
            // unlike the update and delete below.
            return new Company.DAL.FriendLink().InsFriendLink(LinkType, LinkAddress, LinkInfo, Explain, Gadation, LinkName);
        }
        public string UpFriendLink(int FriendLinkId, int LinkType, string LinkAddress, string LinkInfo, string Explain, int Gadation, string LinkName)
        {
            return new Company.DAL.FriendLink().UpFriendLink(FriendLinkId, LinkType, LinkAddress, LinkInfo, Explain, Gadation, LinkName).ToString();
        }
        /// <summary>
        /// FriendLinkId is a string here but an int in the lookup and update, and is passed on
        /// unconverted.
        /// </summary>
        public string DeFriendLink(string FriendLinkId)
        {
            return new Company.DAL.FriendLink().DeFriendLink(FriendLinkId).ToString();
        }
    }
}
#endregion
