/*
 * Tests of Others.aspx, which sends a typed message to a chosen group. Each test seeds the group's
 * table, signs in, picks the group and either ticks rows and chooses SELECT NAME or presses
 * Button4, then checks the outbox. One test covers the redirect when there is no session.
 */
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace BulkSmsWebApp.Tests
{
    public class OthersTests
    {
        [Fact]
        public async Task Ticked_people_of_a_group_get_the_message_with_their_name()
        {
            Db.Execute("delete from threeitbasicinfo");
            Db.Execute("insert into threeitbasicinfo values (31, 'Ezhil', '9100000031'), (32, 'Farah', '9100000032'), (33, 'Gopi', '9100000033')");
            Browser browser = await LoginTests.SignedIn();
            await browser.Get("Others.aspx");
            await browser.PostBack("DropDownList1", "", ("DropDownList1", "Third Year"));
            // The ticks and the SELECT NAME choice go in one postback, so the ticked rows are
            // still posted when the second list changes.
            await browser.PostBack("DropDownList2", "", ("GridView1$ctl02$chkCtrl", "on"), ("GridView1$ctl04$chkCtrl", "on"), ("DropDownList2", "SELECT NAME"));

            int sent = Outbox.Count();
            // The text holds ##, where the recipient's name should appear, along with &, + and #,
            // which have special meanings in URLs. The assertions require them to arrive
            // unchanged.
            await browser.Click("Button3", ("TextBox2", "Dear ##, labs 2 & 3 (room #4) are closed + no class."));
            var messages = Outbox.Since(sent);
            // Rows one and three, Ezhil and Gopi, in grid order.
            Assert.Equal(new[] { "9100000031", "9100000033" }, messages.Select(m => m.Mobile));
            Assert.StartsWith("Dear Ezhil, labs 2 & 3 (room #4) are closed + no class.", messages[0].Message);
            Assert.StartsWith("Dear Gopi, labs 2 & 3 (room #4) are closed + no class.", messages[1].Message);
        }

        [Fact]
        public async Task Select_All_on_the_staff_group_reaches_every_staff_member_without_picking_names()
        {
            Db.Execute("delete from staff");
            Db.Execute("insert into staff values (1, 'Hari', '9200000001'), (2, 'Indu', '9200000002')");
            Browser browser = await LoginTests.SignedIn();
            await browser.Get("Others.aspx");
            await browser.PostBack("DropDownList1", "", ("DropDownList1", "Staffs"));
            // Button4 is clicked with no row ticked, and the send that follows must still reach
            // both staff rows.
            await browser.Click("Button4");

            int sent = Outbox.Count();
            await browser.Click("Button3", ("TextBox2", "Staff meeting at 3"));
            var messages = Outbox.Since(sent);
            Assert.Equal(new[] { "9200000001", "9200000002" }, messages.Select(m => m.Mobile));
            Assert.StartsWith("Staff meeting at 3", messages[1].Message);
            Assert.Contains("alert('Message Sent Successfully')", browser.Html);
        }

        [Fact]
        public async Task Others_without_a_session_goes_to_the_sign_in_page()
        {
            var browser = new Browser();
            await browser.Get("Others.aspx");
            Assert.Equal("/login.aspx", browser.Url.AbsolutePath, ignoreCase: true);
        }
    }
}
