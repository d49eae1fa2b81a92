/*
 * Signs users in against the login table and registers new ones. Button1_Click1 checks the posted
 * user name and password with a parameterised query. On a match it stores the name in
 * Session["user"], which the other pages check, and moves to Attendance.aspx. Button2_Click
 * inserts a new row built from the posted fields.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;

namespace BulkSmsWebApp
{
    public partial class Login : System.Web.UI.Page
    {
        /// <summary>
        /// One connection per page instance, opened and closed inside each handler.
        /// </summary>
        SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["mycon"].ToString());
        SqlCommand cmd;

        protected void Page_Load(object sender, EventArgs e)
        {
        }


        protected void Button1_Click1(object sender, EventArgs e)
        {
            // Read straight from the posted form by field name, not from server controls. A
            // missing field gives null, which is sent as DBNull and matches no row.
            string username = Request.Form["UserName"]; 
            string password = Request.Form["Password"];
            con.Open();
            string qry = "select * from login where Username=@username and password=@password";
            cmd = new SqlCommand(qry, con);
            cmd.Parameters.AddWithValue("@username", (object)username ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@password", (object)password ?? DBNull.Value);
            // Any returned row counts as a match. The connection is closed first because Redirect
            // ends the request, so lines after it would not run.
            if (cmd.ExecuteReader().Read())
            {
                con.Close();
                Session["user"] = username;
                Response.Redirect("Attendance.aspx");
            }
            else
            {
                con.Close();
                ClientScript.RegisterClientScriptBlock(this.GetType(), "alert", "alert('Invalid login')", true);
            }
        }



        protected void Button2_Click(object sender, EventArgs e)
        {
            string username = Request.Form["user"];
            string password = Request.Form["password"];
            string confirmpassword = Request.Form["confirmpassword"];
            string email = Request.Form["email"];
            if (cmd == null)
            {
                cmd = new SqlCommand();
            }
            cmd.Connection = con;
            cmd.CommandType = System.Data.CommandType.Text;
            // Values are inserted by position, so the Login table's columns must come in the order
            // user name, password, confirm password, email.
            cmd.CommandText = "Insert into Login values(@username,@pwd,@confirmpwd,@Email)";
            // Removes parameters left on a reused command, so the adds below do not repeat names.
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@username", username);
            cmd.Parameters.AddWithValue("@pwd", password);
            cmd.Parameters.AddWithValue("@confirmpwd", confirmpassword);
            cmd.Parameters.AddWithValue("@email", email);
            if (con.State == System.Data.ConnectionState.Closed)
            {
                con.Open();
            }
            cmd.ExecuteNonQuery();
            con.Close();
            ClientScript.RegisterClientScriptBlock(this.GetType(), "alert", "alert('Registered')", true);



        }
    }
}
