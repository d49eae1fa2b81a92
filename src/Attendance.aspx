<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Attendance.aspx.cs" Inherits="BulkSmsWebApp.Attendance" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <title>Attendance</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="Label1" runat="server" Text="Year" />
        <asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged">
            <asp:ListItem>Select Year</asp:ListItem>
            <asp:ListItem>Second Year</asp:ListItem>
            <asp:ListItem>Third Year</asp:ListItem>
            <asp:ListItem>Final Year</asp:ListItem>
        </asp:DropDownList>
        <asp:LinkButton ID="LinkButton1" runat="server" Text="Logout" OnClick="LinkButton1_Click" />
        <br />
        <asp:Label ID="Label2" runat="server" Text="Time" />
        <asp:DropDownList ID="DropDownList2" runat="server" OnSelectedIndexChanged="DropDownList2_SelectedIndexChanged">
            <asp:ListItem>Morning</asp:ListItem>
            <asp:ListItem>AfterNoon</asp:ListItem>
            <asp:ListItem>Full Day</asp:ListItem>
        </asp:DropDownList>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" Visible="false" OnSelectedIndexChanged="GridView1_SelectedIndexChanged1">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate>
                        <asp:CheckBox ID="chkHeader" runat="server" AutoPostBack="true" OnCheckedChanged="ChkHeader_CheckedChanged" />
                    </HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkEmp" runat="server" OnCheckedChanged="chkEmp_CheckedChanged" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Roll_NO" HeaderText="Roll No" />
                <asp:BoundField DataField="Stu_Name" HeaderText="Name" />
                <asp:BoundField DataField="Mobile" HeaderText="Mobile" />
            </Columns>
        </asp:GridView>
        <asp:Button ID="Button3" runat="server" Text="Send" Visible="false" OnClick="Button3_Click" />
        <br />
        <asp:TextBox ID="TextBox3" runat="server" />
        <asp:TextBox ID="TextBox2" runat="server" />
        <asp:TextBox ID="TextBox1" runat="server" />
    </form>
</body>
</html>
