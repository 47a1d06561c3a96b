public partial class System_mg_templatesimg
{
    protected global::System.Web.UI.WebControls.Button btbackup;
    protected global::System.Web.UI.WebControls.FileUpload fluimg;
}
