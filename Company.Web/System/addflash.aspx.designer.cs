public partial class System_addflash
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl navtype;
}
