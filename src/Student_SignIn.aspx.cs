/*
 * Checks a student's roll number and date of birth against the student table and sends a match to
 * Home.aspx. Otherwise the page clears both boxes and reloads itself.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace BulkSmsWebApp
{
    public partial class Student_SignIn : System.Web.UI.Page
    {
        SqlConnection con = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["mycon"].ToString());

        protected void Page_Load(object sender, EventArgs e)
        {
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            try
            {
                con.Open();
                // Both values are passed as typed text, so DOB matches only if the database
                // compares it equal to the stored value.
                SqlCommand com = new SqlCommand("select * from student where Roll_No=@rollno and DOB=@dob", con);
                com.Parameters.AddWithValue("@rollno", TextBox1.Text);
                com.Parameters.AddWithValue("@dob", TextBox2.Text);
                if (com.ExecuteReader().Read())
                {
                    con.Close();
                    Response.Redirect("Home.aspx");
                }
                else
                {
                    TextBox1.Text = "";
                    TextBox2.Text = "";
                }
                con.Close();
                Response.Redirect(Request.RawUrl);
            }
            catch (Exception ex)
            {
                con.Close();
                Response.Write(ex.Message);
            }
        }
    }
}
