<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Student_SignIn.aspx.cs" Inherits="BulkSmsWebApp.Student_SignIn" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <title>Student sign in</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="Label1" runat="server" Text="Roll No" />
        <asp:TextBox ID="TextBox1" runat="server" />
        <asp:Label ID="Label2" runat="server" Text="Date of birth" />
        <asp:TextBox ID="TextBox2" runat="server" />
        <asp:Button ID="Button1" runat="server" Text="Sign in" OnClick="Button1_Click" />
    </form>
</body>
</html>
