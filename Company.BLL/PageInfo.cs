/*
 * Company page details pass through to the data layer: the thirteen-argument update returns the
 * data layer's result as text, and the read returns its DataTable.
 */
#region PageInfo

using System.Data;

namespace Company.BLL
{
    public class PageInfo
    {

        public string upPageInfo(string CompanyName, string CompanyAddress, string CompanyPhone, string CompanyTel, string CompanyFax, string Companyqq, string CompanyPost, string CompanyEmail, string CompanyHttp, string CompanyNews, string CompSynopsis, string CompanyCase, string Copyright)
        {
            return new Company.DAL.PageInfo().upPageInfo(CompanyName, CompanyAddress, CompanyPhone, CompanyTel, CompanyFax, Companyqq, CompanyPost, CompanyEmail, CompanyHttp, CompanyNews, CompSynopsis, CompanyCase, Copyright).ToString();
        }
        /// <summary>
        /// The AjaxPro attribute makes GetPageInfo callable from browser script as well as from
        /// server code.
        /// </summary>
        [AjaxPro.AjaxMethodAttribute]
        public DataTable GetPageInfo()
        {
            return new Company.DAL.PageInfo().GetPageInfo();
        }
    }
}
#endregion
