/*
 * Builds a daily sales order from a cart DataTable kept in session, then saves it. Entering a
 * product name loads its details into ViewState, and Button1 adds a cart row after a stock check.
 * The grid's edit, update and delete handlers change the cart and rebind it. Each rebind
 * recomputes the footer total, which the Order command reads when it saves detail rows, reduces
 * stock and inserts the master record.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Web.Services;

public partial class Employee_MakeDailyOrder : System.Web.UI.Page
{
    SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["conn"].ConnectionString);
    Pservice PS = new Pservice();
    DataTable dtcart;
    DataRow dr;
    /// <summary>
    /// This runs only on the first request. The cart's six columns are added by name only, so they
    /// hold strings, and later code converts values back with Convert.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            FillPayTypes();
            if (Session["cart"] == null)
            {
                dtcart = new DataTable();

                dtcart.Columns.Add("ProductName");
                dtcart.Columns.Add("PID");
                dtcart.Columns.Add("QTY");
                dtcart.Columns.Add("STotal");
                dtcart.Columns.Add("PType");
                dtcart.Columns.Add("CName");

                Session.Add("cart", dtcart);
            }
            else
            {
                FillGridCart();
            }
        }
    }
    void FillGridCart()
    {
        dtcart = (DataTable)Session["cart"];
        GridOrders.DataSource = dtcart;
        GridOrders.DataBind();
    }

    /// <summary>
    /// The autocomplete extender calls this. It returns names that start with prefixText, so "Ap"
    /// matches "Apple". ProductID is selected, but only column 0, the name, goes into the list.
    /// </summary>
    [System.Web.Script.Services.ScriptMethod()]
    [System.Web.Services.WebMethod]

    public static List<string> GetProduct(string prefixText)
    {
        SqlConnection cn = new SqlConnection(ConfigurationManager.ConnectionStrings["conn"].ConnectionString);
        SqlDataAdapter da;
        SqlCommand cmd = new SqlCommand("select ProductName,ProductID from ProductTbl where ProductName like @Product+'%'", cn);
        cmd.Parameters.AddWithValue("@Product", prefixText);
        da = new SqlDataAdapter(cmd);
        DataTable dt = new DataTable();
        da.Fill(dt);
        List<string> items = new List<string>();
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            items.Add(dt.Rows[i][0].ToString());
        }
        return items;

    }
    void FillPayTypes()
    {
        drpPaType.DataSource = PS.GetPayTypes();
        drpPaType.DataTextField = "PType";
        drpPaType.DataValueField = "PTypeID";
        drpPaType.DataBind();
    }
    /// <summary>
    /// The product table kept in ViewState lets Button1_Click check stock and price on the next
    /// postback. The order inputs are enabled only after a name has been entered.
    /// </summary>
    protected void txtProductName_TextChanged(object sender, EventArgs e)
    {
        ViewState["PDetails"] = PS.GetProductDetailsByProductName(txtProductName.Text);
        txtCName.Enabled = true;
        txtQTY.Enabled = true;
        drpPaType.Enabled = true;
        Button1.Enabled = true;

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        bool ProdFlag = false;
        dtcart = (DataTable)Session["cart"];
        foreach (DataRow drrow in dtcart.Rows)
        {
            if (drrow["ProductName"].ToString() == txtProductName.Text) ProdFlag = true;
        }
        if (((DataTable)ViewState["PDetails"]).Rows.Count == 0) { lblError.Text = "Please Enter Valid Product Name..."; return; }
        // Requested quantity must not exceed stock. For example, 5 against a stock QTY of 8
        // passes, while 9 fails and shows "Only 8 are available". Convert.ToInt16 throws on
        // non-numeric text.
        if (Convert.ToInt16(txtQTY.Text) <= Convert.ToInt16(((DataTable)ViewState["PDetails"]).Rows[0]["QTY"].ToString()))
        {
            if (ProdFlag == false)
            {
                dr = dtcart.NewRow();
                dr["ProductName"] = txtProductName.Text;

                dr["PID"] = ((DataTable)ViewState["PDetails"]).Rows[0]["ProductID"].ToString();
                dr["QTY"] = txtQTY.Text;
                // Subtotal is unit price times quantity, e.g. 12.50 × 4 = 50.00, stored as text.
                dr["STotal"] = Convert.ToDecimal(((DataTable)ViewState["PDetails"]).Rows[0]["Price"].ToString()) * Convert.ToInt16(txtQTY.Text);
                dr["PType"] = drpPaType.SelectedItem.Text;
                dr["CName"] = txtCName.Text;

                dtcart.Rows.Add(dr);
                Session.Add("cart", dtcart);
                FillGridCart();
            }
            else
            {
                lblError.Text = "Please Update QTY in Cart for Same Product";
            }
        }
        else
        {
            txtQTY.BackColor = System.Drawing.Color.Red;
            lblError.Text = "Sorry, Required QTY Not Available...<br/>Only " + ((DataTable)ViewState["PDetails"]).Rows[0]["QTY"].ToString() + " are available...";
        }
    }
    /// <summary>
    /// Sums each displayed row's Label3 subtotal into the footer Label5, so rows of 50.00 and 25.50
    /// give 75.50. The footer is not updated while a row is in edit mode or when the grid is empty.
    /// </summary>
    protected void GridOrders_DataBound(object sender, EventArgs e)
    {
        if (GridOrders.EditIndex == -1 && GridOrders.Rows.Count > 0)
        {
            ViewState["GTotal"] = "0";
            for (int i = 0; i < GridOrders.Rows.Count; i++)
            {
                ViewState["GTotal"] = Convert.ToDecimal(ViewState["GTotal"].ToString()) + Convert.ToDecimal(((Label)GridOrders.Rows[i].FindControl("Label3")).Text);
            }
            ((Label)GridOrders.FooterRow.FindControl("Label5")).Text = ViewState["GTotal"].ToString();
            ((Label)GridOrders.FooterRow.FindControl("Label5")).Font.Bold = true;
            ((Label)GridOrders.FooterRow.FindControl("Label5")).ForeColor = System.Drawing.Color.DarkOrange;
        }
    }
    protected void GridOrders_RowEditing(object sender, GridViewEditEventArgs e)
    {
        GridOrders.EditIndex = e.NewEditIndex;
        FillGridCart();
    }
    protected void GridOrders_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        // Stock is reread from the database for the edited product. e.RowIndex indexes both the
        // grid and the cart table, so the grid must show cart rows in the same order.
        DataTable dt = PS.GetProductDetailsByProductName(((Label)GridOrders.Rows[e.RowIndex].FindControl("Label1_1")).Text);
        dtcart = (DataTable)Session["cart"];
        if (Convert.ToInt16(((TextBox)GridOrders.Rows[e.RowIndex].FindControl("TextBox1")).Text) <= Convert.ToInt16(dt.Rows[0]["QTY"].ToString()))
        {
            dtcart.Rows[e.RowIndex]["QTY"] = ((TextBox)GridOrders.Rows[e.RowIndex].FindControl("TextBox1")).Text;
            dtcart.Rows[e.RowIndex]["STotal"] = Convert.ToDecimal(dt.Rows[0]["Price"].ToString()) * Convert.ToDecimal(((TextBox)GridOrders.Rows[e.RowIndex].FindControl("TextBox1")).Text);
            Session["cart"] = dtcart;
            // Leaving edit mode before rebinding lets GridOrders_DataBound recompute the footer
            // total.
            GridOrders.EditIndex = -1;
            FillGridCart();
        }
        else
        {
            ((TextBox)GridOrders.Rows[e.RowIndex].FindControl("TextBox1")).BackColor = System.Drawing.Color.Red;
        }
    }
   
    protected void GridOrders_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Order")
        {
            dtcart = (DataTable)Session["cart"];
            // Every detail row and the master record share one new order ID.
            PS.OID = PS.GetNewOrderID();
            for (int i = 0; i < dtcart.Rows.Count; i++)
            {
                PS.EmpID =Convert.ToInt16(Session["EID"].ToString());
                PS.CustomerName = dtcart.Rows[i]["CName"].ToString();
                PS.ProductID = Convert.ToInt16(dtcart.Rows[i]["PID"].ToString());
                PS.QTY = Convert.ToInt16(dtcart.Rows[i]["QTY"].ToString());
                PS.PaymentType = dtcart.Rows[i]["PType"].ToString();
                PS.SubTotal = Convert.ToDecimal(dtcart.Rows[i]["STotal"].ToString());

                PS.InsertDailyOrder(PS);
                // Stock is reduced per row: the current quantity is read, and that amount minus
                // the ordered amount is written back. With 20 in stock and 3 ordered, 17 is
                // stored.
                DataTable dt = PS.GetProductDetails(PS.ProductID);
                PS.UpdateProductQTY(PS.ProductID, Convert.ToInt16(dt.Rows[0]["QTY"].ToString()) - PS.QTY);
            }
            PS.EmpID = Convert.ToInt16(Session["EID"].ToString());
            // The master total comes from the footer label as last bound, not from a sum of the
            // cart rows computed here.
            PS.Total = Convert.ToDecimal(((Label)GridOrders.FooterRow.FindControl("Label5")).Text);
            PS.InsertOrderInMaster(PS);

            dtcart.Rows.Clear();
            FillGridCart();
        }
    }
    protected void GridOrders_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        GridOrders.EditIndex = -1;
        FillGridCart();
    }
    protected void GridOrders_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        dtcart = (DataTable)Session["cart"];
        // The cart rows were added and never accepted, so Delete removes the row outright and
        // later row indexes shift down.
        dtcart.Rows[e.RowIndex].Delete();
        Session["cart"] = dtcart;
        FillGridCart();
    }
}
