<%@ Page Language="C#" Inherits="Employee_Profile" %>
<form id="form1" runat="server">
User Name <asp:TextBox ID="txtUName" runat="server" />
Old Password <asp:TextBox ID="txtOPass" runat="server" TextMode="Password" />
New Password <asp:TextBox ID="txtNPass" runat="server" TextMode="Password" />
Confirm Password <asp:TextBox ID="txtCPass" runat="server" TextMode="Password" />
<asp:Button ID="Button1" runat="server" Text="Change Password" OnClick="Button1_Click" />
<asp:Label ID="lblError" runat="server" />
</form>
