public partial class System_mg_templatesedit
{
    protected global::System.Web.UI.WebControls.TextBox templatenew;
}
