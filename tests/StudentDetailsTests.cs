/*
 * Tests of the Excel import on Stu_marks.aspx, done without signing in. Each uploads a sheet from
 * tests/data through the file box and checks the page's message, the studentdetail rows, and that
 * no copy of the upload is left under src/ExcelFile. A text file is uploaded to check that
 * non-Excel files are refused.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace BulkSmsWebApp.Tests
{
    public class StudentDetailsTests
    {
        static string Sheet(string name) => Path.Combine(Outbox.Root, "tests", "data", name);

        /// <summary>
        /// True when a copy of the upload is still left in the site's ExcelFile folder.
        /// </summary>
        static bool Kept(string name) => File.Exists(Path.Combine(Outbox.Root, "src", "ExcelFile", name));

        /// <summary>The sheets hold more rows than the connection pool (100), and in the changed
        /// one an empty roll number comes before roll 705.</summary>
        [Fact]
        public async Task Import_saves_each_row_and_update_stops_at_the_first_empty_roll_number()
        {
            Db.Execute("delete from studentdetail");
            var browser = new Browser();
            await browser.Get("Stu_marks.aspx");
            await browser.Upload("Button1", "FileUpload1", Sheet("students.xls"));
            Assert.Contains("Data Has Been Saved Successfully", browser.Html);
            Assert.Equal(new[] { "601", "Name601", "Father601", "Mother601" }, Db.Query("select * from studentdetail where rollno=601").Single());
            // The sheet yields 105 rows, which is more than 100.
            Assert.Equal(105, Db.Query("select * from studentdetail").Count);
            Assert.False(Kept("students.xls"));

            // Button2 applies the changed sheet as an update to the rows already saved.
            await browser.Upload("Button2", "FileUpload1", Sheet("students-changed.xls"));
            Assert.Contains("Data Has Been Updated Successfully", browser.Html);
            Assert.Equal(new[] { "704", "New704", "NewFather704", "NewMother704" }, Db.Query("select * from studentdetail where rollno=704").Single());
            // Roll 705 keeps its first-import values because the empty roll number before it ended
            // the update.
            Assert.Equal(new[] { "705", "Name705", "Father705", "Mother705" }, Db.Query("select * from studentdetail where rollno=705").Single());
            Assert.False(Kept("students-changed.xls"));
        }

        [Fact]
        public async Task Import_stops_at_the_first_empty_roll_number_and_takes_only_Excel_files()
        {
            Db.Execute("delete from studentdetail");
            var browser = new Browser();
            await browser.Get("Stu_marks.aspx");
            await browser.Upload("Button1", "FileUpload1", Sheet("students-changed.xls"));
            Assert.Contains("Data Has Been Saved Successfully", browser.Html);
            // Importing the changed sheet into an empty table also stops before roll 705.
            Assert.Empty(Db.Query("select * from studentdetail where rollno=705"));

            string notes = Path.Combine(Path.GetTempPath(), "notes.txt");
            File.WriteAllText(notes, "roll no,name");
            await browser.Upload("Button1", "FileUpload1", notes);
            // A .txt file is refused with this message, and the assertion after it requires that
            // no copy is left behind.
            Assert.Contains("Only Excel files can be imported", browser.Html);
            Assert.False(Kept("notes.txt"));
        }
    }
}
