/*
 * Lets a signed-in user pick a year of students, tick rows in a grid and text each ticked
 * student's number that the student is absent. DropDownList1 loads the grid through Data_load_fun.
 * On every later postback, Page_Load gathers the ticked rows' cell 2 text into TextBox3 before any
 * click handler runs. Button3_Click gathers cell 3 text into TextBox1, pairs the two lists by
 * position and hands each number and message to send_sms. send_sms calls GetResponse and records
 * any empty reply in failed, which Button3_Click reports in one alert at the end.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using System.IO;
namespace BulkSmsWebApp
{
    public partial class Attendance : System.Web.UI.Page
    {
        /// <summary>
        /// Created for each page instance, so every request starts with a fresh adapter and an
        /// empty DataSet. The select text is set later by Data_load_fun.
        /// </summary>
        SqlDataAdapter da = new SqlDataAdapter("", System.Configuration.ConfigurationManager.ConnectionStrings["mycon"].ToString());
        DataSet ds = new DataSet();
        /// <summary>
        /// False at the start of each request. send_sms sets it once any gateway call returns an
        /// empty reply, and it stays true for the rest of Button3_Click.
        /// </summary>
        bool failed;
        /// <summary>
        /// Fills the grid with roll number, name and mobile for the students whose stu_year equals
        /// Syear, for example 4 for Final Year. It also shows Button3 so a send can follow.
        /// </summary>
        protected void Data_load_fun(int Syear)
        {
            GridView1.Visible = true;
            Button3.Visible = true;
            da.SelectCommand.CommandText = "Select Roll_NO,Stu_Name,Mobile from Students_info where stu_year=" + Syear;
            da.Fill(ds, "Students_info");
            GridView1.DataSource = ds.Tables["Students_info"];
            GridView1.DataBind();
            SqlCommandBuilder bldr = new SqlCommandBuilder(da);
            da.Update(ds.Tables["Students_info"]);
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included. With no user stored by the login page,
            // the redirect ends this response and nothing below runs.
            if (Session["user"] == null)
            {
                Response.Redirect("login.aspx", true);
            }
            // Builds a comma-terminated list of cell 2 text from ticked rows. For example, ticked
            // rows A and C with B unticked give "A,C,". Button3_Click later splits this list and
            // puts entry k into the k-th message.
            string r1 = "";
            foreach (GridViewRow row in GridView1.Rows)
            {
                if (row.RowType == DataControlRowType.DataRow)
                {
                    CheckBox chkBx = row.Cells[0].FindControl("chkEmp") as CheckBox;
                    if (chkBx.Checked)
                    {
                        string r2 = row.Cells[2].Text;
                        r1 = r1 + r2 + ",";
                    }
                    else
                    {
                        // Reached only for an unticked row, so TextBox2 ends empty whenever at
                        // least one row is unticked.
                        foreach (GridViewRow row_1 in GridView1.Rows)
                        {
                            if (row_1.RowType == DataControlRowType.DataRow)
                            {
                                CheckBox chkBx_1 = row_1.Cells[0].FindControl("chkEmp") as CheckBox;
                                if (!chkBx_1.Checked)
                                {
                                    TextBox2.Text = "";
                                }
                            }
                        }
                    }
                    // Set after each data row, so the value left after the loop holds every ticked
                    // row.
                    TextBox3.Text = r1;
                }
            }
        }
        protected void chkEmp_CheckedChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Copies the header checkbox's state onto the chkEmp box of every row, ticking or clearing
        /// them all at once.
        /// </summary>
        protected void ChkHeader_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk = (CheckBox)GridView1.HeaderRow.FindControl("chkHeader");
            if (chk.Checked)
            {
                foreach (GridViewRow row in GridView1.Rows)
                {
                    CheckBox chkRow = (CheckBox)row.FindControl("chkEmp");
                    chkRow.Checked = true;
                }
            }
            else if(!chk.Checked)
            {
                foreach (GridViewRow row in GridView1.Rows)
                {
                    CheckBox chkRow = (CheckBox)row.FindControl("chkEmp");
                    chkRow.Checked = false;
                }
            }
        }
        /// <summary>
        /// Collects cell 3 text of ticked rows into TextBox1 as "number,\n" pieces. Then, for each
        /// non-empty number, it sends a template with "##" replaced by the name at the same
        /// position in TextBox3 and today's date appended. "AfterNoon" in DropDownList2 picks the
        /// afternoon wording; "Morning" and any other value use the same morning wording.
        /// </summary>
        protected void Button3_Click(object sender, EventArgs e)
        {
            string result = "";
            foreach (GridViewRow row in GridView1.Rows)
            {
                if (row.RowType == DataControlRowType.DataRow)
                {
                    CheckBox chkBx = row.Cells[0].FindControl("chkEmp") as CheckBox;
                    if (chkBx.Checked)
                    {
                        string result_1 = row.Cells[3].Text;
                        result = result + result_1 + ",\n";
                    }
                    else
                    {
                        foreach (GridViewRow row_1 in GridView1.Rows)
                        {
                            if (row_1.RowType == DataControlRowType.DataRow)
                            {
                                CheckBox chkBx_1 = row_1.Cells[0].FindControl("chkEmp") as CheckBox;
                                if (!chkBx_1.Checked)
                                {
                                    TextBox1.Text = "";
                                }
                            }
                        }
                    }
                }
                // Assigned after every row, so once the loop ends TextBox1 holds the full list of
                // ticked rows.
                TextBox1.Text = result;
            }
            if (DropDownList2.Text == "Morning")
            {
                int i = 0;
                string a1 = TextBox1.Text;
                string a2 = TextBox3.Text;
                // Example: TextBox1 "98,\n97,\n" splits into "98", "\n97" and "\n". Trimming below
                // gives "98", "97" and "", and the empty last entry is skipped when sending.
                string[] a3 = a1.Split(',');
                string[] a4 = a2.Split(',');
                TextBox2.Text = "Info:\n## is absent to college today.";
                string message = TextBox2.Text;
                for (i = 0; i < a3.Count(); i++)
                {
                    a3[i] = a3[i].Trim();
                }
                // i counts only non-empty numbers, so the k-th number gets the k-th name from a4.
                // If a4 has fewer entries than there are numbers, a4[i] throws.
                i = 0;
                foreach (string str in a3)
                {
                    if (str != "")
                    {
                        string final = message.Replace("##", a4[i].ToString());
                        // ToShortDateString formats the date in the server's current culture.
                        final = final + "\n Date: " + DateTime.Today.ToShortDateString();
                        send_sms(str, final);
                        i++;
                    }
                }
            }
            else if (DropDownList2.Text == "AfterNoon")
            {
                int i = 0;
                string a1 = TextBox1.Text;
                string a2 = TextBox3.Text;
                string[] a3 = a1.Split(',');
                string[] a4 = a2.Split(',');
                TextBox2.Text = "Info:\n## is absent to college today afternoon.";
                string message = TextBox2.Text;
                for (i = 0; i < a3.Count(); i++)
                {
                    a3[i] = a3[i].Trim();
                }
                i = 0;
                foreach (string str in a3)
                {
                    if (str != "")
                    {
                        string final = message.Replace("##", a4[i].ToString());
                        final = final + "\n Date: " + DateTime.Today.ToShortDateString();
                        send_sms(str, final);
                        i++;
                    }
                }
            }
            else
            {
                int i = 0;
                string a1 = TextBox1.Text;
                string a2 = TextBox3.Text;
                string[] a3 = a1.Split(',');
                string[] a4 = a2.Split(',');
                TextBox2.Text = "Info:\n## is absent to college today.";
                string message = TextBox2.Text;
                for (i = 0; i < a3.Count(); i++)
                {
                    a3[i] = a3[i].Trim();
                }
                i = 0;
                foreach (string str in a3)
                {
                    if (str != "")
                    {
                        string final = message.Replace("##", a4[i].ToString());
                        final = final + "\n Date: " + DateTime.Today.ToShortDateString();
                        send_sms(str, final);
                        i++;
                    }
                }
            }
            // Written once after all sends. failed is true if any single send got an empty reply.
            Response.Write(failed ? "<script>alert('Message does not Sent Successfully');</script>" : "<script>alert('Message Sent Successfully');</script>");
        }

        /// <summary>
        /// Performs an HTTP GET on sURL, follows at most 4 redirects, sends the process's default
        /// credentials and returns the body decoded as UTF-8. Any exception, including a
        /// WebException for an error status, yields an empty string, which callers count as a
        /// failed send.
        /// </summary>
        public static string GetResponse(string sURL)
        {
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(sURL);
            request.MaximumAutomaticRedirections = 4;
            request.Credentials = System.Net.CredentialCache.DefaultCredentials;
            try
            {
                System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();
                StreamReader receiveStream = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8);
                string sResponse = receiveStream.ReadToEnd();
                response.Close();
                receiveStream.Close();
                return sResponse;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Builds the gateway query with mobnum and mymsg URL-encoded, so commas, spaces and line
        /// breaks in the message survive, and sets type "txt". After each call it hides the grid
        /// and Button3 and resets both drop-downs to their first item. When the loop ends, the page
        /// is back in its starting layout.
        /// </summary>
        protected void send_sms(string mobnum, string mymsg)
        {
            try
            {
                string user = "YOUR_SMS_USER";
                string securitykey = "YOUR_SMS_API_KEY";
                string SenderId = "ZALVARIX";
                string type = "txt";

                string SendSMSURL = "http://smshorizon.co.in/api/sendsms.php?user=" + user + "&apikey=" + securitykey + "&mobile=" + HttpUtility.UrlEncode(mobnum) + "&senderid=" + SenderId + "&message=" + HttpUtility.UrlEncode(mymsg) + "&type=" + type;

                string strResult = GetResponse(SendSMSURL);
                // Or-ing keeps an earlier failure, so a later success does not clear it.
                failed = failed || strResult == "";

                GridView1.Visible = false;
                DropDownList1.SelectedIndex = 0;
                DropDownList2.SelectedIndex = 0;
                Button3.Visible = false;
            }
            catch (Exception)
            {
                // GetResponse handles its own errors, so this catch only sees failures while
                // building the URL or resetting the controls.
                Response.Write("<script>alert('Message does not Sent Successfully');</script>");
            }
        }
        protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        protected void DropDownList2_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Maps the year label to the stu_year number passed to Data_load_fun. Any other text loads
        /// nothing and leaves the grid as it was.
        /// </summary>
        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DropDownList1.Text == "Final Year")
            {
                Data_load_fun(4);
            }
            else if(DropDownList1.Text == "Third Year")
            {
                Data_load_fun(3);
            }
            else if(DropDownList1.Text== "Second Year")
            {
                Data_load_fun(2);
            }
        }
        protected void GridView1_SelectedIndexChanged1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Clears and abandons the session, then reloads this page. That next request has no user,
        /// so Page_Load sends it to the login page.
        /// </summary>
        protected void LinkButton1_Click(object sender, EventArgs e)
        {
            Session.Clear();
            Session.Abandon();
            Session.RemoveAll();
            Response.Redirect(Request.RawUrl);
        }
    }
}
