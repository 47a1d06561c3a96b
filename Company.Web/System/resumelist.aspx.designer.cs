public partial class System_resumelist
{
    protected global::WebControls.PageBar pbComment;
}
