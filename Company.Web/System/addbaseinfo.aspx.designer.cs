public partial class System_addbaseinfo
{
    protected global::System.Web.UI.WebControls.FileUpload fuBaseLogo;
    protected global::System.Web.UI.WebControls.TextBox txtBaseName;
}
