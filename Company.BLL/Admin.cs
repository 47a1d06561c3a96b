/*
 * Passes administrator account operations from callers through to the data layer's Admin class
 * without checking or changing any argument. Every method builds a fresh data-layer object per
 * call, so no state is kept between calls and no call order is required. Write operations turn the
 * data layer's result into text with ToString, while queries hand back its DataTable as is.
 */
#region Admin

using System.Data;

namespace Company.BLL
{
    public class Admin
    {
        /// <summary>
        /// 增加管理员
        /// </summary>
        public string InsAdmin(string AminName, string AdminPassword, string AdminTrueName, string AdminSex, string AdminPhone, string AdminTel, string AdminEmail, string AdminQq, string AdminMsn, string AdminTaobao, string AdminIntro, string AdminIntropower, string AdminHandpower, string AdminColumnpower, string EndIp)
        {
            // All fifteen arguments are strings passed by position, so their order must match the
            // data-layer signature exactly; a swapped pair would still compile.
            return new Company.DAL.Admin().InsAdmin(AminName, AdminPassword, AdminTrueName, AdminSex, AdminPhone, AdminTel, AdminEmail, AdminQq, AdminMsn, AdminTaobao, AdminIntro, AdminIntropower, AdminHandpower, AdminColumnpower, EndIp).ToString();
        }
        /// <summary>
        /// 修改管理员
        /// </summary>
        public string UpAdmin(int AdminId, string AminName, string AdminPassword, string AdminTrueName, string AdminSex, string AdminPhone, string AdminTel, string AdminEmail, string AdminQq, string AdminMsn, string AdminTaobao, string AdminIntro, string AdminIntropower, string AdminHandpower, string AdminColumnpower)
        {
            // Unlike the insert, no EndIp is passed here; this layer hands an IP on only through
            // InsAdmin and upAdminLogin.
            return new Company.DAL.Admin().UpAdmin(AdminId, AminName, AdminPassword, AdminTrueName, AdminSex, AdminPhone, AdminTel, AdminEmail, AdminQq, AdminMsn, AdminTaobao, AdminIntro, AdminIntropower, AdminHandpower, AdminColumnpower).ToString();
        }
        /// <summary>
        /// 删除管理员
        /// </summary>
        public string DelAdmin(int AdminId)
        {
            return new Company.DAL.Admin().DelAdmin(AdminId).ToString();
        }
        /// <summary>
        /// 修改管理员登陆信息
        /// </summary>
        public string upAdminLogin(int AdminId, string EndIp)
        {
            return new Company.DAL.Admin().upAdminLogin(AdminId,EndIp).ToString();
        }
        /// <summary>
        /// 管理员查询
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable GetAdmin(string Remark)
        {
            return new Company.DAL.Admin().GetAdmin(Remark);
        }
        /// <summary>
        /// 查询管理员分页
        /// </summary>
        public DataTable GetAdminPage(string Remark, int pageindex, int pagesize)
        {
            // pageindex and pagesize are not range-checked here, so zero or negative values reach
            // the data layer as given.
            return new Company.DAL.Admin().GetAdminPage(Remark, pageindex, pagesize);
        }
    }
}
#endregion
