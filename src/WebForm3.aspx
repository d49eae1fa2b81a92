<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WebForm3.aspx.cs" Inherits="BulkSmsWebApp.WebForm3" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <title>Marks</title>
</head>
<body>
    <form id="form1" runat="server">
        Batch <asp:TextBox ID="TextBox5" runat="server" />
        Exam <asp:TextBox ID="TextBox4" runat="server" />
        Semester
        <asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged">
            <asp:ListItem>Select Semester</asp:ListItem>
            <asp:ListItem>Sem4</asp:ListItem>
            <asp:ListItem>Sem5</asp:ListItem>
            <asp:ListItem>Sem6</asp:ListItem>
            <asp:ListItem>Sem7</asp:ListItem>
            <asp:ListItem>Sem8</asp:ListItem>
        </asp:DropDownList>
        <asp:GridView ID="GridView1" runat="server" AllowPaging="true"
            OnRowEditing="GridView1_RowEditing" OnRowDeleting="GridView1_RowDeleting" OnRowUpdating="GridView1_RowUpdating"
            OnRowCancelingEdit="GridView1_RowCancelingEdit" OnPageIndexChanging="GridView1_PageIndexChanging"
            OnSelectedIndexChanged="GridView1_SelectedIndexChanged">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate>
                        <asp:CheckBox ID="chkHeader" runat="server" AutoPostBack="true" OnCheckedChanged="chkHeader_CheckedChanged" />
                    </HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkEmp" runat="server" OnCheckedChanged="ChkEmp_CheckedChanged" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:CommandField ShowEditButton="true" ShowDeleteButton="true" />
            </Columns>
        </asp:GridView>
        <asp:Button ID="Button1" runat="server" Text="Send" OnClick="Button1_Click" />
        <br />
        <asp:TextBox ID="TextBox2" runat="server" />
        <asp:TextBox ID="TextBox3" runat="server" OnTextChanged="TextBox3_TextChanged" />
        <asp:TextBox ID="TextBox1" runat="server" />
    </form>
</body>
</html>
