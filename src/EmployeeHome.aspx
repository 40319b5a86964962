<%@ Page Language="C#" Inherits="Employee_EmployeeHome" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="cc1" %>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<a href="MakeDailyOrder.aspx">Make Daily Order</a> | <a href="Profile.aspx">Profile</a> | <a href="LogoutPage.aspx">Logout</a>
<asp:Label ID="lblTemp" runat="server" />
<cc1:ModalPopupExtender ID="ModalPopupExtender1" runat="server" TargetControlID="lblTemp" PopupControlID="pnlLogin" />
<asp:Panel ID="pnlLogin" runat="server">
<asp:MultiView ID="MultiView1" runat="server">
<asp:View ID="View1" runat="server">
User Name <asp:TextBox ID="txtUName" runat="server" />
Password <asp:TextBox ID="txtPass" runat="server" TextMode="Password" />
<asp:Button ID="btnLogin" runat="server" Text="Login" OnClick="btnLogin_Click" />
<asp:LinkButton ID="lnkForgetPass" runat="server" Text="Forgot Password?" OnClick="lnkForgetPass_Click" />
</asp:View>
<asp:View ID="View2" runat="server">
User Name <asp:TextBox ID="txtFUserName" runat="server" />
<asp:Button ID="Button1" runat="server" Text="Send Request" OnClick="Button1_Click" />
</asp:View>
</asp:MultiView>
<asp:Label ID="lblError" runat="server" />
</asp:Panel>
</form>
