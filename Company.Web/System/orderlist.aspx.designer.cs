public partial class System_orderlist
{
    protected global::WebControls.PageBar pbComment;
}
