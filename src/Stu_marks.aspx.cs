/*
 * Imports student details from an uploaded Excel sheet into the studentdetail table. Button1_Click
 * inserts one row per sheet row through savedata, and Button2_Click updates existing rows by roll
 * number through UpdateDatabase. Both save the upload under ~/ExcelFile, read Sheet1 through the
 * ACE OLE DB provider, stop at the first row whose first cell is empty and delete the file
 * afterwards. Each insert or update opens and closes its own connection, so rows written before a
 * failure stay written.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;


namespace BulkSmsWebApp
{
    public partial class Stu_marks : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Opens a new connection for this one row, runs the parameterised insert and closes the
        /// connection again.
        /// </summary>
        void savedata(int rollno1, string sname1, string fname1, string mname1)
        {
            string s = "insert into studentdetail(rollno,sname,fathername,mothername) values(@rollno,@sname,@fname,@mname)";
            SqlConnection con = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["mycon"].ToString());
            con.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = s;
            cmd.Connection = con;
            cmd.Parameters.AddWithValue("@rollno", rollno1);
            cmd.Parameters.AddWithValue("@sname", sname1);
            cmd.Parameters.AddWithValue("@fname", fname1);
            cmd.Parameters.AddWithValue("@mname", mname1);
            cmd.ExecuteNonQuery();
            con.Close();
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            string filename = Path.GetFileName(FileUpload1.FileName);
            // Spaces are removed from the name before it becomes part of the saved path and of the
            // OLE DB data source.
            filename = filename.Replace(" ", "");
            // The extension check ignores case, so ".XLSX" passes. An empty upload has no
            // extension and gets the error message.
            if (!new[] { ".xls", ".xlsx" }.Contains(Path.GetExtension(filename).ToLower()))
            {
                Label3.Text = "Only Excel files can be imported";
                return;
            }
            FileUpload1.SaveAs(Server.MapPath("~/ExcelFile/") + filename);
            String fileLocation = Server.MapPath("~/ExcelFile/") + filename;
            OleDbConnection ole = new OleDbConnection("Provider = Microsoft.ACE.OLEDB.12.0; Data Source = " + fileLocation + "; Extended Properties=Excel 8.0; Persist Security Info = False");
            ole.Open();
            OleDbCommand ol = new OleDbCommand("select * from [Sheet1$]", ole);
            OleDbDataReader r = ol.ExecuteReader();
            int rollno1;
            string sname1, fname1, mname1;
            // Reading stops at the end of the sheet or at the first row with an empty first cell.
            // Convert.ToInt32 throws on a non-numeric roll number, which ends the import partway
            // through.
            while (r.Read() && r[0].ToString() != "")
            {
                rollno1 = Convert.ToInt32(r[0].ToString());
                sname1 = r[1].ToString();
                fname1 = r[2].ToString();
                mname1 = r[3].ToString();
                savedata(rollno1, sname1, fname1, mname1);
            }
            Label3.Text = "Data Has Been Saved Successfully";
            ole.Close();
            // Reached only after the loop completes, so an exception inside the loop leaves the
            // saved file in place.
            File.Delete(fileLocation);
        }
        /// <summary>
        /// Overwrites the name and parent names for the row with this roll number. A roll number
        /// that matches no row changes nothing and raises no error.
        /// </summary>
        void UpdateDatabase(int rollno1, string sname1, string fname1, string mname1)
        {
            string s = "update studentdetail set sname=@sname, fathername=@fname, mothername=@mname where rollno=@rollno";
            SqlConnection con = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["mycon"].ToString());
            con.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = s;
            cmd.Connection = con;
            cmd.Parameters.AddWithValue("@sname", sname1);
            cmd.Parameters.AddWithValue("@fname", fname1);
            cmd.Parameters.AddWithValue("@mname", mname1);
            cmd.Parameters.AddWithValue("@rollno", rollno1);
            cmd.ExecuteNonQuery();
            con.Close();
        }

        protected void Button2_Click(object sender, EventArgs e)
        {

            string filename = Path.GetFileName(FileUpload1.FileName);
            filename = filename.Replace(" ", "");
            if (!new[] { ".xls", ".xlsx" }.Contains(Path.GetExtension(filename).ToLower()))
            {
                Label4.Text = "Only Excel files can be imported";
                return;
            }
            FileUpload1.SaveAs(Server.MapPath("~/ExcelFile/") + filename);
            String fileLocation = Server.MapPath("~/ExcelFile/") + filename;
            OleDbConnection ole = new OleDbConnection("Provider = Microsoft.ACE.OLEDB.12.0; Data Source = " + fileLocation + "; Extended Properties=Excel 8.0; Persist Security Info = False");
            ole.Open();
            OleDbCommand ol = new OleDbCommand("select * from [Sheet1$]", ole);
            OleDbDataReader r = ol.ExecuteReader();
            int rollno1;
            string sname1, fname1, mname1;
            // Same stopping rule as Button1_Click, written here as a break at the first empty
            // first cell.
            while (r.Read())
            {
                if (r[0].ToString() != "")
                {
                    rollno1 = Convert.ToInt32(r[0].ToString());
                    sname1 = r[1].ToString();
                    fname1 = r[2].ToString();
                    mname1 = r[3].ToString();
                    UpdateDatabase(rollno1, sname1, fname1, mname1);
                }
                else
                {
                    break;
                }
            }
            Label4.Text = "Data Has Been Updated Successfully";
            ole.Close();
            File.Delete(fileLocation);
        }
    }
}
