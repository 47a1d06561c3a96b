public partial class System_modlist
{
    protected global::WebControls.PageBar pbComment;
    protected global::System.Web.UI.WebControls.TextBox txtKeyword;
}
