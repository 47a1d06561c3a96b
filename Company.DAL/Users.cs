/*
 * Member and shopping-cart data access. Users reads and writes UserInfo rows keyed by UserInfoId,
 * and ShopCart keeps cart lines that link a user to a product with a quantity. Passwords arrive
 * already hashed from Company.BLL.Users, and the login lookup fetches by name only so the hash
 * comparison happens there. Methods taking ReMark or Remark splice it in as the whole where
 * clause.
 */
using System.Data;

namespace Company.DAL
{
    internal class Users
    {
        public int UpUsersPassword(int UsersId, string Password)
        {
            // Stores the string as given; hashing happens in Company.BLL.Users before this call.
            return SqlHelper.Execute("update UserInfo set UserPassword=@Password where UserInfoId=@id", "@Password", Password, "@id", UsersId);
        }

        public int upUserLogin(int UsersId)
        {
            // COALESCE treats a NULL counter as 0, so the first login sets LoginNum to 1. EndTime
            // uses the database clock.
            return SqlHelper.Execute("update UserInfo set LoginNum=COALESCE(LoginNum,0)+1,EndTime=GETDATE() where UserInfoId=@id", "@id", UsersId);
        }

        public int InsUsers(string UserName, string Password, string Phone, string Tel, string Email, string TrueName, string Address, string MailNum, int UsersType)
        {
            return SqlHelper.Insert("insert into UserInfo (UserName,UserPassword,Phone,Tel,Email,TrueName,Address,MailNum,UsersType) values (@UserName,@Password,@Phone,@Tel,@Email,@TrueName,@Address,@MailNum,@UsersType)",
                "@UserName", UserName, "@Password", Password, "@Phone", Phone, "@Tel", Tel, "@Email", Email, "@TrueName", TrueName, "@Address", Address, "@MailNum", MailNum, "@UsersType", UsersType);
        }

        public int UpUsers(int UsersId, string Phone, string Tel, string Email, string TrueName, string Address, string MailNum, int UsersType)
        {
            return SqlHelper.Execute("update UserInfo set Phone=@Phone,Tel=@Tel,Email=@Email,TrueName=@TrueName,Address=@Address,MailNum=@MailNum,UsersType=@UsersType where UserInfoId=@id",
                "@Phone", Phone, "@Tel", Tel, "@Email", Email, "@TrueName", TrueName, "@Address", Address, "@MailNum", MailNum, "@UsersType", UsersType, "@id", UsersId);
        }

        public DataTable GetUsers(string ReMark, int pageindex, int pagesize)
        {
            return SqlHelper.Page("select * from UserInfo where " + ReMark + " order by UserInfoId desc", pageindex, pagesize);
        }

        /// <summary>
        /// 该用户名的会员；密码由Company.BLL.Users核对散列
        /// </summary>
        public DataTable CheckUsers(string UserName)
        {
            // Returns every row with this name, which may be several or none; an empty table means
            // no such member.
            return SqlHelper.Query("select * from UserInfo where UserName=@UserName", "@UserName", UserName);
        }
    }

    internal class ShopCart
    {
        public int UpShopCartNum(int ShopCartId, int Num)
        {
            // Sets TotalNum to Num outright rather than adding to it.
            return SqlHelper.Execute("update ShopCart set TotalNum=@Num where ShopCartId=@id", "@Num", Num, "@id", ShopCartId);
        }

        public int DelShopCart(string Remark)
        {
            // The whole condition comes from the caller; an empty Remark leaves "where" with
            // nothing after it, and the statement fails.
            return SqlHelper.Execute("delete from ShopCart where " + Remark);
        }

        public int InsShopCart(string UserID, int ShopID, int TotalNum)
        {
            // UserID is bound as text while ShopID is an integer; the return value is the new
            // row's identity.
            return SqlHelper.Insert("insert into ShopCart (UserID,ShopID,TotalNum) values (@UserID,@ShopID,@TotalNum)", "@UserID", UserID, "@ShopID", ShopID, "@TotalNum", TotalNum);
        }

        /// <summary>
        /// 购物车的一页，带商品名称与价格
        /// </summary>
        public DataTable ShopCartPage(string ReMark, int pageindex, int pagesize)
        {
            // The left join keeps cart lines whose ShopID has no Product row, with InfoTitle and
            // ProductMoney as NULL. ReMark can refer to columns of either table.
            return SqlHelper.Page("select ShopCart.*,Product.InfoTitle,Product.ProductMoney from ShopCart left join Product on Product.ProductId=ShopCart.ShopID where " + ReMark + " order by ShopCartId desc", pageindex, pagesize);
        }
    }
}
