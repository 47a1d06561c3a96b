public partial class System_messagelist
{
    protected global::WebControls.PageBar pbComment;
}
