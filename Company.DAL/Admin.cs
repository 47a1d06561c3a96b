/*
 * Data access for administrator accounts, all through SqlHelper. Inserts and updates bind every
 * column as a named parameter. GetAdmin and GetAdminPage splice the caller's Remark text in as the
 * whole where clause, so it must be a complete condition such as 1=1. Passwords are stored exactly
 * as passed in.
 */
using System.Data;

namespace Company.DAL
{
    internal class Admin
    {
        public int InsAdmin(string AminName, string AdminPassword, string AdminTrueName, string AdminSex, string AdminPhone, string AdminTel, string AdminEmail, string AdminQq, string AdminMsn, string AdminTaobao, string AdminIntro, string AdminIntropower, string AdminHandpower, string AdminColumnpower, string EndIp)
        {
            // A new admin starts with LoginNum 0; the return value is the new AdminId from
            // SqlHelper.Insert.
            return SqlHelper.Insert("insert into Admin (AminName,AdminPassword,AdminTrueName,AdminSex,AdminPhone,AdminTel,AdminEmail,AdminQq,AdminMsn,AdminTaobao,AdminIntro,AdminIntropower,AdminHandpower,AdminColumnpower,LoginNum,EndIp) values (@AminName,@AdminPassword,@AdminTrueName,@AdminSex,@AdminPhone,@AdminTel,@AdminEmail,@AdminQq,@AdminMsn,@AdminTaobao,@AdminIntro,@AdminIntropower,@AdminHandpower,@AdminColumnpower,0,@EndIp)",
                "@AminName", AminName, "@AdminPassword", AdminPassword, "@AdminTrueName", AdminTrueName, "@AdminSex", AdminSex, "@AdminPhone", AdminPhone, "@AdminTel", AdminTel, "@AdminEmail", AdminEmail, "@AdminQq", AdminQq, "@AdminMsn", AdminMsn, "@AdminTaobao", AdminTaobao, "@AdminIntro", AdminIntro, "@AdminIntropower", AdminIntropower, "@AdminHandpower", AdminHandpower, "@AdminColumnpower", AdminColumnpower, "@EndIp", EndIp);
        }

        public int UpAdmin(int AdminId, string AminName, string AdminPassword, string AdminTrueName, string AdminSex, string AdminPhone, string AdminTel, string AdminEmail, string AdminQq, string AdminMsn, string AdminTaobao, string AdminIntro, string AdminIntropower, string AdminHandpower, string AdminColumnpower)
        {
            // Overwrites every editable column, including AdminPassword, so callers must pass the
            // current values of any fields they mean to keep.
            return SqlHelper.Execute("update Admin set AminName=@AminName,AdminPassword=@AdminPassword,AdminTrueName=@AdminTrueName,AdminSex=@AdminSex,AdminPhone=@AdminPhone,AdminTel=@AdminTel,AdminEmail=@AdminEmail,AdminQq=@AdminQq,AdminMsn=@AdminMsn,AdminTaobao=@AdminTaobao,AdminIntro=@AdminIntro,AdminIntropower=@AdminIntropower,AdminHandpower=@AdminHandpower,AdminColumnpower=@AdminColumnpower where AdminId=@AdminId",
                "@AminName", AminName, "@AdminPassword", AdminPassword, "@AdminTrueName", AdminTrueName, "@AdminSex", AdminSex, "@AdminPhone", AdminPhone, "@AdminTel", AdminTel, "@AdminEmail", AdminEmail, "@AdminQq", AdminQq, "@AdminMsn", AdminMsn, "@AdminTaobao", AdminTaobao, "@AdminIntro", AdminIntro, "@AdminIntropower", AdminIntropower, "@AdminHandpower", AdminHandpower, "@AdminColumnpower", AdminColumnpower, "@AdminId", AdminId);
        }

        public int DelAdmin(int AdminId)
        {
            // Returns 1 when a row with that ID existed and 0 otherwise.
            return SqlHelper.Execute("delete from Admin where AdminId=@AdminId", "@AdminId", AdminId);
        }

        public int upAdminLogin(int AdminId, string EndIp)
        {
            // Increments the login counter and stamps EndTime with the database server's clock,
            // not the web server's.
            return SqlHelper.Execute("update Admin set LoginNum=LoginNum+1,EndTime=GETDATE(),EndIp=@EndIp where AdminId=@AdminId", "@EndIp", EndIp, "@AdminId", AdminId);
        }

        public DataTable GetAdmin(string Remark)
        {
            return SqlHelper.Query("select * from Admin where " + Remark);
        }

        public DataTable GetAdminPage(string Remark, int pageindex, int pagesize)
        {
            // Rows come newest AdminId first; SqlHelper.Page then keeps the requested page and
            // adds countpage.
            return SqlHelper.Page("select * from Admin where " + Remark + " order by AdminId desc", pageindex, pagesize);
        }
    }
}
