/*
 * File, database, upload, image and XML helpers for the site. Uploadimg names each file with
 * RandomCreator's timestamp and saves it under a folder mapped from the site root. handimg draws a
 * stored image into a JPEG of fixed size. handlexml reads and writes single values in files under
 * ~/Xml/, loading, editing and saving the whole document each time.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using System.Xml;

namespace Company.COMM
{
    public class handfile
    {
        /// <summary>
        /// 删除文件夹下所有文件
        /// </summary>
        public static void DeFile(string folder)
        {
            // Creating the folder first means a missing folder ends up empty instead of causing an
            // exception. Only top-level files are deleted; subfolders stay.
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(folder))
            {
                File.Delete(file);
            }
        }

        public static bool BoolFile(string name, string folder)
        {
            // An empty name is reported as missing without touching the disk.
            return name != "" && File.Exists(Path.Combine(folder, name));
        }
    }

    public class conn
    {
        public string ReadFile(string path)
        {
            return File.ReadAllText(path, Encoding.UTF8);
        }
    }

    public class sqlserve
    {
        public static int RunSql(string sql)
        {
            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(Company.DAL.SqlHelper.connStr()))
            {
                conn.Open();
                // Runs the SQL text exactly as given, with no parameters, and returns the
                // affected-row count.
                return new System.Data.SqlClient.SqlCommand(sql, conn).ExecuteNonQuery();
            }
        }
    }

    public class Uploadimg
    {
        /// <summary>
        /// 上传文件到站点文件夹，返回新文件名，没有保存时返回空串
        /// </summary>
        public static string FillUploadimg(FileUpload upload, string folder)
        {
            if (!upload.HasFile)
            {
                return "";
            }
            // The extension is lowercased, so "a.JPG" is saved under a timestamp name ending in
            // ".jpg".
            string name = RandomCreator.CreateRandomByDateTime() + Path.GetExtension(upload.FileName).ToLower();
            FillNameUploadimg(upload, folder, name);
            return name;
        }

        public static void FillNameUploadimg(FileUpload upload, string folder, string name)
        {
            string path = HttpContext.Current.Server.MapPath("~/" + folder);
            Directory.CreateDirectory(path);
            upload.SaveAs(Path.Combine(path, name));
        }
    }

    public class handimg
    {
        /// <summary>
        /// 生成JPEG缩略图
        /// </summary>
        public static void MakeThumbnail(string source, string destination, int width, int height)
        {
            using (System.Drawing.Image img = System.Drawing.Image.FromFile(source))
            using (Bitmap bmp = new Bitmap(width, height))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.Clear(Color.White);
                // Stretches the image to exactly width by height without keeping its aspect ratio.
                // The white fill shows where the source is transparent, since JPEG has no alpha
                // channel.
                g.DrawImage(img, new Rectangle(0, 0, width, height));
                bmp.Save(destination, ImageFormat.Jpeg);
            }
        }
    }

    public class handlexml
    {
        private static string FilePath(string file)
        {
            return HttpContext.Current.Server.MapPath("~/Xml/" + file);
        }

        /// <summary>
        /// 读取Xml/下配置文件中节点的值
        /// </summary>
        public static string ReadXMLPara(string file, string node, string key)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(FilePath(file));
            // Takes the first node matching //node/key anywhere in the document; an absent node
            // gives an empty string.
            XmlNode n = doc.SelectSingleNode("//" + node + "/" + key);
            return n == null ? "" : n.InnerText;
        }

        public static void EditXMLPara(string file, string node, string key, string value)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(FilePath(file));
            // Unlike ReadXMLPara, a missing node throws NullReferenceException here and nothing is
            // saved.
            doc.SelectSingleNode("//" + node + "/" + key).InnerText = value;
            doc.Save(FilePath(file));
        }
    }
}
