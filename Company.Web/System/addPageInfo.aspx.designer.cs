public partial class System_addPageInfo
{
    protected global::FredCK.FCKeditorV2.FCKeditor txtCompSynopsis;
    protected global::FredCK.FCKeditorV2.FCKeditor txtCompanyNews;
}
