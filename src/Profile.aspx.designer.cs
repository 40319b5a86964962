public partial class Employee_Profile
{
    protected System.Web.UI.WebControls.TextBox txtUName;
    protected System.Web.UI.WebControls.TextBox txtOPass;
    protected System.Web.UI.WebControls.TextBox txtNPass;
    protected System.Web.UI.WebControls.TextBox txtCPass;
    protected System.Web.UI.WebControls.Button Button1;
    protected System.Web.UI.WebControls.Label lblError;
}
