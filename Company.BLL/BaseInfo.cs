/*
 * Forwards site-wide base settings to and from the data layer, returning the update's result as
 * text and the read's DataTable unchanged.
 */
#region BaseInfo

using System.Data;

namespace Company.BLL
{
    public class BaseInfo
    {
        public string upBaseInfo(string BaseName, string BaseLogo, string SeoKeyword, string SeoDescription, string Author, string Copyright, string StatisticsCode)
        {
            return new Company.DAL.BaseInfo().upBaseInfo(BaseName, BaseLogo, SeoKeyword, SeoDescription, Author, Copyright, StatisticsCode).ToString();
        }
        /// <summary>
        /// The AjaxPro attribute exposes this read to client-side script calls.
        /// </summary>
        [AjaxPro.AjaxMethodAttribute]
        public DataTable GetBaseInfo()
        {
            return new Company.DAL.BaseInfo().GetBaseInfo();
        }
    }
}
#endregion
