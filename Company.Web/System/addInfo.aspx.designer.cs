public partial class System_addInfo
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divUploadInfo;
    protected global::System.Web.UI.WebControls.TextBox txtInfoTitle;
}
