/*
 * Tests student sign-in end to end: each test reseeds the student table, submits a roll number and
 * date of birth through the page in a Browser, then checks the resulting URL.
 */
using System.Threading.Tasks;
using Xunit;

namespace BulkSmsWebApp.Tests
{
    public class StudentSignInTests
    {
        static async Task<Browser> SignIn(string rollNo, string dob)
        {
            // Clearing the table first leaves only roll 501, so no test depends on rows left by
            // another.
            Db.Execute("delete from student");
            Db.Execute("insert into student values ('501', '2004-05-06')");
            var browser = new Browser();
            await browser.Get("Student_SignIn.aspx");
            await browser.Click("Button1", ("TextBox1", rollNo), ("TextBox2", dob));
            return browser;
        }

        [Fact]
        public async Task A_known_roll_number_and_date_of_birth_lead_to_Home()
        {
            Browser browser = await SignIn("501", "2004-05-06");
            Assert.EndsWith("/Home.aspx", browser.Url.AbsolutePath);
        }

        [Fact]
        public async Task A_wrong_date_of_birth_stays_on_the_sign_in_page()
        {
            // Month and day are swapped relative to the stored 2004-05-06.
            Browser browser = await SignIn("501", "2004-06-05");
            Assert.EndsWith("/Student_SignIn.aspx", browser.Url.AbsolutePath);
            // The roll-number field still appearing shows the sign-in form was rendered again.
            Assert.Contains("name=\"TextBox1\"", browser.Html);
        }
    }
}
