/*
 * Lets a signed-in employee change their password. Page_Load fills the user name from session or
 * redirects to the login page. Button1_Click checks the old password with the login check before
 * saving.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Employee_Profile : System.Web.UI.Page
{
    private Pservice PS = new Pservice();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["Emp"] != null)
        {
            txtUName.Text = Session["Emp"].ToString();
        }
        else
        {
            Response.Redirect("EmployeeHome.aspx");
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        PS.UserName = txtUName.Text;
        PS.Password = txtOPass.Text;
        if (PS.CheckEMPLogin(PS))
        {
            // The new and confirmation entries must match exactly. The change is keyed by the
            // session's EID, not by the displayed name.
            if (txtNPass.Text == txtCPass.Text)
            {
                PS.ChangeEMPPass(Convert.ToInt16(Session["EID"].ToString()), txtCPass.Text);
                lblError.Text="Password Changed...";
            }
            else
            {
                lblError.Text = "Password Not Matched...";
            }
        }
        else
        {
            lblError.Text = "Invalid Old Password..";
        }
    }
}
