#region Users

using System.Data;

namespace Company.BLL
{
    public class Users
    {
        /// <summary>
        /// 修改密码
        /// </summary>
        public string UpUsersPassword(int UsersId, string Password)
        {
            return new Company.DAL.Users().UpUsersPassword(UsersId, Password).ToString();
        }
        /// <summary>
        /// 记录登陆信息
        /// </summary>
        public string upUserLogin(int UsersId)
        {
            return new Company.DAL.Users().upUserLogin(UsersId).ToString();
        }
        /// <summary>
        /// 会员注册
        /// </summary>
        public string InsUsers(string UserName, string Password, string Phone, string Tel, string Email, string TrueName, string Address, string MailNum, int UsersType)
        {
            return new Company.DAL.Users().InsUsers(UserName, Password, Phone, Tel, Email, TrueName, Address, MailNum, UsersType).ToString();
        }
        /// <summary>
        /// 资料修改
        /// </summary>
        public string UpUsers(int UsersId, string Phone, string Tel, string Email, string TrueName, string Address, string MailNum, int UsersType)
        {
            return new Company.DAL.Users().UpUsers(UsersId, Phone, Tel, Email, TrueName, Address, MailNum, UsersType).ToString();
        }
        public DataTable GetUsers(string ReMark,int pageindex,int pagesize)
        {
            return new Company.DAL.Users().GetUsers(ReMark, pageindex, pagesize);
        }
        public DataTable CheckUsers(string UserName, string Password)
        {
            return new Company.DAL.Users().CheckUsers(UserName, Password);
        }
    }
}
#endregion
