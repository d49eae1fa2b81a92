/*
 * Tests of the marks page, WebForm3.aspx. Seed fills stud_info, and Sem4Grid signs in and loads
 * the Sem4 grid for one batch. Each test then ticks, edits, deletes or pages through rows and
 * checks the outbox, the database or the shown HTML.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace BulkSmsWebApp.Tests
{
    public class MarksTests
    {
        static void Seed(int students)
        {
            Db.Execute("delete from stud_info");
            // Student i gets roll 400+i and mobile "93000004" plus i in two digits, so i=3 gives
            // roll 403 and mobile 9300000403.
            for (int i = 1; i <= students; i++)
                Db.Execute("insert into stud_info (Roll_No, Student_Name, Batch, Semester, Mobile_No, MA6453, EC6504, CS6401, CS6402, CS6403) values (@p0, @p1, '2023', '4', @p2, '81', '72', '63', '54', '45')",
                    400 + i, "Student" + i, "93000004" + i.ToString("00"));
            // A 2022-batch row that no 2023 grid may show.
            Db.Execute("insert into stud_info (Roll_No, Student_Name, Batch, Mobile_No) values (900, 'Other batch', '2022', '9399999999')");
        }

        /// <summary>Signed in, with batch 2023 and an exam typed, and Sem4 picked.</summary>
        static async Task<Browser> Sem4Grid(string batch = "2023")
        {
            Browser browser = await LoginTests.SignedIn();
            await browser.Get("WebForm3.aspx");
            // Batch, exam and semester travel in the single postback fired by the semester list.
            await browser.PostBack("DropDownList1", "", ("TextBox5", batch), ("TextBox4", "Model Exam"), ("DropDownList1", "Sem4"));
            return browser;
        }

        [Fact]
        public async Task Ticked_students_get_their_marks()
        {
            Seed(3);
            Browser browser = await Sem4Grid();
            Assert.Contains("Student3", browser.Html);
            Assert.DoesNotContain("Other batch", browser.Html);

            int sent = Outbox.Count();
            // ctl02 and ctl04 are the first and third data rows, students 401 and 403.
            await browser.Click("Button1", ("GridView1$ctl02$chkEmp", "on"), ("GridView1$ctl04$chkEmp", "on"));
            var messages = Outbox.Since(sent);
            Assert.Equal(new[] { "9300000401", "9300000403" }, messages.Select(m => m.Mobile));
            // Student3's seeded marks, in column order, must appear under the exam name typed in
            // Sem4Grid.
            Assert.StartsWith("Info:\nRoll_NO:403\nName:Student3\nExam:Model Exam\nMA6453:81\nEc6504:72\nCS6401:63\nCS6402:54\nCS6403:45", messages[1].Message);
        }

        [Fact]
        public async Task Picking_another_semester_with_a_row_ticked_shows_that_semester()
        {
            Seed(2);
            Browser browser = await Sem4Grid();
            await browser.PostBack("DropDownList1", "", ("GridView1$ctl02$chkEmp", "on"), ("DropDownList1", "Sem5"));
            Assert.Contains("CS6551", browser.Html);
        }

        [Fact]
        public async Task Edit_then_Update_saves_the_new_mark()
        {
            Seed(2);
            Browser browser = await Sem4Grid();
            // Edit$1 opens the second row, roll 402, whose boxes are named with ctl03.
            await browser.PostBack("GridView1", "Edit$1");
            var boxes = Regex.Matches(browser.Html, "<input [^>]*type=\"text\"[^>]*name=\"(GridView1\\$ctl03\\$[^\"]*)\"").Select(m => m.Groups[1].Value).ToList();
            Assert.Equal(10, boxes.Count);
            // The sixth text box of that row holds MA6453, so 99 there must reach roll 402 and
            // leave roll 401 at 81.
            await browser.ClickLink("Update", (boxes[5], "99"));
            Assert.Equal("99", Db.Query("select MA6453 from stud_info where Roll_No=402").Single()[0]);
            Assert.Equal("81", Db.Query("select MA6453 from stud_info where Roll_No=401").Single()[0]);
        }

        [Fact]
        public async Task Delete_removes_the_row()
        {
            Seed(2);
            Browser browser = await Sem4Grid();
            // Delete$0 is the first row, roll 401.
            await browser.PostBack("GridView1", "Delete$0");
            Assert.Empty(Db.Query("select * from stud_info where Roll_No=401"));
            Assert.Single(Db.Query("select * from stud_info where Roll_No=402"));
        }

        [Fact]
        public async Task Page_2_shows_the_rows_after_the_first_page()
        {
            Seed(12);
            Browser browser = await Sem4Grid();
            Assert.DoesNotContain("Student11", browser.Html);
            await browser.PostBack("GridView1", "Page$2");
            Assert.Contains("Student11", browser.Html);
            // "Student1<" means Student1 followed by the end of the cell text, so Student10 to
            // Student12 do not match it.
            Assert.DoesNotContain("Student1<", browser.Html);
        }

        [Fact]
        public async Task A_batch_with_no_rows_shows_No_Record_Found()
        {
            Seed(1);
            Browser browser = await Sem4Grid("1999");
            Assert.Contains("No Record Found", browser.Html);
        }
    }
}
