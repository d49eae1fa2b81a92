/*
 * Acts as a browser for the tests and gives them direct access to the database and the SMS outbox.
 * Browser keeps one HttpClient with a cookie jar, so the session survives between requests. Every
 * post rebuilds the form from the last page's HTML with Fields, applies the test's changes, and
 * then Show stores the new page and its final URL for the next step. Db opens a fresh
 * SqlConnection per call, and Outbox reads the gateway's JSON-lines file.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BulkSmsWebApp.Tests
{
    /// <summary>Drives the site that start.sh started, as a browser does: it keeps the session
    /// cookie and posts the page's form back with its hidden fields and the control that fired.</summary>
    public class Browser
    {
        /// <summary>
        /// The cookie container carries the ASP.NET session cookie from the sign-in to every later
        /// request of this instance, so a new Browser starts signed out.
        /// </summary>
        readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() })
        {
            BaseAddress = new Uri("http://127.0.0.1:8080/")
        };

        public string Html { get; private set; }
        public Uri Url { get; private set; }

        public async Task Get(string path)
        {
            await Show(client.GetAsync(path));
        }

        /// <summary>Clicks the submit button with that name, after the changes to the form's fields
        /// (a null value leaves the field out, as an unticked box).</summary>
        public Task Click(string button, params (string Name, string Value)[] changes)
        {
            // A browser posts the clicked submit button as name=value, with its caption as the
            // value, so the button's own pair is added after the test's changes.
            return Post(changes.Append((button, ButtonText(button))));
        }

        /// <summary>Posts back as the page's __doPostBack(target, argument) does.</summary>
        public Task PostBack(string target, string argument, params (string Name, string Value)[] changes)
        {
            return Post(changes.Append(("__EVENTTARGET", target)).Append(("__EVENTARGUMENT", argument)));
        }

        /// <summary>Clicks the first link with that text that posts back.</summary>
        public Task ClickLink(string text, params (string Name, string Value)[] changes)
        {
            // Matches the HTML-encoded form of
            // href="javascript:__doPostBack('target','argument')". The text is put into the
            // pattern unescaped, and when no link matches, both groups are empty strings.
            Match link = Regex.Match(Html, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;([^&]*)&#39;\\)\">" + text + "</a>");
            return PostBack(link.Groups[1].Value, link.Groups[2].Value, changes);
        }

        /// <summary>Clicks the button with a file chosen in the file box named fileBox.</summary>
        public async Task Upload(string button, string fileBox, string path)
        {
            // The multipart form does not go through Post, so it carries the page's current fields
            // as they are, with no changes applied.
            var form = new MultipartFormDataContent();
            foreach (var (name, value) in Fields())
                form.Add(new StringContent(value), name);
            form.Add(new StringContent(ButtonText(button)), button);
            form.Add(new ByteArrayContent(File.ReadAllBytes(path)), fileBox, Path.GetFileName(path));
            await Show(client.PostAsync(Url, form));
        }

        /// <summary>What the fieldset's disabled attribute does: its fields are no longer posted.</summary>
        public void DisableFieldset(string id)
        {
            // Removing the fieldset from the stored HTML stops Fields from finding its inputs. The
            // lazy match ends at the first closing tag.
            Html = Regex.Replace(Html, "<fieldset id=\"" + id + "\">.*?</fieldset>", "", RegexOptions.Singleline);
        }

        async Task Post(IEnumerable<(string Name, string Value)> changes)
        {
            var form = Fields();
            // Each change first drops every field of that name and then adds it back only when its
            // value is not null. A null therefore unticks a box, and a later change of the same
            // name overrides an earlier one.
            foreach (var (name, value) in changes)
            {
                form.RemoveAll(f => f.Name == name);
                if (value != null) form.Add((name, value));
            }
            // Posts to the URL of the page last shown, as a form without an action attribute
            // would.
            await Show(client.PostAsync(Url, new FormUrlEncodedContent(form.Select(f => KeyValuePair.Create(f.Name, f.Value)))));
        }

        async Task Show(Task<HttpResponseMessage> request)
        {
            HttpResponseMessage response = await request;
            // The response body goes into the failure message, so an error page's text shows up in
            // the test output.
            Assert.True(response.IsSuccessStatusCode, response.StatusCode + " " + await response.Content.ReadAsStringAsync());
            Html = await response.Content.ReadAsStringAsync();
            // HttpClient follows redirects, and RequestMessage then holds the last request, so Url
            // is the page actually landed on, such as /login.aspx after a redirect.
            Url = response.RequestMessage.RequestUri;
        }

        /// <summary>The fields that a browser posts: inputs but buttons and files, ticked boxes, and
        /// each list's chosen option.</summary>
        List<(string Name, string Value)> Fields()
        {
            var fields = new List<(string Name, string Value)>();
            // Only input and select elements are collected, so a textarea's text is not posted
            // unless a test supplies it as a change.
            foreach (Match input in Regex.Matches(Html, "<input [^>]*>"))
            {
                string type = Attribute(input.Value, "type"), name = Attribute(input.Value, "name");
                if (name == null || type == "submit" || type == "file") continue;
                if (type == "checkbox" && Attribute(input.Value, "checked") == null) continue;
                // A ticked box with no value attribute posts "on", as browsers do.
                string value = Attribute(input.Value, "value") ?? (type == "checkbox" ? "on" : "");
                fields.Add((name, value.Replace("\r", "").Replace("\n", "")));
            }
            foreach (Match select in Regex.Matches(Html, "<select [^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                var options = Regex.Matches(select.Groups[2].Value, "<option [^>]*>").Select(o => o.Value).ToList();
                // Without an option marked selected the first option counts as chosen, which
                // matches what a browser submits. A select with no options adds nothing.
                string chosen = options.FirstOrDefault(o => o.Contains("selected=")) ?? options.FirstOrDefault();
                if (chosen != null) fields.Add((select.Groups[1].Value, Attribute(chosen, "value")));
            }
            return fields;
        }

        string ButtonText(string button)
        {
            return Attribute(Regex.Match(Html, "<input [^>]*name=\"" + Regex.Escape(button) + "\"[^>]*>").Value, "value");
        }

        static string Attribute(string tag, string name)
        {
            // The leading whitespace keeps "value" from matching inside an attribute such as
            // data-value. The value is HTML-decoded, so "a &amp; b" gives "a & b".
            Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }
    }

    /// <summary>Database IT, reached through the SQL Server stand-in as the site reaches it.</summary>
    public static class Db
    {
        public static int Execute(string sql, params object[] values)
        {
            // Each call opens and closes its own connection, so a test's database changes are
            // complete before the page is requested.
            using var con = Open();
            return Command(con, sql, values).ExecuteNonQuery();
        }

        public static List<object[]> Query(string sql, params object[] values)
        {
            using var con = Open();
            // Every column is sent as NVARCHAR, so each value comes back as a string or DBNull,
            // which is why tests compare marks with strings such as "99".
            using var reader = Command(con, sql, values).ExecuteReader();
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row);
            }
            return rows;
        }

        static SqlConnection Open()
        {
            // Pooling is off, so disposing the connection closes its socket and each call uses a
            // new TDS session.
            var con = new SqlConnection("Data Source=127.0.0.1,1433;Initial Catalog=IT;User ID=sa;Password=sa;Pooling=false");
            con.Open();
            return con;
        }

        static SqlCommand Command(SqlConnection con, string sql, object[] values)
        {
            var cmd = new SqlCommand(sql, con);
            // Values are bound positionally as @p0, @p1 and so on, which the SQL text must name in
            // that way.
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            return cmd;
        }
    }

    /// <summary>The messages that reached the SMS gateway stand-in.</summary>
    public static class Outbox
    {
        public static readonly string Root = FindRoot(AppContext.BaseDirectory);

        /// <summary>
        /// Walks up from the test binaries' folder, one parent at a time, until it reaches the
        /// folder that holds start.sh.
        /// </summary>
        static string FindRoot(string dir) => File.Exists(Path.Combine(dir, "start.sh")) ? dir : FindRoot(Path.GetDirectoryName(dir.TrimEnd('/')));

        static string[] Lines()
        {
            string path = Path.Combine(Root, ".run", "outbox.txt");
            // The outbox holds one JSON object per sent message, and a missing file counts as
            // empty.
            return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
        }

        public static int Count() => Lines().Length;

        public static List<(string Mobile, string Message)> Since(int count)
        {
            // Tests take Count before an action and Since afterwards. For example, with 5 lines
            // before and 7 after, Since(5) returns the 2 new messages in file order.
            return Lines().Skip(count).Select(l => JsonDocument.Parse(l).RootElement)
                .Select(e => (e.GetProperty("mobile").GetString(), e.GetProperty("message").GetString())).ToList();
        }
    }
}
