/*
 * Tests of Login.aspx that also provide SignIn and SignedIn, which the other test classes use to
 * get a signed-in Browser. SignedIn resets a known staff1 login in the database before signing in,
 * so every caller starts from the same account. The registration test removes its user first, so
 * repeated runs do not collide with an earlier row.
 */
using System.Threading.Tasks;
using Xunit;

namespace BulkSmsWebApp.Tests
{
    public class LoginTests
    {
        /// <summary>Signs in on Login.aspx as a browser does: the button's script disables the
        /// registration fields, so only the sign-in ones are posted.</summary>
        public static async Task<Browser> SignIn(string user, string password)
        {
            var browser = new Browser();
            await browser.Get("Login.aspx");
            // Without this, the registration inputs would also be posted with the sign-in fields.
            browser.DisableFieldset("register");
            await browser.Click("Button1", ("UserName", user), ("Password", password));
            return browser;
        }

        public static async Task<Browser> SignedIn()
        {
            // Deleting before inserting lets this run any number of times without a duplicate
            // login row.
            Db.Execute("delete from login where Username=@p0", "staff1");
            // The second value is bound twice, so the second and third columns both get "secret".
            Db.Execute("insert into login values (@p0, @p1, @p1, @p2)", "staff1", "secret", "staff1@college.edu");
            return await SignIn("staff1", "secret");
        }

        [Fact]
        public async Task A_registered_user_signs_in_and_lands_on_Attendance()
        {
            Browser browser = await SignedIn();
            Assert.EndsWith("/Attendance.aspx", browser.Url.AbsolutePath);
        }

        [Fact]
        public async Task Registering_adds_a_login_that_then_signs_in()
        {
            Db.Execute("delete from login where Username=@p0", "newstaff");
            var browser = new Browser();
            await browser.Get("Login.aspx");
            // This time the sign-in fields are stripped, so only the registration form is posted.
            browser.DisableFieldset("signin");
            await browser.Click("Button2", ("user", "newstaff"), ("password", "pw2"), ("confirmpassword", "pw2"), ("email", "new@college.edu"));
            Assert.Contains("alert('Registered')", browser.Html);
            // Exactly one login row must hold both the new name and its email.
            Assert.Single(Db.Query("select * from login where Username=@p0 and email=@p1", "newstaff", "new@college.edu"));

            // The new account must also work through the normal sign-in path.
            Assert.EndsWith("/Attendance.aspx", (await SignIn("newstaff", "pw2")).Url.AbsolutePath);
        }

        [Fact]
        public async Task A_wrong_password_gives_Invalid_login()
        {
            await SignedIn();
            Browser browser = await SignIn("staff1", "wrong");
            // A failed sign-in stays on Login.aspx rather than redirecting.
            Assert.EndsWith("/Login.aspx", browser.Url.AbsolutePath);
            Assert.Contains("alert('Invalid login')", browser.Html);
        }
    }
}
