/*
 * Lets a signed-in user pick a semester and a batch, view the matching student marks from
 * stud_info in GridView1, edit or delete rows, and text each ticked student's marks to their
 * mobile through an HTTP SMS gateway. GetData picks a semester-specific SELECT and binds the grid,
 * and the edit, delete, update, paging and list-change handlers all end by calling it. On each
 * postback other than a semester change, Page_Load rebuilds TextBox1 (mobile numbers) and TextBox3
 * (mark blocks) from the ticked rows. Button1_Click then pairs the two lists by position and calls
 * send_sms for each number, which calls GetResponse. The queries, Page_Load and
 * GridView1_RowUpdating all rely on the same cell positions, so they must change together.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using System.Net;
using System.IO;
namespace BulkSmsWebApp
{
    public partial class WebForm3 : System.Web.UI.Page
    {
        /// <summary>
        /// Built from the "mycon" connection string when the page object is created. ASP.NET
        /// creates a new page object per request, so this field and the three below last for one
        /// request only. GetData fills ds through da, and the delete and update handlers run cmd,
        /// all on this one connection.
        /// </summary>
        SqlConnection con = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["mycon"].ToString());
        SqlDataAdapter da;
        DataSet ds;
        SqlCommand cmd;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Requests without a session user go to login.aspx. Passing true ends the response
            // there, so no grid or SMS code runs for them.
            if (Session["user"] == null)
            {
                Response.Redirect("login.aspx", true);
            }
            // On the first GET the grid is loaded for whatever semester the list shows at that
            // point, with the batch in TextBox5. All five branches make the same call, and any
            // other list value leaves the grid unbound.
            if (!IsPostBack)
            {

                if (DropDownList1.Text == "Sem4")
                {
                    GetData();
                }
                else if (DropDownList1.Text == "Sem5")
                {

                    GetData();
                }
                else if (DropDownList1.Text == "Sem6")
                {

                    GetData();
                }
                else if (DropDownList1.Text == "Sem7")
                {

                    GetData();
                }
                else if (DropDownList1.Text == "Sem8")
                {

                    GetData();
                }
            }


            // A change of semester posts back the old semester's grid, whose cells do not match the
            // new semester's positions below. DropDownList1_SelectedIndexChanged reloads the grid.
            if (Request.Form["__EVENTTARGET"] == DropDownList1.UniqueID)
            {
                return;
            }
            // This block runs on every other request, before any button or grid event handler.
            // Button1_Click therefore reads TextBox1 and TextBox3 as they were just rebuilt from
            // the rows ticked now. Moving this code into a handler would change what gets sent.
            string s = "";
            string b = "";
            // Each semester branch reads the same layout: cell 0 holds the chkEmp box, and cells 2
            // to 6 hold Roll_No, Student_Name, Batch, Semester and Mobile_No. Cell 7 onward holds
            // the subject columns in the order GetData selects them, so adding or moving a column
            // in a query means changing these indexes and the matching branch of
            // GridView1_RowUpdating.
            if (DropDownList1.Text == "Sem4")
            {

                foreach (GridViewRow row in GridView1.Rows)
                {
                    if (row.RowType == DataControlRowType.DataRow)
                    {
                        CheckBox chkRow = (row.Cells[0].FindControl("chkEmp") as CheckBox);
                        if (chkRow.Checked)
                        {
                            // For two ticked rows with mobile numbers 111 and 222, b ends as
                            // "111,\n222,\n". s holds two blocks, each starting "Roll_NO:" and, in
                            // this semester only, ending in a comma with no newline before it.
                            string roll_no = row.Cells[2].Text;

                            string name = row.Cells[3].Text;
                            string no = row.Cells[6].Text;
                            string ma = row.Cells[7].Text;
                            string ec = row.Cells[8].Text;
                            string cs1 = row.Cells[9].Text;
                            string cs2 = row.Cells[10].Text;
                            string cs3 = row.Cells[11].Text;
                            // TextBox4 supplies the exam label as typed on this postback, and the
                            // same label goes into every block.
                            s = s + "Roll_NO:" + roll_no + "\nName:" + name + "\nExam:" + TextBox4.Text + "\nMA6453:" + ma + "\nEc6504:" + ec + "\nCS6401:" + cs1 + "\nCS6402:" + cs2 + "\nCS6403:" + cs3 + ",";
                            b = b + no + ",\n";
                        }
                        else
                        {
                            foreach (GridViewRow row2 in GridView1.Rows)
                            {
                                if ((row2.RowType == DataControlRowType.DataRow) && (!(row2.Cells[0].FindControl("chkEmp") as CheckBox).Checked))
                                {
                                    TextBox2.Text = "";
                                    TextBox1.Text = "";
                                }
                            }
                        }

                        // These are written after every data row, so once the loop ends both boxes
                        // hold the totals for all ticked rows. With no row ticked, both end empty.
                        TextBox3.Text = s;
                        TextBox1.Text = b;
                    }

                }

            }
            else if (DropDownList1.Text == "Sem8")
            {
                // Same pattern as Sem4, with four subject cells (7 to 10) and blocks that end in
                // "\n,".
                foreach (GridViewRow row in GridView1.Rows)
                {
                    if (row.RowType == DataControlRowType.DataRow)
                    {
                        CheckBox chkRow = (row.Cells[0].FindControl("chkEmp") as CheckBox);
                        if (chkRow.Checked)
                        {
                            string roll_no = row.Cells[2].Text;

                            string name = row.Cells[3].Text;
                            string no = row.Cells[6].Text;
                            string it6801 = row.Cells[7].Text;
                            string el3 = row.Cells[8].Text;
                            string el4 = row.Cells[9].Text;
                            string el5 = row.Cells[10].Text;
                            s = s + "Roll_NO:" + roll_no + "\nName:" + name + "\nExam:" + TextBox4.Text + "\nIT6801:" + it6801 + "\nElectiveIII:" + el3 + "\nElectiveIV:" + el4 + "\nElectiveV:" + el5 + "\n,";
                            b = b + no + ",\n";
                        }
                        else
                        {
                            foreach (GridViewRow row2 in GridView1.Rows)
                            {
                                if ((row2.RowType == DataControlRowType.DataRow) && (!(row2.Cells[0].FindControl("chkEmp") as CheckBox).Checked))
                                {
                                    TextBox2.Text = "";
                                    TextBox1.Text = "";
                                }
                            }
                        }

                        TextBox3.Text = s;
                        TextBox1.Text = b;
                    }

                }

            }
            else if (DropDownList1.Text == "Sem5")
            {

                // Six subject cells, 7 to 12, in the order of the Sem5 SELECT.
                foreach (GridViewRow row in GridView1.Rows)
                {
                    if (row.RowType == DataControlRowType.DataRow)
                    {
                        CheckBox chkRow = (row.Cells[0].FindControl("chkEmp") as CheckBox);
                        if (chkRow.Checked)
                        {
                            string roll_no = row.Cells[2].Text;

                            string name = row.Cells[3].Text;
                            string no = row.Cells[6].Text;
                            string cs6551 = row.Cells[7].Text;
                            string it6501 = row.Cells[8].Text;
                            string cs6502 = row.Cells[9].Text;
                            string it6502 = row.Cells[10].Text;
                            string it6503 = row.Cells[11].Text;
                            string ec6801 = row.Cells[12].Text;
                            s = s + "Roll_NO:" + roll_no + "\nName:" + name + "\nExam:" + TextBox4.Text + "\nCS6551:" + cs6551 + "\nIT6501:" + it6501 + "\nCS6502:" + cs6502 + "\nIT6502:" + it6502 + "\nIT6503:" + it6503 + "\nEC6801:" + ec6801 + "\n,";
                            b = b + no + ",\n";
                        }
                        else
                        {
                            foreach (GridViewRow row2 in GridView1.Rows)
                            {
                                if ((row2.RowType == DataControlRowType.DataRow) && (!(row2.Cells[0].FindControl("chkEmp") as CheckBox).Checked))
                                {
                                    TextBox2.Text = "";
                                    TextBox1.Text = "";
                                }
                            }
                        }

                        TextBox3.Text = s;
                        TextBox1.Text = b;
                    }

                }

            }
            else if (DropDownList1.Text == "Sem6")
            {

                // Six subject cells, 7 to 12, where cell 12 is ElectiveI.
                foreach (GridViewRow row in GridView1.Rows)
                {
                    if (row.RowType == DataControlRowType.DataRow)
                    {
                        CheckBox chkRow = (row.Cells[0].FindControl("chkEmp") as CheckBox);
                        if (chkRow.Checked)
                        {
                            string roll_no = row.Cells[2].Text;

                            string name = row.Cells[3].Text;
                            string no = row.Cells[6].Text;
                            string cs6601 = row.Cells[7].Text;
                            string it6601 = row.Cells[8].Text;
                            string cs6659 = row.Cells[9].Text;
                            string cs6660 = row.Cells[10].Text;
                            string it6602 = row.Cells[11].Text;
                            string elec = row.Cells[12].Text;
                            s = s + "Roll_NO:" + roll_no + "\nName:" + name + "\nExam:" + TextBox4.Text + "\nCS6601:" + cs6601 + "\nIT6601:" + it6601 + "\nCS6659:" + cs6659 + "\nCS6660:" + cs6660 + "\nIT6602:" + it6602 + "\nElectiveI:" + elec + "\n,";
                            b = b + no + ",\n";
                        }
                        else
                        {
                            foreach (GridViewRow row2 in GridView1.Rows)
                            {
                                if ((row2.RowType == DataControlRowType.DataRow) && (!(row2.Cells[0].FindControl("chkEmp") as CheckBox).Checked))
                                {
                                    TextBox2.Text = "";
                                    TextBox1.Text = "";
                                }
                            }
                        }

                        TextBox3.Text = s;
                        TextBox1.Text = b;
                    }

                }

            }

            else if (DropDownList1.Text == "Sem7")
            {

                // Five subject cells, 7 to 11, where cell 11 is ElectiveII.
                foreach (GridViewRow row in GridView1.Rows)
                {
                    if (row.RowType == DataControlRowType.DataRow)
                    {
                        CheckBox chkRow = (row.Cells[0].FindControl("chkEmp") as CheckBox);
                        if (chkRow.Checked)
                        {
                            string roll_no = row.Cells[2].Text;

                            string name = row.Cells[3].Text;
                            string no = row.Cells[6].Text;
                            string it6701 = row.Cells[7].Text;
                            string cs6701 = row.Cells[8].Text;
                            string it6702 = row.Cells[9].Text;
                            string cs6703 = row.Cells[10].Text;
                            string elec = row.Cells[11].Text;
                            s = s + "Roll_NO:" + roll_no + "\nName:" + name + "\nExam:" + TextBox4.Text + "\nIT6701:" + it6701 + "\nCS6701:" + cs6701 + "\nIT6702:" + it6702 + "\nCS6703:" + cs6703 + "\nElectiveII:" + elec + "\n,";
                            b = b + no + ",\n";
                        }
                        else
                        {
                            foreach (GridViewRow row2 in GridView1.Rows)
                            {
                                if ((row2.RowType == DataControlRowType.DataRow) && (!(row2.Cells[0].FindControl("chkEmp") as CheckBox).Checked))
                                {
                                    TextBox2.Text = "";
                                    TextBox1.Text = "";
                                }
                            }
                        }

                        TextBox3.Text = s;
                        TextBox1.Text = b;
                    }

                }

            }
        }
        /// <summary>
        /// Chooses the SELECT for the current semester, filters by the batch typed in TextBox5 as a
        /// parameter, fills ds and binds GridView1. Fill opens and closes con itself when it is
        /// closed. DropDownList1 must hold Sem4 to Sem8: for any other value ds stays unset on this
        /// page object unless an earlier call in the same request filled it, and ds.Tables[0] then
        /// throws.
        /// </summary>
        private void GetData()
        {
            if (DropDownList1.Text == "Sem4")
            {
                da = new SqlDataAdapter("select Roll_No,Student_Name,Batch,Semester,Mobile_No, MA6453,EC6504,CS6401,CS6402,CS6403 from stud_info where Batch=@Batch", con);
                da.SelectCommand.Parameters.AddWithValue("@Batch", TextBox5.Text);
                ds = new DataSet();
                da.Fill(ds, "stud_info");
            }
            else if (DropDownList1.Text == "Sem5")
            {
                da = new SqlDataAdapter("select Roll_No,Student_Name,Batch,Semester,Mobile_No,CS6551,IT6501,CS6502,IT6502,IT6503,EC6801 from stud_info where Batch=@Batch", con);
                da.SelectCommand.Parameters.AddWithValue("@Batch", TextBox5.Text);
                ds = new DataSet();
                da.Fill(ds, "stud_info");
            }
            else if (DropDownList1.Text == "Sem6")
            {
                da = new SqlDataAdapter("select Roll_No,Student_Name,Batch,Semester,Mobile_No,CS6601,IT6601,CS6659,CS6660,IT6602 ,ElectiveI from stud_info where Batch=@Batch", con);
                da.SelectCommand.Parameters.AddWithValue("@Batch", TextBox5.Text);
                ds = new DataSet();
                da.Fill(ds, "stud_info");
            }
            else if (DropDownList1.Text == "Sem7")
            {
                da = new SqlDataAdapter("select Roll_No,Student_Name,Batch,Semester,Mobile_No,IT6701,CS6701,IT6702,CS6703,ElectiveII from stud_info where Batch=@Batch", con);
                da.SelectCommand.Parameters.AddWithValue("@Batch", TextBox5.Text);
                ds = new DataSet();
                da.Fill(ds, "stud_info");
            }
            else if (DropDownList1.Text == "Sem8")
            {
                da = new SqlDataAdapter("select Roll_No,Student_Name,Batch,Semester,Mobile_No,IT6801,ElectiveIII,ElectiveIV,ElectiveV from stud_info where Batch=@Batch", con);
                da.SelectCommand.Parameters.AddWithValue("@Batch", TextBox5.Text);
                ds = new DataSet();
                da.Fill(ds, "stud_info");
            }
            // An empty result still binds one blank row, so the grid renders and the message below
            // has a row to sit in.
            if (ds.Tables[0].Rows.Count > 0)
            {

                GridView1.DataSource = ds.Tables["stud_info"];
                GridView1.DataBind();
            }
            else
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
                GridView1.DataSource = ds.Tables[0];
                GridView1.DataBind();
                // The blank row's cell count is taken first so that one replacement cell can span
                // the full width. All cells are removed, one cell is added with that ColumnSpan,
                // and it shows "No Record Found".
                int TotalColumns = GridView1.Rows[0].Cells.Count;
                GridView1.Rows[0].Cells.Clear();
                GridView1.Rows[0].Cells.Add(new TableCell());
                GridView1.Rows[0].Cells[0].ColumnSpan = TotalColumns;
                GridView1.Rows[0].Cells[0].Text = "No Record Found";
                GridView1.Rows[0].Cells[0].HorizontalAlign = HorizontalAlign.Center;
            }
        }
        protected void Button3_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Makes a GET request to the URL and returns the response body read as UTF-8. Any
        /// exception, such as a gateway error, is passed on to the caller.
        /// </summary>
        public static string GetResponse(string sURL)
        {
            // Follows at most four redirects and sends the default credentials of the current
            // security context if the server asks for them.
            HttpWebRequest request = WebRequest.Create
                       (sURL) as HttpWebRequest;
            request.MaximumAutomaticRedirections = 4;
            request.Credentials = CredentialCache.DefaultCredentials;
            try
            {
                // Do the request to get the response
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                StreamReader stream = new StreamReader(response.GetResponseStream(),
                          System.Text.Encoding.UTF8);
                string strreturn = stream.ReadToEnd();
                response.Close();
                stream.Close();
                return strreturn;
            }
            catch (Exception)
            {
                // Only rethrows, so a WebException from an HTTP error status or a network failure
                // reaches send_sms, which reports it.
                throw;
            }
        }
        /// <summary>
        /// Sends one message to one number through the gateway's GET API. Only the number and the
        /// message are URL-encoded; the fixed user, key, sender and type values go into the query
        /// as they are, so they must stay URL-safe.
        /// </summary>
        protected void send_sms(string mobnum, string mymsg)
        {
            try
            {
                string user = "sms_user";
                string pass = "YOUR_API_KEY";
                string mobile = HttpUtility.UrlEncode(mobnum);
                string sender = "ZALVARIX";
                // UrlEncode turns the newlines in the block into %0a and spaces into +, so the
                // multi-line message survives the query string.
                string message = HttpUtility.UrlEncode(mymsg);
                string type = "txt";//if txt for "Text" and uni for UTF8
                GetResponse("http://smshorizon.co.in/api/sendsms.php?user=" + user + "&apikey=" + pass + "&mobile=" + mobile + "&senderid=" + sender + "&message=" + message + "&type=" + type);
                // Reached only when GetResponse returned, so success here means the gateway
                // answered without an HTTP error. The body it returned is not inspected.
                Response.Write("<script>alert('Message Sent Successfully');</script>");
                GridView1.Visible = false;
                DropDownList1.SelectedIndex = 0;
            }
            catch (Exception)
            {
                Response.Write("<script>alert('Message does not Sent Successfully');</script>");
            }
            // Passing endResponse false lets control return to Button1_Click, which sends the
            // remaining numbers in this same request. The browser then follows the redirect to
            // this page's URL with a GET, so the page starts over as a first load.
            Response.Redirect(Request.RawUrl, false);
        }
        /// <summary>
        /// Splits the numbers in TextBox1 and the blocks in TextBox3 on commas; Page_Load built
        /// both earlier in this request. Each non-empty number is then sent its own block inside
        /// the "Info:" template.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            int i = 0;
            string[] mobiles = TextBox1.Text.Split(',');
            string[] results = TextBox3.Text.Split(',');
            // TextBox2 is overwritten with the template on every click, and "##" marks where a
            // student's block goes.
            TextBox2.Text = "Info:\n##";
            string mymsg = TextBox2.Text;
            // Trimming removes the newline after each comma, so "111,\n222,\n" becomes 111, 222
            // and a final empty entry.
            for (i = 0; i < mobiles.Length; i++)
            {
                mobiles[i] = mobiles[i].Trim();
            }
            i = 0;
            foreach (var mobile in mobiles)
            {

                // i moves forward only for non-empty numbers, so the nth number is paired with the
                // nth result block in results.
                if (mobile != "")
                {
                    // For the first number, results[0] replaces "##", giving "Info:\n" plus that
                    // block, followed by "\n Date: " and the server's current date in its short
                    // culture format. The trailing empty entries left by the final comma in both
                    // boxes are never used, because the empty number is skipped.
                    string final = mymsg.Replace("##", results[i]);
                    final = final + "\n Date: " + System.DateTime.Today.ToShortDateString();
                    send_sms(mobile, final);
                    i = i + 1;
                }
            }
        }

        /// <summary>
        /// GetData binds first so the grid has its data source. EditIndex is set afterwards, and
        /// the second DataBind renders the chosen row with edit boxes, which GridView1_RowUpdating
        /// reads back.
        /// </summary>
        protected void GridView1_RowEditing(object sender, GridViewEditEventArgs e)
        {
            GetData();
            GridView1.EditIndex = e.NewEditIndex;
            GridView1.DataBind();
        }
        protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The roll number is read from cell 2 of the row that is still displayed.
            string roll_no = GridView1.Rows[e.RowIndex].Cells[2].Text;
            // Deletes every stud_info row with that roll number, whatever its batch or semester,
            // then rebinds so the removed row disappears from the grid.
            cmd = new SqlCommand("delete from stud_info where Roll_No=@Roll_No", con);
            cmd.Parameters.AddWithValue("@Roll_No", roll_no);
            cmd.CommandType = CommandType.Text;
            con.Open();
            cmd.ExecuteNonQuery();
            con.Close();

            GetData();
        }
        /// <summary>
        /// In edit mode each bound cell's first control is a TextBox, so Controls[0] is cast here,
        /// using the same cell positions as Page_Load. Roll_No goes only into the WHERE clause, so
        /// an edited roll number picks which row is updated rather than being saved.
        /// </summary>
        protected void GridView1_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            GridViewRow row = GridView1.Rows[e.RowIndex];
            if (DropDownList1.Text == "Sem4")
            {
                string roll_no = ((TextBox)row.Cells[2].Controls[0]).Text;
                string name = ((TextBox)row.Cells[3].Controls[0]).Text;
                string batch = ((TextBox)row.Cells[4].Controls[0]).Text;
                string sem = ((TextBox)row.Cells[5].Controls[0]).Text;
                string mob = ((TextBox)row.Cells[6].Controls[0]).Text;
                string ma = ((TextBox)row.Cells[7].Controls[0]).Text;
                string ec = ((TextBox)row.Cells[8].Controls[0]).Text;
                string cs1 = ((TextBox)row.Cells[9].Controls[0]).Text;
                string cs2 = ((TextBox)row.Cells[10].Controls[0]).Text;
                string cs3 = ((TextBox)row.Cells[11].Controls[0]).Text;
                cmd = new SqlCommand("update stud_info set Student_Name=@Student_Name,Batch=@Batch,Mobile_No=@Mobile_No,Semester=@Semester,MA6453=@MA6453,EC6504=@EC6504,CS6401=@CS6401,CS6402=@CS6402,CS6403=@CS6403 where Roll_No=@Roll_No", con);
                cmd.Parameters.AddWithValue("@Student_Name", name);
                cmd.Parameters.AddWithValue("@Batch", batch);
                cmd.Parameters.AddWithValue("@Mobile_No", mob);
                cmd.Parameters.AddWithValue("@Semester", sem);
                cmd.Parameters.AddWithValue("@MA6453", ma);
                cmd.Parameters.AddWithValue("@EC6504", ec);
                cmd.Parameters.AddWithValue("@CS6401", cs1);
                cmd.Parameters.AddWithValue("@CS6402", cs2);
                cmd.Parameters.AddWithValue("@CS6403", cs3);
                cmd.Parameters.AddWithValue("@Roll_No", roll_no);

            }
            else if (DropDownList1.Text == "Sem5")
            {
                string roll_no = ((TextBox)row.Cells[2].Controls[0]).Text;
                string name = ((TextBox)row.Cells[3].Controls[0]).Text;
                string batch = ((TextBox)row.Cells[4].Controls[0]).Text;
                string sem = ((TextBox)row.Cells[5].Controls[0]).Text;
                string mob = ((TextBox)row.Cells[6].Controls[0]).Text;
                string cs = ((TextBox)row.Cells[7].Controls[0]).Text;
                string it = ((TextBox)row.Cells[8].Controls[0]).Text;
                string cs2 = ((TextBox)row.Cells[9].Controls[0]).Text;
                string it2 = ((TextBox)row.Cells[10].Controls[0]).Text;
                string it3 = ((TextBox)row.Cells[11].Controls[0]).Text;
                string ec = ((TextBox)row.Cells[12].Controls[0]).Text;
                cmd = new SqlCommand("update stud_info set Student_Name=@Student_Name,Batch=@Batch,Mobile_No=@Mobile_No,Semester=@Semester,CS6551=@CS6551,IT6501=@IT6501,CS6502=@CS6502,IT6502=@IT6502,IT6503=@IT6503,EC6801=@EC6801 where Roll_No=@Roll_No", con);
                cmd.Parameters.AddWithValue("@Student_Name", name);
                cmd.Parameters.AddWithValue("@Batch", batch);
                cmd.Parameters.AddWithValue("@Mobile_No", mob);
                cmd.Parameters.AddWithValue("@Semester", sem);
                cmd.Parameters.AddWithValue("@CS6551", cs);
                cmd.Parameters.AddWithValue("@IT6501", it);
                cmd.Parameters.AddWithValue("@CS6502", cs2);
                cmd.Parameters.AddWithValue("@IT6502", it2);
                cmd.Parameters.AddWithValue("@IT6503", it3);
                cmd.Parameters.AddWithValue("@EC6801", ec);
                cmd.Parameters.AddWithValue("@Roll_No", roll_no);
            }
            // Sem4 and Sem5 form an if/else-if pair, while Sem6 to Sem8 are separate ifs; the list
            // holds one value, so at most one branch builds cmd. With none of the five values, cmd
            // keeps whatever this request set before, normally null, and the CommandType
            // assignment below throws.
            if (DropDownList1.Text == "Sem6")
            {
                string roll_no = ((TextBox)row.Cells[2].Controls[0]).Text;
                string name = ((TextBox)row.Cells[3].Controls[0]).Text;
                string batch = ((TextBox)row.Cells[4].Controls[0]).Text;
                string sem = ((TextBox)row.Cells[5].Controls[0]).Text;
                string mob = ((TextBox)row.Cells[6].Controls[0]).Text;
                string cs6601 = ((TextBox)row.Cells[7].Controls[0]).Text;
                string it6601 = ((TextBox)row.Cells[8].Controls[0]).Text;
                string cs6659 = ((TextBox)row.Cells[9].Controls[0]).Text;
                string cs6660 = ((TextBox)row.Cells[10].Controls[0]).Text;
                string it6602 = ((TextBox)row.Cells[11].Controls[0]).Text;
                string elec = ((TextBox)row.Cells[12].Controls[0]).Text;
                cmd = new SqlCommand("update stud_info set Student_Name=@Student_Name,Batch=@Batch,Mobile_No=@Mobile_No,Semester=@Semester,CS6601=@CS6601,IT6601=@IT6601,CS6659=@CS6659,CS6660=@CS6660,IT6602 =@IT6602,ElectiveI=@ElectiveI where Roll_No=@Roll_No", con);
                cmd.Parameters.AddWithValue("@Student_Name", name);
                cmd.Parameters.AddWithValue("@Batch", batch);
                cmd.Parameters.AddWithValue("@Mobile_No", mob);
                cmd.Parameters.AddWithValue("@Semester", sem);
                cmd.Parameters.AddWithValue("@CS6601", cs6601);
                cmd.Parameters.AddWithValue("@IT6601", it6601);
                cmd.Parameters.AddWithValue("@CS6659", cs6659);
                cmd.Parameters.AddWithValue("@CS6660", cs6660);
                cmd.Parameters.AddWithValue("@IT6602", it6602);
                cmd.Parameters.AddWithValue("@ElectiveI", elec);
                cmd.Parameters.AddWithValue("@Roll_No", roll_no);
            }
            if (DropDownList1.Text == "Sem7")
            {
                string roll_no = ((TextBox)row.Cells[2].Controls[0]).Text;
                string name = ((TextBox)row.Cells[3].Controls[0]).Text;
                string batch = ((TextBox)row.Cells[4].Controls[0]).Text;
                string sem = ((TextBox)row.Cells[5].Controls[0]).Text;
                string mob = ((TextBox)row.Cells[6].Controls[0]).Text;
                string it6701 = ((TextBox)row.Cells[7].Controls[0]).Text;
                string cs6701 = ((TextBox)row.Cells[8].Controls[0]).Text;
                string it6702 = ((TextBox)row.Cells[9].Controls[0]).Text;
                string cs6703 = ((TextBox)row.Cells[10].Controls[0]).Text;
                string elec = ((TextBox)row.Cells[11].Controls[0]).Text;
                cmd = new SqlCommand("update stud_info set Student_Name=@Student_Name,Batch=@Batch,Mobile_No=@Mobile_No,Semester=@Semester,IT6701=@IT6701,CS6701=@CS6701,IT6702=@IT6702,CS6703=@CS6703,ElectiveII =@ElectiveII where Roll_No=@Roll_No", con);
                cmd.Parameters.AddWithValue("@Student_Name", name);
                cmd.Parameters.AddWithValue("@Batch", batch);
                cmd.Parameters.AddWithValue("@Mobile_No", mob);
                cmd.Parameters.AddWithValue("@Semester", sem);
                cmd.Parameters.AddWithValue("@IT6701", it6701);
                cmd.Parameters.AddWithValue("@CS6701", cs6701);
                cmd.Parameters.AddWithValue("@IT6702", it6702);
                cmd.Parameters.AddWithValue("@CS6703", cs6703);
                cmd.Parameters.AddWithValue("@ElectiveII", elec);
                cmd.Parameters.AddWithValue("@Roll_No", roll_no);
            }
            if (DropDownList1.Text == "Sem8")
            {
                string roll_no = ((TextBox)row.Cells[2].Controls[0]).Text;
                string name = ((TextBox)row.Cells[3].Controls[0]).Text;
                string batch = ((TextBox)row.Cells[4].Controls[0]).Text;
                string sem = ((TextBox)row.Cells[5].Controls[0]).Text;
                string mob = ((TextBox)row.Cells[6].Controls[0]).Text;
                string it6801 = ((TextBox)row.Cells[7].Controls[0]).Text;
                string el3 = ((TextBox)row.Cells[8].Controls[0]).Text;
                string el4 = ((TextBox)row.Cells[9].Controls[0]).Text;
                string el5 = ((TextBox)row.Cells[10].Controls[0]).Text;
                cmd = new SqlCommand("update stud_info set Student_Name=@Student_Name,Batch=@Batch,Mobile_No=@Mobile_No,Semester=@Semester,IT6801=@IT6801,ElectiveIII=@ElectiveIII,ElectiveIV=@ElectiveIV,ElectiveV=@ElectiveV where Roll_No=@Roll_No", con);
                cmd.Parameters.AddWithValue("@Student_Name", name);
                cmd.Parameters.AddWithValue("@Batch", batch);
                cmd.Parameters.AddWithValue("@Mobile_No", mob);
                cmd.Parameters.AddWithValue("@Semester", sem);
                cmd.Parameters.AddWithValue("@IT6801", it6801);
                cmd.Parameters.AddWithValue("@ElectiveIII", el3);
                cmd.Parameters.AddWithValue("@ElectiveIV", el4);
                cmd.Parameters.AddWithValue("@ElectiveV", el5);
                cmd.Parameters.AddWithValue("@Roll_No", roll_no);
            }
            cmd.CommandType = CommandType.Text;
            con.Open();
            cmd.ExecuteNonQuery();
            con.Close();

            // EditIndex is cleared before GetData binds, so the saved row comes back in read mode.
            GridView1.EditIndex = -1;
            GetData();
        }

        /// <summary>
        /// EditIndex is reset and e.NewPageIndex is applied before the data is bound again.
        /// </summary>
        protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GridView1.EditIndex = -1;
            GridView1.PageIndex = e.NewPageIndex;
            // The grid keeps no data between requests, so the query runs again and the bound table
            // is shown from the new page index.
            GetData();
        }
        protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Mirrors RowEditing: bind, clear EditIndex, then bind again so the row leaves edit mode
        /// without saving its boxes.
        /// </summary>
        protected void GridView1_RowCancelingEdit(object sender, System.Web.UI.WebControls.GridViewCancelEditEventArgs e)
        {
            GetData();
            GridView1.EditIndex = -1;
            GridView1.DataBind();
        }

        /// <summary>
        /// Runs after Page_Load returned early for this postback. It reloads the grid with the
        /// newly chosen semester's columns and the batch now in TextBox5, and all branches make the
        /// same call.
        /// </summary>
        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DropDownList1.Text == "Sem4")
            {

                GetData();
            }
            else if (DropDownList1.Text == "Sem5")
            {

                GetData();
            }
            else if (DropDownList1.Text == "Sem6")
            {

                GetData();
            }
            else if (DropDownList1.Text == "Sem7")
            {

                GetData();
            }
            else if (DropDownList1.Text == "Sem8")
            {

                GetData();
            }
        }
        protected void TextBox3_TextChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// The ticked state is read in Page_Load.
        /// </summary>
        protected void ChkEmp_CheckedChanged(object sender, EventArgs e)
        {
        }
        protected void chkHeader_CheckedChanged(object sender, EventArgs e)
        {
            // Reads the header box chkHeader and copies its state to every row's chkEmp.
            CheckBox chkall = (CheckBox)GridView1.HeaderRow.FindControl("chkHeader");

            if (chkall.Checked)
            {
                // These ticks only change what renders now. Page_Load built TextBox1 and TextBox3
                // from the posted ticks before this handler ran, and they pick up the new ticks on
                // the next postback.
                foreach (GridViewRow grow in GridView1.Rows)
                {
                    CheckBox chk =
                        (CheckBox)grow.FindControl("chkEmp");
                    chk.Checked = true;
                }
            }
            else if (chkall.Checked == false)
            {
                foreach (GridViewRow grow in GridView1.Rows)
                {
                    CheckBox chk =
                        (CheckBox)grow.FindControl("chkEmp");
                    chk.Checked = false;
                }
            }
        }
    }
}
