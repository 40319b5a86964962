public partial class Employee_MakeDailyOrder
{
    protected System.Web.UI.ScriptManager ScriptManager1;
    protected System.Web.UI.WebControls.TextBox txtProductName;
    protected AjaxControlToolkit.AutoCompleteExtender AutoCompleteExtender1;
    protected System.Web.UI.WebControls.TextBox txtQTY;
    protected System.Web.UI.WebControls.DropDownList drpPaType;
    protected System.Web.UI.WebControls.TextBox txtCName;
    protected System.Web.UI.WebControls.Button Button1;
    protected System.Web.UI.WebControls.Label lblError;
    protected System.Web.UI.WebControls.GridView GridOrders;
}
