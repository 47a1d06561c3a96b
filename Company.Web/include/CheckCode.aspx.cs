/*
 * Builds a six-character random code, appends the cookie that SetCookie.selSetCookie makes from
 * the name htpCheckCode, the key valCheckCode and that code, and then returns the same code drawn
 * as a small JPEG as the whole response. Page_Load creates the code first and appends the cookie.
 * CreateImage then clears the buffered body and writes the image bytes.
 */
namespace ASP {
    using System.Drawing;
    using System.Drawing.Imaging;
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    
    
    public class include_CheckCode : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
        
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        
        private string CreateRandomCode(int codeCount) {
            // This list holds 35 symbols, so the index t below runs from 0 to 34. Splitting on
            // commas makes each entry a single character.
            string allChar = "0,1,2,3,4,5,6,7,8,9,A,B,C,D,E,F,G,H,I,J,K,L,M,N,O,P,Q,R,S,T,U,W,X,Y,Z";
            string[] allCharArray = allChar.Split(',');
            string randomCode = "";
            int temp = -1;
            System.Security.Cryptography.RandomNumberGenerator rand = System.Security.Cryptography.RandomNumberGenerator.Create();
            byte[] buffer = new byte[4];
            for (int i = 0; (i < codeCount); i++)
            {
                rand.GetBytes(buffer);
                int t = (int)(BitConverter.ToUInt32(buffer, 0) % allCharArray.Length);
                // Drawing the same index twice in a row throws the partial code away and starts
                // again by recursion, so no two neighbouring characters are ever equal. For
                // example, draws of 7 and then 7 discard the prefix.
                if ((temp == t))
                {
                    return CreateRandomCode(codeCount);
                }
                temp = t;
                randomCode = (randomCode + allCharArray[t]);
            }
            return randomCode;
        }
        
        private void CreateImage(string checkCode) {
            // The width is 11.5 pixels per character, so six characters give a bitmap 69 pixels
            // wide and 20 high.
            int iwidth = ((int)((checkCode.Length * 11.5)));
            System.Drawing.Bitmap image = new System.Drawing.Bitmap(iwidth, 20);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image);
            System.Drawing.Font f = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Italic);
            System.Drawing.Brush b = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
            g.Clear(System.Drawing.Color.White);
            g.DrawString(checkCode, f, b, 3, 3);
            using (System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Color.Black, 0))
            {
                g.DrawRectangle(p, 0, 0, (image.Width - 1), (image.Height - 1));
            }
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            image.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
            // ClearContent drops only the buffered body output, so the cookie appended in
            // Page_Load still goes out with the image.
            Response.ClearContent();
            Response.ContentType = "image/Jpeg";
            Response.BinaryWrite(ms.ToArray());
            g.Dispose();
            image.Dispose();
            f.Dispose();
            b.Dispose();
            ms.Dispose();
        }
        
        protected void Page_Load(object sender, System.EventArgs e) {
            string checkCode = CreateRandomCode(6);
            System.Web.HttpContext.Current.Response.AppendCookie(new Company.COMM.SetCookie().selSetCookie("htpCheckCode", "valCheckCode", checkCode.ToString(), 60));
            CreateImage(checkCode);
        }
    }
}
