public partial class System_addadmin
{
    protected global::System.Web.UI.WebControls.TextBox txtAdminEmail;
    protected global::System.Web.UI.WebControls.TextBox txtAdminIntro;
    protected global::System.Web.UI.WebControls.TextBox txtAdminMsn;
    protected global::System.Web.UI.WebControls.TextBox txtAdminName;
    protected global::System.Web.UI.WebControls.TextBox txtAdminPassword2;
    protected global::System.Web.UI.WebControls.TextBox txtAdminPhone;
    protected global::System.Web.UI.WebControls.TextBox txtAdminQq;
    protected global::System.Web.UI.WebControls.TextBox txtAdminTaobao;
    protected global::System.Web.UI.WebControls.TextBox txtAdminTel;
    protected global::System.Web.UI.WebControls.TextBox txtAdminTrueName;
}
