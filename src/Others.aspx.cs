/*
 * Lets a signed-in user pick a year group or the staff list, tick rows and send each ticked number
 * a message typed into TextBox2. DropDownList1 chooses the table and shows the sending controls.
 * Choosing "SELECT NAME" in DropDownList2 gathers the ticked rows' cell 2 text into TextBox3.
 * Button3_Click gathers cell 3 text into TextBox1, replaces "##" in the message with the matching
 * name and calls send_sms for each number. send_sms records empty replies in failed and hides the
 * sending controls again.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.IO;

namespace BulkSmsWebApp
{
    public partial class Others : System.Web.UI.Page
    {
        /// <summary>
        /// Created per page instance, like ds, so each request starts empty.
        /// </summary>
        SqlDataAdapter da = new SqlDataAdapter("", System.Configuration.ConfigurationManager.ConnectionStrings["mycon"].ToString());
        DataSet ds = new DataSet();
        /// <summary>
        /// False for each new request. It becomes true once any send in Button3_Click gets an empty
        /// reply.
        /// </summary>
        bool failed;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["user"] == null)
            {
                Response.Redirect("login.aspx", true);
            }
        }
        /// <summary>
        /// The message template is whatever the user typed in TextBox2. A missing name does not
        /// throw here: ElementAtOrDefault returns null for an index past the end of a4. Replace
        /// with a null value then deletes "##" from that message.
        /// </summary>
        protected void Button3_Click(object sender, EventArgs e)
        {
            string result = "";
            foreach (GridViewRow row in GridView1.Rows)
            {
                if (row.RowType == DataControlRowType.DataRow)
                {
                    CheckBox chkBx = row.Cells[0].FindControl("chkCtrl") as CheckBox;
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
                                CheckBox chkBx_1 = row_1.Cells[0].FindControl("chkCtrl") as CheckBox;
                                if (!chkBx_1.Checked)
                                {
                                    TextBox1.Text = "";
                                }
                            }
                        }
                    }
                }
                TextBox1.Text = result;
            }
            int i = 0;
            string a1 = TextBox1.Text;
            string a2 = TextBox3.Text;
            string[] a3 = a1.Split(',');
            string[] a4 = a2.Split(',');
            // Read once into a local before the loop. send_sms clears TextBox2 after the first
            // send, but every number still gets the same text.
            string message = TextBox2.Text;
            for (i = 0; i < a3.Count(); i++)
            {
                a3[i] = a3[i].Trim();
            }
            i = 0;
            // i advances only for non-empty numbers, which pairs the k-th number with the k-th
            // name.
            foreach (string str in a3)
            {
                if (str != "")
                {
                    string final = message.Replace("##", a4.ElementAtOrDefault(i));
                    final = final + "\n Date: " + DateTime.Today.ToShortDateString();
                    send_sms(str, final);
                    i++;
                }
            }
            Response.Write(failed ? "<script>alert('Message does not Sent Successfully');</script>" : "<script>alert('Message Sent Successfully');</script>");
        }

        /// <summary>
        /// Sends an HTTP GET with up to 4 redirects and the default credentials, and returns the
        /// UTF-8 body on success. Any exception returns an empty string, which send_sms counts as a
        /// failure.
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
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Ticks the chkCtrl box in every row and leaves the header box as it is.
        /// </summary>
        protected void Button4_Click(object sender, EventArgs e)
        {
            foreach (GridViewRow row in GridView1.Rows)
            {
                CheckBox chkRow = (CheckBox)row.FindControl("chkCtrl");
                chkRow.Checked = true;
            }
        }


        /// <summary>
        /// Uses the same query layout as in Attendance, but with type "uni" and no try block, so an
        /// exception while building the URL leaves Button3_Click. After each send it hides the
        /// grid, DropDownList2, the message box, both buttons and Label3, and clears the message
        /// text.
        /// </summary>
        protected void send_sms(string mobnum, string mymsg)
        {
            string user = "YOUR_SMS_USER";
            string securitykey = "YOUR_SMS_API_KEY";
            string SenderId = "ZALVARIX";
            string type = "uni";

            string SendSMSURL = "http://smshorizon.co.in/api/sendsms.php?user="
                 + user + "&apikey=" + securitykey + "&mobile=" + HttpUtility.UrlEncode(mobnum) + "&senderid="
                 + SenderId + "&message=" + HttpUtility.UrlEncode(mymsg) + "&type=" + type;

            string strResult = GetResponse(SendSMSURL);
            failed = failed || strResult == "";

            GridView1.Visible = false;
            DropDownList1.SelectedIndex = 0;
            DropDownList2.SelectedIndex = 0;
            Button3.Visible = false;
            DropDownList2.Visible = false;
            TextBox2.Visible = false;
            TextBox2.Text = "";
            Button3.Visible = false;
            Button4.Visible = false;
            Label3.Visible = false;
        }
        protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Only the "SELECT NAME" item gathers names. It writes each ticked row's cell 2 text
        /// followed by ",\n" into TextBox3. Any unticked row clears TextBox2, so a message typed
        /// before this step is lost in that case.
        /// </summary>
        protected void DropDownList2_SelectedIndexChanged(object sender, EventArgs e)
        {
            string result = "";
            if (DropDownList2.Text == "SELECT NAME")
            {
                foreach (GridViewRow row in GridView1.Rows)
                {
                    if (row.RowType == DataControlRowType.DataRow)
                    {
                        CheckBox chkBx = row.Cells[0].FindControl("chkCtrl") as CheckBox;
                        if (chkBx.Checked)
                        {
                            string result_1 = row.Cells[2].Text;
                            result = result + result_1 + ",\n";
                        }
                        else
                        {
                            foreach (GridViewRow row_1 in GridView1.Rows)
                            {
                                if (row_1.RowType == DataControlRowType.DataRow)
                                {
                                    CheckBox chkBx_1 = row_1.Cells[0].FindControl("chkCtrl") as CheckBox;
                                    if (!chkBx_1.Checked)
                                    {
                                        TextBox2.Text = "";
                                    }
                                }
                            }
                        }
                        TextBox3.Text = result;
                    }
                }
            }
        }
        /// <summary>
        /// Shows the send controls, then loads the table for the chosen item. Final, Second and
        /// Third Year each read roll number, name and mobile from their own table. Staffs reads
        /// every column of staff, so the text in cell 3, used as the number, depends on that
        /// table's column order.
        /// </summary>
        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            GridView1.Visible = true;
            DropDownList2.Visible = true;
            TextBox2.Visible = true;
            Button3.Visible = true;
            Button4.Visible = true;
            Label3.Visible = true;
            if (DropDownList1.Text == "Final Year")
            {
                da.SelectCommand.CommandText = "Select rollno,sname,mobnum from fourbasicinfo";
                da.Fill(ds, "fourbasicinfo");
                GridView1.DataSource = ds.Tables["fourbasicinfo"];
                GridView1.DataBind();
                SqlCommandBuilder bldr = new SqlCommandBuilder(da);
                da.Update(ds.Tables["fourbasicinfo"]);
            }
            if (DropDownList1.Text == "Second Year")
            {
                da.SelectCommand.CommandText = "Select rollno,sname,mobnum from seconditbasicinfo";
                da.Fill(ds, "seconditbasicinfo");
                GridView1.DataSource = ds.Tables["seconditbasicinfo"];
                GridView1.DataBind();
                SqlCommandBuilder bldr = new SqlCommandBuilder(da);
                da.Update(ds.Tables["seconditbasicinfo"]);
            }
            if (DropDownList1.Text == "Third Year")
            {
                da.SelectCommand.CommandText = "Select rollno,sname,mobnum from threeitbasicinfo";
                da.Fill(ds, "threeitbasicinfo");
                GridView1.DataSource = ds.Tables["threeitbasicinfo"];
                GridView1.DataBind();
                SqlCommandBuilder bldr = new SqlCommandBuilder(da);
                da.Update(ds.Tables["threeitbasicinfo"]);
            }
            if(DropDownList1.Text == "Staffs")
            {
                da.SelectCommand.CommandText = "Select * from staff";
                da.Fill(ds, "staff");
                GridView1.DataSource = ds.Tables["staff"];
                GridView1.DataBind();
                SqlCommandBuilder bldr = new SqlCommandBuilder(da);
                da.Update(ds.Tables["staff"]);
            }
        }
        /// <summary>
        /// Sets every row's chkCtrl box to match the header checkbox, ticking or clearing them all
        /// at once.
        /// </summary>
        protected void ChkHeader_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk = (CheckBox)GridView1.HeaderRow.FindControl("chkHeader");
            if (chk.Checked)
            {
                foreach (GridViewRow row in GridView1.Rows)
                {
                    CheckBox chkRow = (CheckBox)row.FindControl("chkCtrl");
                    chkRow.Checked = true;
                }
            }
            else if (!chk.Checked)
            {
                foreach (GridViewRow row in GridView1.Rows)
                {
                    CheckBox chkRow = (CheckBox)row.FindControl("chkCtrl");
                    chkRow.Checked = false;
                }
            }
        }

        protected void chkCtrl_CheckedChanged(object sender, EventArgs e)
        {
        }
    }
}
