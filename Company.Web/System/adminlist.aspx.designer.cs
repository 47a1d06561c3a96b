public partial class System_adminlist
{
    protected global::WebControls.PageBar pbComment;
}
