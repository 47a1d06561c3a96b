public partial class System_additem
{
    protected global::System.Web.UI.WebControls.Button BtnSubmit;
    protected global::System.Web.UI.WebControls.CheckBox cbOpenModel;
    protected global::System.Web.UI.WebControls.DropDownList dodtype;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl linkhidden;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl nolinkhidden;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl nolinkhidden2;
    protected global::System.Web.UI.WebControls.RadioButtonList rblDisplay;
    protected global::System.Web.UI.WebControls.RadioButtonList rblItemAttribute;
    protected global::System.Web.UI.WebControls.TextBox txtItemFolder;
    protected global::System.Web.UI.WebControls.TextBox txtItemName;
    protected global::System.Web.UI.WebControls.TextBox txtItemUrl;
    protected global::System.Web.UI.WebControls.TextBox txtOrder;
    protected global::System.Web.UI.WebControls.TextBox txtPreItemName;
    protected global::System.Web.UI.WebControls.TextBox txtSeoDescription;
    protected global::System.Web.UI.WebControls.TextBox txtSeoKeyword;
    protected global::System.Web.UI.WebControls.TextBox txtStaticPage;
}
