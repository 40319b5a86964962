public partial class Employee_EmployeeHome
{
    protected System.Web.UI.ScriptManager ScriptManager1;
    protected System.Web.UI.WebControls.Label lblTemp;
    protected AjaxControlToolkit.ModalPopupExtender ModalPopupExtender1;
    protected System.Web.UI.WebControls.TextBox txtUName;
    protected System.Web.UI.WebControls.TextBox txtPass;
    protected System.Web.UI.WebControls.Button btnLogin;
    protected System.Web.UI.WebControls.LinkButton lnkForgetPass;
    protected System.Web.UI.WebControls.View View1;
    protected System.Web.UI.WebControls.TextBox txtFUserName;
    protected System.Web.UI.WebControls.Button Button1;
    protected System.Web.UI.WebControls.View View2;
    protected System.Web.UI.WebControls.MultiView MultiView1;
    protected System.Web.UI.WebControls.Label lblError;
    protected System.Web.UI.WebControls.Panel pnlLogin;
}
