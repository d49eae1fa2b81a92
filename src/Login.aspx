<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="BulkSmsWebApp.Login" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <title>Login</title>
</head>
<body>
    <form id="form1" runat="server">
        <%-- Request.Form does not tell Password from password: each button disables the other fieldset, so only its own fields are posted. --%>
        <fieldset id="signin">
            <legend>Staff sign in</legend>
            User name <input type="text" name="UserName" />
            Password <input type="password" name="Password" />
            <asp:Button ID="Button1" runat="server" Text="Sign in" OnClick="Button1_Click1" OnClientClick="document.getElementById('register').disabled = true;" />
        </fieldset>
        <fieldset id="register">
            <legend>Register</legend>
            User name <input type="text" name="user" />
            Password <input type="password" name="password" />
            Confirm password <input type="password" name="confirmpassword" />
            Email <input type="text" name="email" />
            <asp:Button ID="Button2" runat="server" Text="Register" OnClick="Button2_Click" OnClientClick="document.getElementById('signin').disabled = true;" />
        </fieldset>
    </form>
</body>
</html>
