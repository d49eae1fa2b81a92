<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Others.aspx.cs" Inherits="BulkSmsWebApp.Others" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <title>Others</title>
</head>
<body>
    <form id="form2" runat="server">
        <asp:Label ID="Label1" runat="server" Text="Group" />
        <asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged">
            <asp:ListItem>Select Group</asp:ListItem>
            <asp:ListItem>Second Year</asp:ListItem>
            <asp:ListItem>Third Year</asp:ListItem>
            <asp:ListItem>Final Year</asp:ListItem>
            <asp:ListItem>Staffs</asp:ListItem>
        </asp:DropDownList>
        <asp:GridView ID="GridView1" runat="server" Visible="false" OnSelectedIndexChanged="GridView1_SelectedIndexChanged">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate>
                        <asp:CheckBox ID="chkHeader" runat="server" AutoPostBack="true" OnCheckedChanged="ChkHeader_CheckedChanged" />
                    </HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkCtrl" runat="server" OnCheckedChanged="chkCtrl_CheckedChanged" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:DropDownList ID="DropDownList2" runat="server" AutoPostBack="true" Visible="false" OnSelectedIndexChanged="DropDownList2_SelectedIndexChanged">
            <asp:ListItem>Select</asp:ListItem>
            <asp:ListItem>SELECT NAME</asp:ListItem>
        </asp:DropDownList>
        <asp:Button ID="Button4" runat="server" Text="Select All" Visible="false" OnClick="Button4_Click" />
        <br />
        <asp:Label ID="Label3" runat="server" Text="Message (## stands for the name)" Visible="false" />
        <asp:TextBox ID="TextBox2" runat="server" Visible="false" />
        <asp:Button ID="Button3" runat="server" Text="Send" Visible="false" OnClick="Button3_Click" />
        <br />
        <asp:TextBox ID="TextBox1" runat="server" />
        <asp:TextBox ID="TextBox3" runat="server" />
    </form>
</body>
</html>
