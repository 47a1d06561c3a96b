public partial class System_addfield
{
    protected global::System.Web.UI.WebControls.Button BtnSubmit;
    protected global::System.Web.UI.WebControls.RadioButtonList rblPostion;
    protected global::System.Web.UI.WebControls.DropDownList slIsNullColumn;
    protected global::System.Web.UI.WebControls.TextBox txtFieldMarker;
    protected global::System.Web.UI.WebControls.TextBox txtFieldName;
    protected global::System.Web.UI.WebControls.TextBox txtFieldText;
    protected global::System.Web.UI.WebControls.TextBox txtGradation;
}
