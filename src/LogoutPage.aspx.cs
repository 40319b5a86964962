/*
 * Ends the session and returns to the login page only when an employee is signed in; otherwise the
 * page simply renders.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Employee_EmpLogoutPage : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["Emp"] != null)
        {
            Session.Abandon();
            Response.Redirect("EmployeeHome.aspx");
        }
    }
}
