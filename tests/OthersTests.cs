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
            var browser = new Browser();
            await browser.Get("Others.aspx");
            await browser.PostBack("DropDownList1", "", ("DropDownList1", "Third Year"));
            await browser.PostBack("DropDownList2", "", ("GridView1$ctl02$chkCtrl", "on"), ("GridView1$ctl04$chkCtrl", "on"), ("DropDownList2", "SELECT NAME"));

            int sent = Outbox.Count();
            await browser.Click("Button3", ("TextBox2", "Dear ##, the lab is closed."));
            var messages = Outbox.Since(sent);
            Assert.Equal(new[] { "9100000031", "9100000033" }, messages.Select(m => m.Mobile));
            Assert.StartsWith("Dear Ezhil, the lab is closed.", messages[0].Message);
            Assert.StartsWith("Dear Gopi, the lab is closed.", messages[1].Message);
        }

        [Fact]
        public async Task Select_All_on_the_staff_group_reaches_every_staff_member()
        {
            Db.Execute("delete from staff");
            Db.Execute("insert into staff values (1, 'Hari', '9200000001'), (2, 'Indu', '9200000002')");
            var browser = new Browser();
            await browser.Get("Others.aspx");
            await browser.PostBack("DropDownList1", "", ("DropDownList1", "Staffs"));
            await browser.Click("Button4");
            await browser.PostBack("DropDownList2", "", ("DropDownList2", "SELECT NAME"));

            int sent = Outbox.Count();
            await browser.Click("Button3", ("TextBox2", "Staff meeting, ##"));
            var messages = Outbox.Since(sent);
            Assert.Equal(new[] { "9200000001", "9200000002" }, messages.Select(m => m.Mobile));
            Assert.StartsWith("Staff meeting, Indu", messages[1].Message);
        }
    }
}
