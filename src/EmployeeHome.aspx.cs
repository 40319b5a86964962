/*
 * Handles employee sign-in. With no employee in session, Page_Load opens a modal popup on the
 * login view. A successful login stores the user name and employee ID in session, then reloads the
 * page. A second view lets a user ask an administrator for a password reset.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Employee_EmployeeHome : System.Web.UI.Page
{
    Pservice PS = new Pservice();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["Emp"]==null )
        {
            MultiView1.ActiveViewIndex = 0;
            ModalPopupExtender1.Show();
        }
    }
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        PS.UserName = txtUName.Text;
        PS.Password = txtPass.Text;
        if (PS.CheckEMPLogin(PS))
        {
            Session.Add("Emp", txtUName.Text);
            // The order and profile pages read EID. Rows[0] assumes the details query returns the
            // row for the user just validated.
            Session.Add("EID", PS.GetEMPDetails(txtUName.Text).Rows[0]["EmpID"].ToString());
            Response.Redirect("EmployeeHome.aspx");
        } 
        else
        {
            lblError.Text = "Invalid UserName or Password.!!!";
        }
    }
    protected void lnkForgetPass_Click(object sender, EventArgs e)
    {
        MultiView1.ActiveViewIndex = 1;
        lblError.Text = "";
        ModalPopupExtender1.Show();
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (PS.GetEmpData(txtFUserName.Text).Rows.Count > 0)
        {
            PS.PassResetReq(Convert.ToInt16(PS.GetEMPDetails(txtFUserName.Text).Rows[0]["EmpID"].ToString()));
            lblError.Text = "Request Sent to Admin...";
        }
        else
        {
            lblError.Text = "Please Enter Valid UserName...";
        }
    }
}
