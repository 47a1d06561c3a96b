/*
 * Handles the admin form that adds or edits one content record. The query-string type picks the
 * table (1 Introduce through 7 Job) and the set of extra fields. Page_Load shows or hides the
 * title and upload areas, and BtnSubmit_Click does the work: it checks rights, reads the watermark
 * and thumbnail settings, saves each uploaded image under UploadImg and BreviaryImg, and collects
 * the saved names into a comma list. It then builds parallel column and @parameter lists and hands
 * them to ReInsUpTable for an update or ReIntInsTable for an insert, both of which read the
 * remaining values from the posted form by txt-prefixed field names. On success the type's static
 * pages are regenerated and the browser is redirected.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

public partial class System_addInfo : SystemPage
{
    /// <summary>
    /// Per-type field definitions; GetFieldByType supplies the extra columns used both in the
    /// column lists and in the parameter loops.
    /// </summary>
    Company.BLL.Field bllfield = new Company.BLL.Field();//字段管理
    Company.BLL.InTable bllintable = new Company.BLL.InTable();

    /// <summary>
    /// Used only for the watermark step on each upload.
    /// </summary>
    Company.Templates.comm tempcomm = new Company.Templates.comm();//模板管理类

    /// <summary>
    /// Set on every load from ReInfo(type, 0).
    /// </summary>
    public string strinfo;//当前文件对应栏目的名称
    /// <summary>
    /// Inline style strings: type 1 sets both to display:none, types other than 1 and 7 clear them,
    /// and type 7 leaves both unassigned.
    /// </summary>
    public string divInfoTitle;//标题部分根据栏目类型进行隐藏系统的相应设定值
    public string divInfoTitle2;//标题部分根据栏目类型进行隐藏系统的相应设定值

    protected void Page_Load(object sender, EventArgs e)
    {
        // With the default of 0 the else branches below apply.
        int type = Company.COMM.yiRequest.GetInt("type", 0);
        strinfo = new Company.Templates.comm().ReInfo(type, 0);

        if (type == 1 || type == 7)
        {
            if (type == 1)//介绍系列
            {
                // Type 1 has a fixed title, so the title box is filled with it and both title rows
                // are hidden.
                this.divInfoTitle = "display:none";
                this.txtInfoTitle.Text = "介绍系列";
                this.divInfoTitle2 = "display:none";
            }
            divUploadInfo.Visible = false;
        }
        else
        {
            this.divInfoTitle = "";
            this.divInfoTitle2 = "";
            divUploadInfo.Visible = true;
        }

        // This second test decides the final visibility of the upload area and overrides the
        // first. It is hidden for types 1, 2, 6 and 7 and shown for the rest, e.g. type 2 is shown
        // above and then hidden here.
        if (type == 1 || type == 2 || type == 6 || type == 7)
        {
            divUploadInfo.Visible = false;
        }
        else
        {
            divUploadInfo.Visible = true;
        }
    }

    protected void BtnSubmit_Click(object sender, EventArgs e)
    {
        // Both the editor and add rights are needed; lacking either, an alert is shown and the
        // browser goes back without saving.
        if (!comm.CheckHandPower("editor") || !comm.CheckHandPower("add"))
        {
            Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('对不起，你没有此操作权限!');window.history.go(-1);</script>");
            return;
        }

        // Cleared when an upload breaks the size or format rule; nothing is written to the
        // database then.
        bool valid = true;
        int type = Company.COMM.yiRequest.GetInt("type", 0);
        // Each FieldName other than AddTime and ClickNum becomes a column, an @parameter and a
        // txt-prefixed form key.
        DataTable dt = bllfield.GetFieldByType(type);//根据栏目类型取得栏目中所有的字段


        string UploadInfo = "";//上传的图片信息
        string UploadInfoName = "";
        string Table = "";
        string TableId = "";
        // The table and key column are chosen from the raw type string; any value outside 1 to 7
        // leaves both empty.
        string iType = Company.COMM.yiRequest.GetString2("type");
        switch (iType)
        {
            case "1":
                Table = "Introduce";
                TableId = "IntroduceId";
                break;
            case "2":
                Table = "News";
                TableId = "NewsId";
                break;
            case "3":
                Table = "Images";
                TableId = "ImagesId";
                break;
            case "4":
                Table = "Product";
                TableId = "ProductId";
                break;
            case "5":
                Table = "DownLoad";
                TableId = "DownLoadId";
                break;
            case "6":
                Table = "Message";
                TableId = "MessageId";
                break;
            case "7":
                Table = "Job";
                TableId = "JobId";
                break;
        }

        Company.Templates.comm mycomm = new Company.Templates.comm();

        //得到水印设置
        DataTable dtwartmark = mycomm.GetWartMark();

        // WatemarkIsAdd is a comma list of flags: 1 turns on the image watermark and 2 the text
        // watermark, so "1,2" turns on both. The settings table must have at least one row.
        string[] WatemarkIsAdd = dtwartmark.Rows[0]["WatemarkIsAdd"].ToString().Trim().Split(new char[] { ',' });

        bool IsAddI = false;//是否添加图片水印
        bool IsAddT = false;//是否添加文字水印

        for (int i = 0; i < WatemarkIsAdd.Length; i++)
        {
            if (WatemarkIsAdd[i].Trim() == "1")
            {
                IsAddI = true;
            }

            if (WatemarkIsAdd[i].Trim() == "2")
            {
                IsAddT = true;
            }
        }

        //进行缩略图判断
        bool IsAbbreviative = false;
        // Thumbnails are made only when IsAbbreviative is exactly 1; otherwise the upload itself
        // is copied into BreviaryImg further down.
        if (dtwartmark.Rows[0]["IsAbbreviative"].ToString().Trim() == "1")
        {
            IsAbbreviative = true;
        }

        HttpFileCollection files = System.Web.HttpContext.Current.Request.Files;
        for (int i = 0; i < files.Count; i++)
        {
            // Keeps only the part after the last backslash, in case the client sent a full path.
            string filename = files[i].FileName.Substring(files[i].FileName.LastIndexOf("\\") + 1);
            // When editing (id not 0), an empty slot is skipped. If the last slot is empty and no
            // earlier slot saved a file, the stored UploadInfo and UploadInfoName of the record
            // being edited are reused. With id 0, empty slots fall to the else branch and are
            // skipped by its empty-name test.
            if (filename.Trim() == "" && Company.COMM.yiRequest.GetInt("id", 0) != 0)//没有选择文件的情况
            {
                if (i == files.Count - 1 && UploadInfo == "")//所有位置都没有选择文件时沿用原有文件
                {
                    UploadInfo = new Company.BLL.InTable().GetMod(Company.COMM.yiRequest.GetInt("type", 0), TableId + "=" + Company.COMM.yiRequest.GetInt("id", 0), 0, 0).Rows[0]["UploadInfo"].ToString().Trim();
                    UploadInfoName = new Company.BLL.InTable().GetMod(Company.COMM.yiRequest.GetInt("type", 0), TableId + "=" + Company.COMM.yiRequest.GetInt("id", 0), 0, 0).Rows[0]["UploadInfoName"].ToString().Trim();//上传文件名称
                }
            }
            else
            {
                if (filename != "")
                {
                    bool IsPhotoGraph = false;//是否图片
                    // ImgSiz is compared with ContentLength, which is in bytes. Breaking out
                    // leaves files saved by earlier slots on disk while nothing is stored.
                    if (files[i].ContentLength > int.Parse(dtwartmark.Rows[0]["ImgSiz"].ToString().Trim()))
                    {
                        Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('上传文件大小超过限制!');window.history.go(-1);</script>");
                        valid = false;
                        break;
                    }

                    //生成上传文件的新名称
                    string filenewname = Company.COMM.RandomCreator.CreateRandomByDateTime() + i.ToString();
                    string NoNameType = Path.GetExtension(filename);
                    // An extension passes if it is in the configured ImgFormat list or in the
                    // fixed list below. Each entry is prefixed with "." and compared exactly with
                    // Path.GetExtension, so case must match: ".JPG" does not match "jpg".
                    string[] filetype = dtwartmark.Rows[0]["ImgFormat"].ToString().Trim().Split(new char[] { ',' });

                    for (int j = 0; j < filetype.Length; j++)
                    {
                        if ("." + filetype[j].Trim() == NoNameType)
                        {
                            IsPhotoGraph = true;
                        }
                    }

                    string mType = "gif,jpg,jpeg,png,bmp";
                    string[] mTypeArray = mType.Split(new char[] { ',' });
                    for (int j = 0; j < mTypeArray.Length; j++)
                    {
                        if ("." + mTypeArray[j].Trim() == NoNameType)
                        {
                            IsPhotoGraph = true;
                        }
                    }

                    if (IsPhotoGraph == false)
                    {
                        Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('上传文件格式超出限制范围!');window.history.go(-1);</script>");
                        valid = false;
                        break;
                    }

                    string iName = "UploadImg";
                    if (!System.IO.Directory.Exists(System.Web.HttpContext.Current.Server.MapPath("..\\") + "\\" + iName))
                    {
                        System.IO.Directory.CreateDirectory(System.Web.HttpContext.Current.Server.MapPath("..\\") + "\\" + iName); //创建文件夹.
                    }
                    // The original is stored under the new name plus its own extension, and the
                    // thumbnail and watermark steps below start from this file.
                    files[i].SaveAs(Server.MapPath("..\\\\UploadImg\\" + filenewname + NoNameType));

                    if (!System.IO.Directory.Exists(System.Web.HttpContext.Current.Server.MapPath("..\\") + "\\BreviaryImg"))
                    {
                        System.IO.Directory.CreateDirectory(System.Web.HttpContext.Current.Server.MapPath("..\\") + "\\BreviaryImg"); //创建文件夹.
                    }
                    // Without thumbnails the upload is copied into BreviaryImg under the suffixed
                    // .jpg name, so the name recorded in UploadInfo has a file there in both
                    // modes.
                    if (IsAbbreviative == false)
                    {
                        files[i].SaveAs(Server.MapPath("..\\\\BreviaryImg\\" + filenewname + "zenvavan.jpg"));
                    }

                    //有水印情况下
                    if (IsAddI || IsAddT)
                    {
                        // HandWartMark is given the suffixed .jpg path in UploadImg and the saved
                        // original. IsPhotoGraph is always true here, because a non-image already
                        // broke out of the loop above.
                        if (IsPhotoGraph)
                        {
                            tempcomm.HandWartMark("../UploadImg/" + filenewname + "zenvavan.jpg", "../UploadImg/" + filenewname + NoNameType);
                        }
                    }

                    string m_strDest = System.Web.HttpContext.Current.Server.MapPath("../") + "BreviaryImg/" + filenewname + "zenvavan.jpg";

                    string m_strSource = System.Web.HttpContext.Current.Server.MapPath("../") + "UploadImg/" + filenewname + NoNameType + "";
                    // With either watermark on, the thumbnail is built from the suffixed file in
                    // UploadImg instead of the original.
                    if (IsAddI || IsAddT)
                    {
                        m_strSource = System.Web.HttpContext.Current.Server.MapPath("../") + "UploadImg/" + filenewname + "zenvavan.jpg";
                    }

                    if (IsAbbreviative)//添加生成缩略图
                    {
                        if (IsPhotoGraph)
                        {
                            // AbbreviativeWidth and AbbreviativeHeight must parse as integers, or
                            // the click throws.
                            Company.COMM.handimg.MakeThumbnail(m_strSource, m_strDest, int.Parse(dtwartmark.Rows[0]["AbbreviativeWidth"].ToString().Trim()), int.Parse(dtwartmark.Rows[0]["AbbreviativeHeight"].ToString().Trim()));
                        }
                    }

                    // Saved names are joined with commas and only the last slot omits the comma;
                    // e.g. slots 0 and 1 give name0 plus suffix, a comma, then name1 plus suffix.
                    if (i == files.Count - 1)
                    {
                        UploadInfo = UploadInfo + filenewname + "zenvavan.jpg";
                    }
                    else
                    {
                        UploadInfo = UploadInfo + filenewname + "zenvavan.jpg" + ",";
                    }
                }
            }
        }

        if (valid)
        {
            //获得上传文件的名称
            if (Company.COMM.yiRequest.GetString2("Link") != "")
            {
                // Every posted Link value is trimmed, joined with commas in form order, and
                // appended to UploadInfoName.
                string[] strInfo = this.Request.Form.GetValues("Link");
                for (int i = 0; i < strInfo.Length; i++)
                {
                    if (i == strInfo.Length - 1)
                    {
                        UploadInfoName = UploadInfoName + strInfo[i].Trim();
                    }
                    else
                    {
                        UploadInfoName = UploadInfoName + strInfo[i].Trim() + ",";
                    }
                }
            }
            string TableInfo = "";
            string ATableInfo = "";
            //判断是否与价格相关
            if (Company.COMM.handlexml.ReadXMLPara("PageStation.Config", "page", "unlockbuy").Trim() == "1" && Company.COMM.yiRequest.GetInt("type", 0) == 4)
            {
                TableInfo = "ItemBigId,ItemId,InfoTitle,Info,BigTypeId,SmallTypeId,SeoKeyword,SeoDescription,UploadInfo,ClickNum,UploadInfoName,ProductMoney,StaticPage,AddAdmin,Recomm";
                ATableInfo = "@ItemBigId,@ItemId,@InfoTitle,@Info,@BigTypeId,@SmallTypeId,@SeoKeyword,@SeoDescription,@UploadInfo,@ClickNum,@UploadInfoName,@ProductMoney,@StaticPage,@AddAdmin,@Recomm";
            }
            else
            {
                TableInfo = "ItemBigId,ItemId,InfoTitle,Info,BigTypeId,SmallTypeId,SeoKeyword,SeoDescription,UploadInfo,ClickNum,UploadInfoName,StaticPage,AddAdmin,Recomm";
                ATableInfo = "@ItemBigId,@ItemId,@InfoTitle,@Info,@BigTypeId,@SmallTypeId,@SeoKeyword,@SeoDescription,@UploadInfo,@ClickNum,@UploadInfoName,@StaticPage,@AddAdmin,@Recomm";
            }


            // AddTime and ClickNum are skipped, because ClickNum is already in the fixed list and
            // AddTime is never written here. Every other field adds the same name to both lists at
            // the same position, which ReInsUpTable relies on when it pairs them by index.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["FieldName"].ToString().Trim() == "AddTime" || dt.Rows[i]["FieldName"].ToString().Trim() == "ClickNum")
                {
                }
                else
                {
                    TableInfo += "," + dt.Rows[i]["FieldName"].ToString().Trim();
                    ATableInfo += ",@" + dt.Rows[i]["FieldName"].ToString().Trim();
                }
            }

            int i_id = -1;

            // With itemtype 1 the record is tied to the item rather than to an id: the first type
            // 1 row with this ItemId is updated if one exists, otherwise a new row is inserted.
            // Any other non-empty itemtype saves nothing and leaves i_id at -1.
            if (Company.COMM.yiRequest.GetString2("itemtype") != "")//统改相关栏目内
            {
                if (Company.COMM.yiRequest.GetString2("itemtype") == "1")
                {
                    //判断有没有值
                    //如果没有值执行插入操作

                    Company.BLL.InTable inTb = new Company.BLL.InTable();
                    DataTable DtInTb = inTb.GetMod(1, "ItemId=" + Company.COMM.yiRequest.GetInt("itemid", 0) + "", 0, 1);

                    if (DtInTb.Rows.Count == 0)
                    {
                        i_id = ReIntInsTable(Table, TableInfo, ATableInfo, UploadInfo, dt, UploadInfoName);
                    }
                    else
                    {
                        // The existing row is fetched again to read its IntroduceId, which becomes
                        // the key for the update.
                        int m_ID = int.Parse(new Company.BLL.InTable().GetMod(1, "ItemId=" + Company.COMM.yiRequest.GetInt("itemid", 0), 0, 0).Rows[0]["IntroduceId"].ToString().Trim());
                        i_id = ReInsUpTable(Table, TableId, ATableInfo, TableInfo, UploadInfo, m_ID, dt, UploadInfoName);
                    }
                }
            }
            else//普通添加
            {
                // Whether id is present, not its value, selects the update path.
                if (Request["id"] != null)
                {
                    i_id = ReInsUpTable(Table, TableId, ATableInfo, TableInfo, UploadInfo, Company.COMM.yiRequest.GetInt("id", 0), dt, UploadInfoName);
                }
                else
                {
                    i_id = ReIntInsTable(Table, TableInfo, ATableInfo, UploadInfo, dt, UploadInfoName);
                }
            }

            // An update returns 2 and an insert returns the new identity, so any positive value
            // means success; failures come back as -1.
            if (i_id > 0)
            {
                Company.Templates.pagestatic tem = new Company.Templates.pagestatic();
                // Static pages for this type are regenerated before the redirect.
                tem.SingleAdd(Company.COMM.yiRequest.GetInt("type", 0));

                if (Company.COMM.yiRequest.GetInt("type", 0) == 1)//所有与关于相关的统一改为介绍系列
                {
                    // Type 1 returns to this form with the same item parameters; other types go to
                    // modlist.aspx.
                    RegisterStartupScript("page", "window.location.href='addInfo.aspx?itemid=" + Company.COMM.yiRequest.GetString2("itemid") + "&itemtype=" + Company.COMM.yiRequest.GetString2("itemtype") + "&type=" + Company.COMM.yiRequest.GetInt("type", 0) + "&itembigid=" + Company.COMM.yiRequest.GetString2("itembigid") + "';", "成功执行");
                }
                else
                {
                    RegisterStartupScript("page", "window.location.href='modlist.aspx?type=" + Company.COMM.yiRequest.GetString2("type") + "&itemid=" + Company.COMM.yiRequest.GetString2("itemid") + "&itembigid=" + Company.COMM.yiRequest.GetString2("itembigid") + "';", "成功执行");
                }
            }
            else
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "warning", "<script language='javascript'>alert('更新错误!(可能原因:文本框输入字符串过长)');window.history.go(-1);</script>");
            }
        }
    }

    public int ReInsUpTable(string Table, string TableId, string ATableInfo, string TableInfo, string UploadInfo, int id, DataTable dt, string UploadInfoName)
    {
        int ReInt = -1;
        using (SqlConnection conn = new SqlConnection(Company.DAL.SqlHelper.connStr()))
        {
            try
            {
                string TbInfo = "";
                string[] TbInfoArray = TableInfo.Split(new char[] { ',' });
                string[] ATbInfoArray = ATableInfo.Split(new char[] { ',' });

                for (int i = 0; i < TbInfoArray.Length; i++)
                {
                    if (i == TbInfoArray.Length - 1)
                    {
                        TbInfo = TbInfo + TbInfoArray[i].Trim() + "=" + ATbInfoArray[i].Trim();
                    }
                    else
                    {
                        TbInfo = TbInfo + TbInfoArray[i].Trim() + "=" + ATbInfoArray[i].Trim() + ",";
                    }
                }

                //判断要添加的栏目ID                
                int nitemid = Company.COMM.yiRequest.GetInt("itemid", 0);
                if (Company.COMM.yiRequest.GetInt("drpitemtwo", 0) > 0)
                {
                    nitemid = Company.COMM.yiRequest.GetInt("drpitemtwo", 0);
                }
                if (Company.COMM.yiRequest.GetInt("drpitemthree", 0) > 0)
                {
                    nitemid = Company.COMM.yiRequest.GetInt("drpitemthree", 0);
                }

                string strSql = "update " + Table + " set " + TbInfo + " where " + TableId + "=" + id + "";
                conn.Open();
                {
                    SqlCommand comm = new SqlCommand(strSql, conn);

                    comm.Parameters.AddWithValue("@ItemBigId", Company.COMM.yiRequest.GetInt("itembigid", 0));
                    comm.Parameters.AddWithValue("@ItemId", nitemid.ToString());
                    comm.Parameters.AddWithValue("@InfoTitle", this.txtInfoTitle.Text.Trim());
                    // A missing FCKeditor1 or txtStaticPage value makes Trim throw, which the
                    // outer catch rethrows.
                    comm.Parameters.AddWithValue("@Info", this.Request["FCKeditor1"].Trim());
                    comm.Parameters.AddWithValue("@BigTypeId", Company.COMM.yiRequest.GetString2("drpitemtwo"));
                    comm.Parameters.AddWithValue("@SmallTypeId", Company.COMM.yiRequest.GetString2("drpitemthree"));
                    comm.Parameters.AddWithValue("@SeoKeyword", Company.COMM.yiRequest.GetString2("txtSeoKeyword"));
                    comm.Parameters.AddWithValue("@SeoDescription", Company.COMM.yiRequest.GetString2("txtSeoDescription"));
                    comm.Parameters.AddWithValue("@UploadInfo", UploadInfo);


                    comm.Parameters.AddWithValue("@ClickNum", Company.COMM.yiRequest.GetString2("txtClickNum"));
                    comm.Parameters.AddWithValue("@UploadInfoName", UploadInfoName);
                    //判断是否与价格相关
                    if (Company.COMM.handlexml.ReadXMLPara("PageStation.Config", "page", "unlockbuy").Trim() == "1" && Company.COMM.yiRequest.GetInt("type", 0) == 4)
                    {
                        try
                        {
                            // An unparsable price is stored as 0 and does not stop the save.
                            comm.Parameters.AddWithValue("@ProductMoney", float.Parse(Request["txtProductMoney"].Trim()));
                        }
                        catch
                        {
                            comm.Parameters.AddWithValue("@ProductMoney", float.Parse("0"));
                        }
                    }
                    comm.Parameters.AddWithValue("@StaticPage", Company.COMM.Utils.SpecialReplace(Request["txtStaticPage"].Trim()));
                    //操作人
                    int ntmpAdminId = int.Parse(new Company.COMM.SetCookie().selGetCookies(HttpContext.Current.Request.Cookies["htpAdminId"], "valAdminId").Trim());
                    comm.Parameters.AddWithValue("@AddAdmin", ntmpAdminId.ToString());

                    string txtrecomm = "0";
                    // Recomm is 0 when the field is not posted.
                    if (Request["txtrecomm"] != null)
                    {
                        txtrecomm = Request["txtrecomm"].Trim();
                    }
                    comm.Parameters.AddWithValue("@Recomm", txtrecomm.Trim());

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (dt.Rows[i]["FieldName"].ToString().Trim() == "AddTime" || dt.Rows[i]["FieldName"].ToString().Trim() == "ClickNum")
                        {
                        }
                        else
                        {
                            // Each extra field is read from the form key txt plus its name, the
                            // same naming the resume page uses for its inputs. A field missing
                            // from the post makes Trim throw.
                            comm.Parameters.AddWithValue("@" + dt.Rows[i]["FieldName"].ToString().Trim() + "", Request["txt" + dt.Rows[i]["FieldName"].ToString().Trim() + ""].Trim());
                        }
                    }
                    //加载主键
                    comm.Parameters.Add("@" + TableId + "", System.Data.SqlDbType.Int);
                    comm.Parameters["@" + TableId + ""].Value = id;

                    try
                    {
                        comm.ExecuteNonQuery();
                        ReInt = 2;
                    }
                    catch
                    {
                        ReInt = -1;
                    }
                    finally
                    {
                        // Parameters are cleared whether or not the command succeeded.
                        comm.Parameters.Clear();
                    }
                    comm.Dispose();
                    comm = null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.ToString(), ex);
            }
            finally
            {
                conn.Close();
            }
        }

        return ReInt;
    }

    //return 返回新插入行的ID值
    public int ReIntInsTable(string Table, string TableInfo, string ATableInfo, string UploadInfo, DataTable dt, string UploadInfoName)
    {
        // Inserts one row and returns its new identity, or -1. The column and parameter lists go
        // into the INSERT unchanged as its column and VALUES lists, and values are bound the same
        // way as in ReInsUpTable.
        int ReInt = -1;
        using (SqlConnection conn = new SqlConnection(Company.DAL.SqlHelper.connStr()))
        {
            try
            {
                //判断要添加的栏目ID                
                int nitemid = Company.COMM.yiRequest.GetInt("itemid", 0);
                if (Company.COMM.yiRequest.GetInt("drpitemtwo", 0) > 0)
                {
                    nitemid = Company.COMM.yiRequest.GetInt("drpitemtwo", 0);
                }
                if (Company.COMM.yiRequest.GetInt("drpitemthree", 0) > 0)
                {
                    nitemid = Company.COMM.yiRequest.GetInt("drpitemthree", 0);
                }

                string strSql = "insert into " + Table + " (" + TableInfo + ") VALUES (" + ATableInfo + ")";
                conn.Open();
                {
                    SqlCommand comm = new SqlCommand(strSql, conn);

                    comm.Parameters.AddWithValue("@ItemBigId", Company.COMM.yiRequest.GetInt("itembigid", 0));
                    comm.Parameters.AddWithValue("@ItemId", nitemid.ToString());
                    comm.Parameters.AddWithValue("@InfoTitle", this.txtInfoTitle.Text.Trim());
                    comm.Parameters.AddWithValue("@Info", this.Request["FCKeditor1"].Trim());
                    comm.Parameters.AddWithValue("@BigTypeId", Company.COMM.yiRequest.GetString2("drpitemtwo"));
                    comm.Parameters.AddWithValue("@SmallTypeId", Company.COMM.yiRequest.GetString2("drpitemthree"));
                    comm.Parameters.AddWithValue("@SeoKeyword", Company.COMM.yiRequest.GetString2("txtSeoKeyword"));
                    comm.Parameters.AddWithValue("@SeoDescription", Company.COMM.yiRequest.GetString2("txtSeoDescription"));
                    comm.Parameters.AddWithValue("@UploadInfo", UploadInfo);

                    comm.Parameters.AddWithValue("@ClickNum", Company.COMM.yiRequest.GetString2("txtClickNum"));
                    comm.Parameters.AddWithValue("@UploadInfoName", UploadInfoName);
                    //判断是否与价格相关
                    if (Company.COMM.handlexml.ReadXMLPara("PageStation.Config", "page", "unlockbuy").Trim() == "1" && Company.COMM.yiRequest.GetInt("type", 0) == 4)
                    {
                        try
                        {
                            comm.Parameters.AddWithValue("@ProductMoney", float.Parse(Request["txtProductMoney"].Trim()));
                        }
                        catch
                        {
                            comm.Parameters.AddWithValue("@ProductMoney", float.Parse("0"));
                        }
                    }
                    // Unlike the update path, txtStaticPage is read here through GetString2.
                    comm.Parameters.AddWithValue("@StaticPage", Company.COMM.Utils.SpecialReplace(Company.COMM.yiRequest.GetString2("txtStaticPage")));
                    //操作人
                    int ntmpAdminId = int.Parse(new Company.COMM.SetCookie().selGetCookies(HttpContext.Current.Request.Cookies["htpAdminId"], "valAdminId").Trim());
                    comm.Parameters.AddWithValue("@AddAdmin", ntmpAdminId.ToString());

                    string txtrecomm = "0";
                    if (Request["txtrecomm"] != null)
                    {
                        txtrecomm = Request["txtrecomm"].Trim();
                    }
                    comm.Parameters.AddWithValue("@Recomm", txtrecomm.Trim());


                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (dt.Rows[i]["FieldName"].ToString().Trim() == "AddTime" || dt.Rows[i]["FieldName"].ToString().Trim() == "ClickNum")
                        {
                        }
                        else
                        {
                            comm.Parameters.AddWithValue("@" + dt.Rows[i]["FieldName"].ToString().Trim() + "", Request["txt" + dt.Rows[i]["FieldName"].ToString().Trim() + ""].Trim());
                        }
                    }
                    try
                    {
                        // The row count is overwritten by the identity query below, so it is never
                        // returned.
                        ReInt = comm.ExecuteNonQuery();
                    }
                    catch
                    {
                        ReInt = -1;
                    }

                    comm.Parameters.Clear();

                    // The same command and the still-open connection run SELECT @@IDENTITY, which
                    // returns the last identity made in this session, so it must follow the insert
                    // before the connection closes. It runs even after a failed insert, and a
                    // result that cannot be converted gives -1.
                    comm.CommandText = "SELECT @@IDENTITY";

                    try
                    {
                        ReInt = Convert.ToInt32(comm.ExecuteScalar());
                    }
                    catch
                    {
                        ReInt = -1;
                    }
                    comm.Dispose();
                    comm = null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.ToString(), ex);
            }
            finally
            {
                conn.Close();
            }
        }

        return ReInt;
    }
}
