/*
 * Wraps each database call of the shop's employee pages in one class whose instance also carries
 * login and order fields. Each public method builds one SQL statement and hands it with its values
 * to GetData, which binds them as parameters and runs them on the instance's connection. Callers
 * fill the properties first, then pass the instance to CheckEMPLogin, InsertDailyOrder or
 * InsertOrderInMaster, which read those properties back.
 */
using System;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;

public class Pservice
{
    /// <summary>
    /// Each instance has one connection, built from the "conn" connection string; the adapter in
    /// GetData opens and closes it around each call.
    /// </summary>
    SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["conn"].ConnectionString);
    public string UserName { get; set; }
    public string Password { get; set; }
    public int OID { get; set; }
    public int EmpID { get; set; }
    public string CustomerName { get; set; }
    public int ProductID { get; set; }
    public int QTY { get; set; }
    public string PaymentType { get; set; }
    public decimal SubTotal { get; set; }
    public decimal Total { get; set; }

    // Runs the SQL with its values as @p0, @p1, ... and returns what it selects.
    DataTable GetData(string sql, params object[] values)
    {
        SqlCommand cmd = new SqlCommand(sql, con);
        for (int i = 0; i < values.Length; i++)
        {
            // The i-th value binds to @p{i}, so values must come in the order of their placeholder
            // numbers. ChangeEMPPass passes the password before the id to match @p0 and @p1.
            cmd.Parameters.AddWithValue("@p" + i, values[i]);
        }
        DataTable dt = new DataTable("Data");
        // Fill also runs inserts and updates; those leave the table empty, and their callers
        // ignore it.
        new SqlDataAdapter(cmd).Fill(dt);
        return dt;
    }
    public bool CheckEMPLogin(Pservice ps)
    {
        return GetData("select EmpID from EmpTbl where UserName=@p0 and Password=@p1", ps.UserName, ps.Password).Rows.Count > 0;
    }
    public DataTable GetEMPDetails(string userName)
    {
        return GetData("select * from EmpTbl where UserName=@p0", userName);
    }
    public DataTable GetEmpData(string userName)
    {
        return GetEMPDetails(userName);
    }
    public void PassResetReq(int empId)
    {
        GetData("insert into PassResetTbl (EmpID, ReqDate) values (@p0, CURRENT_TIMESTAMP)", empId);
    }
    public void ChangeEMPPass(int empId, string password)
    {
        GetData("update EmpTbl set Password=@p0 where EmpID=@p1", password, empId);
    }
    public DataTable GetPayTypes()
    {
        return GetData("select PTypeID, PType from PayTypeTbl");
    }
    public DataTable GetProductDetailsByProductName(string name)
    {
        return GetData("select * from ProductTbl where ProductName=@p0", name);
    }
    public DataTable GetProductDetails(int productId)
    {
        return GetData("select * from ProductTbl where ProductID=@p0", productId);
    }
    public int GetNewOrderID()
    {
        // The next order number is one above the highest in OrderMasterTbl. With no orders,
        // COALESCE gives 0 and the result is 1; if the highest is 7, the result is 8.
        return Convert.ToInt32(GetData("select COALESCE(MAX(OID), 0) + 1 from OrderMasterTbl").Rows[0][0]);
    }
    public void InsertDailyOrder(Pservice ps)
    {
        GetData("insert into DailyOrderTbl (OID, EmpID, CustomerName, ProductID, QTY, PaymentType, SubTotal, ODate) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, CURRENT_TIMESTAMP)",
            ps.OID, ps.EmpID, ps.CustomerName, ps.ProductID, ps.QTY, ps.PaymentType, ps.SubTotal);
    }
    public void UpdateProductQTY(int productId, int qty)
    {
        // Sets the stored quantity outright rather than subtracting from it, so the caller must
        // pass the stock that remains.
        GetData("update ProductTbl set QTY=@p0 where ProductID=@p1", qty, productId);
    }
    public void InsertOrderInMaster(Pservice ps)
    {
        GetData("insert into OrderMasterTbl (OID, EmpID, Total, ODate) values (@p0, @p1, @p2, CURRENT_TIMESTAMP)", ps.OID, ps.EmpID, ps.Total);
    }
}
