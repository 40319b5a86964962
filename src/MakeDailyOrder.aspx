<%@ Page Language="C#" Inherits="Employee_MakeDailyOrder" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="cc1" %>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
Product <asp:TextBox ID="txtProductName" runat="server" AutoPostBack="true" OnTextChanged="txtProductName_TextChanged" />
<cc1:AutoCompleteExtender ID="AutoCompleteExtender1" runat="server" TargetControlID="txtProductName" ServiceMethod="GetProduct" MinimumPrefixLength="1" />
QTY <asp:TextBox ID="txtQTY" runat="server" Enabled="false" />
Pay Type <asp:DropDownList ID="drpPaType" runat="server" Enabled="false" />
Customer Name <asp:TextBox ID="txtCName" runat="server" Enabled="false" />
<asp:Button ID="Button1" runat="server" Text="Add to Cart" Enabled="false" OnClick="Button1_Click" />
<asp:Label ID="lblError" runat="server" />
<asp:GridView ID="GridOrders" runat="server" AutoGenerateColumns="false" ShowFooter="true" OnDataBound="GridOrders_DataBound"
    OnRowEditing="GridOrders_RowEditing" OnRowUpdating="GridOrders_RowUpdating" OnRowCancelingEdit="GridOrders_RowCancelingEdit"
    OnRowDeleting="GridOrders_RowDeleting" OnRowCommand="GridOrders_RowCommand">
<Columns>
<asp:TemplateField HeaderText="Product">
<ItemTemplate><%# Eval("ProductName") %></ItemTemplate>
<EditItemTemplate><asp:Label ID="Label1_1" runat="server" Text='<%# Eval("ProductName") %>' /></EditItemTemplate>
</asp:TemplateField>
<asp:TemplateField HeaderText="QTY">
<ItemTemplate><%# Eval("QTY") %></ItemTemplate>
<EditItemTemplate><asp:TextBox ID="TextBox1" runat="server" Text='<%# Eval("QTY") %>' /></EditItemTemplate>
</asp:TemplateField>
<asp:TemplateField HeaderText="Total">
<ItemTemplate><asp:Label ID="Label3" runat="server" Text='<%# Eval("STotal") %>' /></ItemTemplate>
<FooterTemplate><asp:Label ID="Label5" runat="server" /> <asp:Button ID="btnOrder" runat="server" Text="Order" CommandName="Order" /></FooterTemplate>
</asp:TemplateField>
<asp:CommandField ShowEditButton="true" ShowDeleteButton="true" />
</Columns>
</asp:GridView>
</form>
