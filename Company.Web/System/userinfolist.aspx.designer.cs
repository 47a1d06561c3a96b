public partial class System_userinfolist
{
    protected global::WebControls.PageBar pbComment;
}
