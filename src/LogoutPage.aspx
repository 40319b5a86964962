<%@ Page Language="C#" Inherits="Employee_EmpLogoutPage" %>
