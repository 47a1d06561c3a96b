public partial class System_addwartmark
{
    protected global::System.Web.UI.WebControls.Literal position;
}
