public partial class System_fieldcolumn
{
    protected global::WebControls.PageBar pbComment;
}
