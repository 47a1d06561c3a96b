/*
 * Manages member accounts that store salted password hashes. Registration and password changes
 * hash the plain password before it reaches Company.DAL.Users, and login fetches rows by user name
 * only, then keeps those whose stored hash matches. HashPassword and CheckPassword must agree on
 * the layout of 16 salt bytes followed by 20 derived bytes. Changing either size or the iteration
 * count makes every stored password fail to verify.
 */
#region Users

using System;
using System.Data;
using System.Linq;
using System.Security.Cryptography;

namespace Company.BLL
{
    public class Users
    {
        /// <summary>
        /// 修改密码
        /// </summary>
        public string UpUsersPassword(int UsersId, string Password)
        {
            return new Company.DAL.Users().UpUsersPassword(UsersId, HashPassword(Password)).ToString();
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
            return new Company.DAL.Users().InsUsers(UserName, HashPassword(Password), Phone, Tel, Email, TrueName, Address, MailNum, UsersType).ToString();
        }
        /// <summary>
        /// 资料修改
        /// </summary>
        public string UpUsers(int UsersId, string Phone, string Tel, string Email, string TrueName, string Address, string MailNum, int UsersType)
        {
            // Leaves the password column alone, so passwords change only through UpUsersPassword.
            return new Company.DAL.Users().UpUsers(UsersId, Phone, Tel, Email, TrueName, Address, MailNum, UsersType).ToString();
        }
        public DataTable GetUsers(string ReMark,int pageindex,int pagesize)
        {
            return new Company.DAL.Users().GetUsers(ReMark, pageindex, pagesize);
        }
        public DataTable CheckUsers(string UserName, string Password)
        {
            DataTable dt = new Company.DAL.Users().CheckUsers(UserName);
            // dt.Select() returns an array of the rows, so removing rows from dt.Rows inside the
            // loop does not disturb the loop. The caller gets an empty table when no row matches.
            foreach (DataRow dr in dt.Select())
            {
                if (!CheckPassword(Password, dr["UserPassword"].ToString().Trim())) dt.Rows.Remove(dr);
            }
            return dt;
        }
        /// <summary>
        /// 密码的存储形式：Base64(16字节随机盐 + PBKDF2散列20字节)
        /// </summary>
        public static string HashPassword(string Password)
        {
            byte[] salt = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) rng.GetBytes(salt);
            return HashPassword(Password, salt);
        }
        private static string HashPassword(string Password, byte[] salt)
        {
            // 10000 is the PBKDF2 iteration count. The same password, salt and count always give
            // the same 20 bytes, which lets CheckPassword recompute the hash and compare.
            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(Password, salt, 10000))
            {
                // 36 bytes is 16 salt bytes plus 20 hash bytes, which Base64-encodes to 48
                // characters.
                byte[] stored = new byte[36];
                salt.CopyTo(stored, 0);
                pbkdf2.GetBytes(20).CopyTo(stored, 16);
                return Convert.ToBase64String(stored);
            }
        }
        private static bool CheckPassword(string Password, string stored)
        {
            try
            {
                byte[] bytes = Convert.FromBase64String(stored);
                // Stored values that are not Base64 (caught below) or not 36 bytes long count as
                // wrong passwords. Otherwise the first 16 bytes are reused as the salt, and the
                // newly encoded string must equal the stored one.
                return bytes.Length == 36 && HashPassword(Password, bytes.Take(16).ToArray()) == stored;
            }
            catch (FormatException)
            {
                return false;
            }
        }
    }
}
#endregion
