public partial class System_mg_templatestree
{
    protected global::System.Web.UI.WebControls.FileUpload fluimg;
}
