<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Stu_marks.aspx.cs" Inherits="BulkSmsWebApp.Stu_marks" %>

<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Student details</title>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <asp:Label ID="Label1" runat="server" Text="Excel sheet of student details" />
        <asp:FileUpload ID="FileUpload1" runat="server" />
        <br />
        <asp:Button ID="Button1" runat="server" Text="Insert" OnClick="Button1_Click" />
        <asp:Label ID="Label3" runat="server" />
        <br />
        <asp:Button ID="Button2" runat="server" Text="Update" OnClick="Button2_Click" />
        <asp:Label ID="Label4" runat="server" />
    </form>
</body>
</html>
