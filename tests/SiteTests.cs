/*
 * Drives the running site over HTTP as a WebForms browser would, then checks the pages and the
 * database. Browser keeps the session cookie and the last page and its path, and it rebuilds that
 * page's form on each post, so each Post or Event must follow a load of the same page. OrderTests
 * fill a cart through Add and check totals, edits and placed orders, reading stock and order rows
 * straight from the database file with Db.
 */
using System.Net;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using Xunit;

// Keeps the session cookie and posts the last page's form: its enabled inputs, a select's first option, the given fields.
public class Browser
{
    readonly HttpClient http = new(new HttpClientHandler { CookieContainer = new() }) { BaseAddress = new("http://127.0.0.1:8080/") };
    public string Page = "", Path = "";

    public string Get(string url) => Read(http.GetAsync(url).Result);

    public string Post(params string[] fields)
    {
        var form = new Dictionary<string, string>();
        foreach (Match tag in Regex.Matches(Page, "<input[^>]*>|<select.*?</select>", RegexOptions.Singleline))
        {
            if (Regex.IsMatch(tag.Value, "disabled=|type=\"submit\"")) continue;
            // For a select, the first value attribute found belongs to its first option, so a
            // select posts its first choice unless a field overrides it. Values are HTML-decoded
            // because the page encodes them inside attributes.
            form[Regex.Match(tag.Value, "name=\"(.*?)\"").Groups[1].Value] = WebUtility.HtmlDecode(Regex.Match(tag.Value, "value=\"(.*?)\"").Groups[1].Value);
        }
        // Fields come as name, value pairs and replace anything scraped under the same name.
        for (int i = 0; i < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
        return Read(http.PostAsync(Path, new FormUrlEncodedContent(form)).Result);
    }

    /// <summary>
    /// Sets the two hidden fields that a WebForms postback fills, so the server raises the named
    /// control's event, as a link click or auto-postback would.
    /// </summary>
    public string Event(string target, string argument, params string[] fields) => Post(["__EVENTTARGET", target, "__EVENTARGUMENT", argument, .. fields]);

    string Read(HttpResponseMessage response)
    {
        // Throws on any non-success status. Records the path of the final request, after
        // redirects, so the next Post goes wherever the server landed.
        Path = response.EnsureSuccessStatusCode().RequestMessage!.RequestUri!.AbsolutePath;
        return Page = response.Content.ReadAsStringAsync().Result;
    }

    public static Browser LogIn(string user = "asha", string password = "asha123")
    {
        var browser = new Browser();
        browser.Get("EmployeeHome.aspx");
        Assert.DoesNotContain("pnlLogin", browser.Post("txtUName", user, "txtPass", password, "btnLogin", "Login"));
        Assert.Contains("href=\"MakeDailyOrder.aspx\"", browser.Page);
        Assert.Equal("/EmployeeHome.aspx", browser.Path);
        return browser;
    }

    public static long Db(string sql)
    {
        // Four levels up from the test build output is the repository root, and the site's
        // database file sits under src there.
        using var db = new SqliteConnection("Data Source=../../../../src/App_Data/shop.db");
        db.Open();
        return (long)new SqliteCommand(sql, db).ExecuteScalar()!;
    }
}

public class AccountTests
{
    [Fact]
    public void LogIn()
    {
        var browser = new Browser();
        Assert.Contains("pnlLogin", browser.Get("EmployeeHome.aspx"));
        Assert.Matches("pnlLogin(?s:.)*Invalid UserName or Password.!!!", browser.Post("txtUName", "asha", "txtPass", "x", "btnLogin", "Login"));
        Browser.LogIn();
    }

    [Fact]
    public void AskForPasswordReset()
    {
        var browser = new Browser();
        browser.Get("EmployeeHome.aspx");
        Assert.Contains("txtFUserName", browser.Event("lnkForgetPass", ""));
        Assert.Contains("Please Enter Valid UserName...", browser.Post("txtFUserName", "nobody", "Button1", "Send"));
        browser.Event("lnkForgetPass", "");
        Assert.Contains("Request Sent to Admin...", browser.Post("txtFUserName", "ravi", "Button1", "Send"));
        // The unknown user adds no row, so the sum is ravi's EmpID alone, expected to be 2.
        Assert.Equal(2, Browser.Db("select sum(EmpID) from PassResetTbl"));
    }

    [Fact]
    public void LogOut()
    {
        var browser = Browser.LogIn();
        Assert.Contains("pnlLogin", browser.Get("LogoutPage.aspx"));
        browser.Get("Profile.aspx");
        Assert.Equal("/EmployeeHome.aspx", browser.Path);
    }

    [Fact]
    public void ChangePassword()
    {
        var browser = Browser.LogIn("ravi", "ravi123");
        Assert.Contains("value=\"ravi\"", browser.Get("Profile.aspx"));
        Assert.Contains("Invalid Old Password..", browser.Post("txtOPass", "x", "txtNPass", "new", "txtCPass", "new", "Button1", ""));
        Assert.Contains("Password Not Matched...", browser.Post("txtOPass", "ravi123", "txtNPass", "new", "txtCPass", "x", "Button1", ""));
        Assert.Contains("Password Changed...", browser.Post("txtOPass", "ravi123", "txtNPass", "new", "txtCPass", "new", "Button1", ""));
        Browser.LogIn("ravi", "new");
        // The old password now fails, so one of LogIn's asserts throws.
        Assert.ThrowsAny<Exception>(() => Browser.LogIn("ravi", "ravi123"));
    }
}

public class OrderTests
{
    static Browser Cart(params string[] lines)
    {
        var browser = Browser.LogIn();
        browser.Get("MakeDailyOrder.aspx");
        for (int i = 0; i < lines.Length; i += 2) Add(browser, lines[i], lines[i + 1]);
        return browser;
    }

    static string Add(Browser browser, string product, string qty)
    {
        // Firing the product box's change event first loads the product. The quantity box must
        // come back enabled before quantity, customer and Button1 are posted.
        Assert.DoesNotContain("txtQTY\" disabled", browser.Event("txtProductName", "", "txtProductName", product));
        return browser.Post("txtQTY", qty, "txtCName", "Shah", "Button1", "");
    }

    [Fact]
    public void Autocomplete()
    {
        var response = new HttpClient().PostAsync("http://127.0.0.1:8080/MakeDailyOrder.aspx/GetProduct", new StringContent("{\"prefixText\":\"Ri\"}", null, "application/json"));
        // Page methods wrap their result in "d"; both products starting with "Ri" come back.
        Assert.Equal("{\"d\":[\"Rice\",\"Rice Flour\"]}", response.Result.Content.ReadAsStringAsync().Result);
    }

    [Fact]
    public void AddToCart()
    {
        var browser = Cart();
        Assert.Matches(">Cash</option>\\s*<option[^>]*>Card<", browser.Page);
        // Rice at quantity 2 totals 81.0. Adding Sugar at 1 brings the total to 126.0, so Sugar
        // costs 45.
        Assert.Contains(">81.0<", Add(browser, "Rice", "2"));
        Assert.Contains(">126.0<", Add(browser, "Sugar", "1"));
        Assert.Contains("Please Update QTY in Cart for Same Product", Add(browser, "Rice", "1"));
        Assert.Contains("Sorry, Required QTY Not Available...<br/>Only 20 are available...", Add(browser, "Tea", "21"));
        Assert.Contains("Please Enter Valid Product Name...", Add(browser, "Salt", "1"));
        // The two accepted lines are rows 0 and 1, so an Edit link for row 2 would mean a rejected
        // add got in.
        Assert.DoesNotContain("Edit$2", browser.Page);
    }

    [Fact]
    public void EditLine()
    {
        var browser = Cart("Rice", "2", "Sugar", "1");
        browser.Event("GridOrders", "Edit$1");
        // ctl03 is the second data row, Sugar; after 81 is posted, its edit box is still shown.
        Assert.Contains("TextBox1", browser.Event("GridOrders$ctl03$ctl00", "", "GridOrders$ctl03$TextBox1", "81"));
        Assert.Matches("<td>1</td><td><span[^>]*>45<(?s:.)*>126.0<", browser.Event("GridOrders", "Cancel$1"));
        browser.Event("GridOrders", "Edit$1");
        Assert.Matches("<td>3</td><td><span[^>]*>135<(?s:.)*>216.0<", browser.Event("GridOrders$ctl03$ctl00", "", "GridOrders$ctl03$TextBox1", "3"));
    }

    [Fact]
    public void DeleteLine()
    {
        // Deleting row 0, Rice, leaves Sugar's 45 as the total.
        Assert.Matches("Label5[^>]*>45<", Cart("Rice", "2", "Sugar", "1").Event("GridOrders", "Delete$0"));
    }

    [Fact]
    public void PlaceOrder()
    {
        var browser = Cart("Rice Flour", "2", "Sugar", "1");
        // btnOrder sits in the row after the two data rows; once the order is placed, the cart is
        // empty.
        Assert.DoesNotContain("Rice Flour", browser.Post("GridOrders$ctl04$btnOrder", ""));
        Assert.Equal(127, Browser.Db("select sum(QTY) from ProductTbl where ProductID in (2, 3)"));
        // The first order gets OID 1. Sugar's 45 leaves 60 for the two Rice Flour in the 105
        // total.
        Assert.Equal(1, Browser.Db("select count(*) from OrderMasterTbl where OID = 1 and EmpID = 1 and Total = 105"));
        Assert.Equal(2, Browser.Db("select count(*) from DailyOrderTbl where OID = 1 and EmpID = 1"));
        Assert.Contains("<td>Tea</td>", Add(browser, "Tea", "1"));
    }
}
