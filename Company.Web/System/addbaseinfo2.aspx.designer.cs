public partial class System_addbaseinfo2
{
    protected global::System.Web.UI.WebControls.FileUpload fuBaseLogo;
}
