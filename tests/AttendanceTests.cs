/*
 * End-to-end tests of the attendance page: each seeds Students_info, signs in, picks a year, ticks
 * grid rows and checks what the SMS outbox received or which alert the page shows, along with the
 * redirects to the sign-in page when there is no session.
 */
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace BulkSmsWebApp.Tests
{
    public class AttendanceTests
    {
        [Fact]
        public async Task Ticked_students_of_a_year_get_an_absence_SMS()
        {
            Db.Execute("delete from Students_info");
            // Three third-year rows and one second-year row, so the year filter has a row it must
            // leave out.
            Db.Execute("insert into Students_info values (301, 'Asha', '9000000301', 3), (302, 'Bala', '9000000302', 3), (303, 'Chitra', '9000000303', 3), (201, 'Deepa', '9000000201', 2)");
            Browser browser = await LoginTests.SignedIn();
            await browser.PostBack("DropDownList1", "", ("DropDownList1", "Third Year"));
            Assert.Contains("Chitra", browser.Html);
            Assert.DoesNotContain("Deepa", browser.Html);

            int sent = Outbox.Count();
            // In an ASP.NET GridView the first data row's controls are named ctl02, so ctl02 and
            // ctl04 are the first and third rows, Asha (301) and Chitra (303), which is why those
            // two mobiles are expected in that order.
            await browser.Click("Button3", ("GridView1$ctl02$chkEmp", "on"), ("GridView1$ctl04$chkEmp", "on"), ("DropDownList2", "AfterNoon"));
            var messages = Outbox.Since(sent);
            Assert.Equal(new[] { "9000000301", "9000000303" }, messages.Select(m => m.Mobile));
            Assert.StartsWith("Info:\nAsha is absent to college today afternoon.", messages[0].Message);
            Assert.StartsWith("Info:\nChitra is absent to college today afternoon.", messages[1].Message);
        }

        [Fact]
        public async Task A_message_the_gateway_refuses_is_reported_as_not_sent()
        {
            Db.Execute("delete from Students_info");
            // Elan has no mobile number, so one of the two ticked rows carries none.
            Db.Execute("insert into Students_info values (201, 'Deepa', '9000000201', 2), (202, 'Elan', null, 2)");
            Browser browser = await LoginTests.SignedIn();
            await browser.PostBack("DropDownList1", "", ("DropDownList1", "Second Year"));
            await browser.Click("Button3", ("GridView1$ctl02$chkEmp", "on"), ("GridView1$ctl03$chkEmp", "on"), ("DropDownList2", "Morning"));
            // With that row ticked, the page must show only the failure alert, not the success
            // one.
            Assert.Contains("alert('Message does not Sent Successfully')", browser.Html);
            Assert.DoesNotContain("alert('Message Sent Successfully')", browser.Html);
        }

        [Fact]
        public async Task Logout_ends_the_session()
        {
            Browser browser = await LoginTests.SignedIn();
            await browser.PostBack("LinkButton1", "");
            Assert.Equal("/login.aspx", browser.Url.AbsolutePath, ignoreCase: true);

            // A fresh request after logging out must still land on the sign-in page, so the logout
            // cleared the session and did not just redirect once.
            await browser.Get("Attendance.aspx");
            Assert.Equal("/login.aspx", browser.Url.AbsolutePath, ignoreCase: true);
        }

        [Fact]
        public async Task Attendance_without_a_session_goes_to_the_sign_in_page()
        {
            var browser = new Browser();
            await browser.Get("Attendance.aspx");
            Assert.Equal("/login.aspx", browser.Url.AbsolutePath, ignoreCase: true);
        }
    }
}
