public partial class System_addfriend
{
    protected global::System.Web.UI.WebControls.RadioButtonList rblLinkType;
    protected global::System.Web.UI.WebControls.TextBox txtExplain;
    protected global::System.Web.UI.WebControls.TextBox txtGadation;
    protected global::System.Web.UI.WebControls.TextBox txtLinkAddress;
    protected global::System.Web.UI.WebControls.TextBox txtLinkName;
}
