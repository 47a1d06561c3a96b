public partial class System_contactlist
{
    protected global::WebControls.PageBar pbComment;
}
