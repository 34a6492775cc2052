/*
 * End-to-end checks that drive the running site over HTTP, then read its PostgreSQL tables
 * directly to confirm what was stored. Each test builds its own HttpClient with a separate cookie
 * container, so a sign-in made through SignIn stays with that client, and later requests act as
 * that user. Bookings use fixed client details with a fresh key from NewCnic, and Rows passes that
 * key as its one @v parameter to find the test's own rows. Redirects are followed, so tests read
 * the final request path to learn where the site sent them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Npgsql;
using Xunit;

namespace hotel_managment_system.Tests
{
    public class SiteTests
    {
        /// <summary>
        /// Relative paths such as "Home/Validate" resolve against this base, which therefore needs
        /// a trailing slash; without it, the last path segment would be replaced.
        /// </summary>
        static readonly Uri Site = new Uri(Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/");
        const string Database = "Host=127.0.0.1;Database=hotel;Username=hotel;Password=hotel";

        // A browser of its own: its own cookies, following redirects.
        static HttpClient Browser() => new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = Site };

        /// <summary>
        /// Sends the name/value pairs as a URL-encoded form body, in the order given.
        /// </summary>
        static Task<HttpResponseMessage> Post(HttpClient browser, string path, params (string, string)[] fields) =>
            browser.PostAsync(path, new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2))));

        /// <summary>
        /// The returned client holds the session cookie. EnsureSuccessStatusCode checks only the
        /// final status after redirects, so it throws only on a non-2xx answer.
        /// </summary>
        static async Task<HttpClient> SignIn(string userName, string userPass)
        {
            var browser = Browser();
            (await Post(browser, "Home/Validate", ("userName", userName), ("userPass", userPass))).EnsureSuccessStatusCode();
            return browser;
        }

        /// <summary>
        /// Only the key and room vary between bookings; the date, 4-day duration and floor stay
        /// fixed.
        /// </summary>
        static Task<HttpResponseMessage> Book(HttpClient staff, string cnic, string room) =>
            Post(staff, "Accounts/Save", ("clientName", "Ali"), ("clientcnic", cnic), ("clientcountry", "Pakistan"), ("clientcity", "Lahore"),
                ("clientbooktime", "2026-12-20"), ("clientdays", "4"), ("clientEmail", "ali@example.org"), ("clientPhone", "0300-1234567"),
                ("clientroomno", room), ("clientfloor", "2"));

        // The anti-forgery field of the form on that page.
        static async Task<(string, string)> Token(HttpClient browser, string page) =>
            ("__RequestVerificationToken", Regex.Match(await browser.GetStringAsync(page), "__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)").Groups[1].Value);

        static List<object[]> Rows(string sql, string value)
        {
            using var connection = new NpgsqlConnection(Database);
            connection.Open();
            using var command = new NpgsqlCommand(sql, connection);
            command.Parameters.AddWithValue("v", value);
            using var reader = command.ExecuteReader();
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                // Fills the array with the row's values in SELECT column order.
                reader.GetValues(row);
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// Reads the four "Label: n" numbers from the admin page. The regex accepts a minus sign,
        /// so "Vacant rooms: -3" gives -3; a missing label leaves an empty group, and int.Parse
        /// then throws.
        /// </summary>
        static async Task<int[]> Dashboard(HttpClient admin)
        {
            var page = await admin.GetStringAsync("Admin/Index");
            return new[] { "Total clients", "Reserved rooms", "Vacant rooms", "Total income" }
                .Select(label => int.Parse(Regex.Match(page, label + @": (-?\d+)").Groups[1].Value)).ToArray();
        }

        /// <summary>
        /// Keeps the first 13 of a GUID's 32 hex digits, enough to make each test's rows its own
        /// across repeated runs.
        /// </summary>
        static string NewCnic() => Guid.NewGuid().ToString("N").Substring(0, 13);

        [Fact]
        public async Task PublicPagesAndFormsOpen()
        {
            using var browser = Browser();
            // The empty path is the site root.
            foreach (var page in new[] { "", "Home/Blog", "Home/Services", "Home/Contact", "Home/Tours", "Home/Admin" })
                Assert.Contains("<h1>", await browser.GetStringAsync(page));
            Assert.Contains("name=\"userbirthday\"", await browser.GetStringAsync("Home/Signup"));
            Assert.Contains("name=\"userPass\"", await browser.GetStringAsync("Home/SignIn"));
        }

        [Fact]
        public async Task SignUpStoresTheRegisterWithItsPasswordHashed()
        {
            var name = "guest-" + NewCnic();
            var answer = await Post(Browser(), "Home/Save", ("userName", name), ("userEmail", "guest@example.org"), ("userPhone", "0300-7654321"),
                ("userpass", "secret1"), ("userCpass", "secret1"), ("userbirthday", "1990-05-01"));
            Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
            var row = Assert.Single(Rows("SELECT \"E_mail\", \"Birthday\", \"Password\", \"Con_Password\" FROM \"Registers\" WHERE \"Name\" = @v", name));
            // Birthday is compared as the string "1990-05-01", so the column is read back as text.
            Assert.Equal(new object[] { "guest@example.org", "1990-05-01" }, row.Take(2));
            Assert.DoesNotContain("secret1", (string)row[2]);
            // Both fields were sent as the same text, yet the two stored values must differ.
            Assert.NotEqual(row[2], row[3]);
            // A confirmation that does not match must leave no row under this name.
            await Post(Browser(), "Home/Save", ("userName", name + "-x"), ("userEmail", "guest@example.org"), ("userPhone", "0300-7654321"),
                ("userpass", "secret1"), ("userCpass", "secret2"), ("userbirthday", "1990-05-01"));
            Assert.Empty(Rows("SELECT 1 FROM \"Registers\" WHERE \"Name\" = @v", name + "-x"));
        }

        [Fact]
        public async Task SignInSendsAdminAndStaffToTheirPagesAndOthersBack()
        {
            // The final request path shows where sign-in led: /Admin for the admin account,
            // /Accounts for staff, and back to /Home/SignIn on a wrong password.
            var admin = await Post(Browser(), "Home/Validate", ("userName", "ralvonix"), ("userPass", "ADMIN_PASSWORD_PLACEHOLDER"));
            Assert.Equal("/Admin", admin.RequestMessage.RequestUri.AbsolutePath);
            var staff = await Post(Browser(), "Home/Validate", ("userName", "moon"), ("userPass", "STAFF_PASSWORD_PLACEHOLDER"));
            Assert.Equal("/Accounts", staff.RequestMessage.RequestUri.AbsolutePath);
            var wrong = await Post(Browser(), "Home/Validate", ("userName", "moon"), ("userPass", "wrong"));
            Assert.Equal("/Home/SignIn", wrong.RequestMessage.RequestUri.AbsolutePath);
        }

        [Fact]
        public async Task BookingStoresAllTenFields()
        {
            var cnic = NewCnic();
            var answer = await Book(await SignIn("moon", "STAFF_PASSWORD_PLACEHOLDER"), cnic, "2");
            Assert.Equal("/Accounts", answer.RequestMessage.RequestUri.AbsolutePath);
            var row = Assert.Single(Rows("SELECT \"Name\", \"CNIC_\", \"Country\", \"City\", \"Booking_Time\", \"Duration\", \"Email\", \"Mobile_\", \"Room_\", \"Floor_\" FROM \"Accounts\" WHERE \"CNIC_\" = @v", cnic));
            // All ten columns come back as strings, so Duration is "4" and Room_ is "2".
            Assert.Equal(new object[] { "Ali", cnic, "Pakistan", "Lahore", "2026-12-20", "4", "ali@example.org", "0300-1234567", "2", "2" }, row);
        }

        [Fact]
        public async Task UpdateRenamesAndDeleteRemovesTheClientWithThatCnic()
        {
            var staff = await SignIn("moon", "STAFF_PASSWORD_PLACEHOLDER");
            var cnic = NewCnic();
            await Book(staff, cnic, "1");
            // Plain GET calls to the update and delete actions must change nothing, which the next
            // check confirms by finding the name still "Ali".
            await staff.GetAsync("Accounts/UpdateInfo?clientName=Link&clientcnic=" + cnic);
            await staff.GetAsync("Accounts/DeleteInfo?clientcnic=" + cnic);
            Assert.Equal("Ali", Assert.Single(Rows("SELECT \"Name\" FROM \"Accounts\" WHERE \"CNIC_\" = @v", cnic))[0]);
            // The POST succeeds only with the anti-forgery field taken from the form page of the
            // same signed-in client.
            await Post(staff, "Accounts/UpdateInfo", await Token(staff, "Accounts/Update"), ("clientcnic", cnic), ("clientName", "Sara"));
            Assert.Equal("Sara", Assert.Single(Rows("SELECT \"Name\" FROM \"Accounts\" WHERE \"CNIC_\" = @v", cnic))[0]);
            await Post(staff, "Accounts/DeleteInfo", await Token(staff, "Accounts/Delete"), ("clientcnic", cnic));
            Assert.Empty(Rows("SELECT 1 FROM \"Accounts\" WHERE \"CNIC_\" = @v", cnic));
        }

        [Fact]
        public async Task DashboardCountsOneRoomAndItsIncomeForEachBooking()
        {
            var admin = await SignIn("ralvonix", "ADMIN_PASSWORD_PLACEHOLDER");
            var before = await Dashboard(admin);
            var staff = await SignIn("moon", "STAFF_PASSWORD_PLACEHOLDER");
            // The room "12B" is not a number, so the counts must not depend on parsing room
            // numbers.
            await Book(staff, NewCnic(), "101");
            await Book(staff, NewCnic(), "12B");
            var after = await Dashboard(admin);
            // Compares the totals element by element, after minus before. For example,
            // {5,5,95,5000} becoming {7,7,93,7000} gives {2,2,-2,2000}. Bookings made elsewhere
            // during the test would skew these numbers.
            Assert.Equal(new[] { 2, 2, -2, 2000 }, after.Zip(before, (a, b) => a - b));
        }

        [Fact]
        public async Task UploadLandsInFilesAndTheDashboardShows()
        {
            var admin = await SignIn("ralvonix", "ADMIN_PASSWORD_PLACEHOLDER");
            var name = "upload-" + NewCnic() + ".txt";
            // The two bytes must read back as the text "hi".
            var form = new MultipartFormDataContent { { new ByteArrayContent(new byte[] { 104, 105 }), "file", name } };
            var answer = await admin.PostAsync("Admin/Save", form);
            Assert.Contains("Total clients: ", await answer.Content.ReadAsStringAsync());
            // Goes four directories up from the test binaries' folder, then into src/Files, so the
            // site and the tests must share one file system.
            var saved = Path.Combine(AppContext.BaseDirectory, "../../../../src/Files", name);
            Assert.Equal("hi", File.ReadAllText(saved));
            // Removes the upload so that repeated runs do not leave files behind.
            File.Delete(saved);
        }

        [Fact]
        public async Task AccountsAndAdminPagesWithoutSignInGoHome()
        {
            using var browser = Browser();
            foreach (var page in new[] { "Accounts/Index", "Accounts/Update", "Accounts/Delete", "Admin/Index", "Admin/Save" })
                Assert.Equal("/", (await browser.GetAsync(page)).RequestMessage.RequestUri.AbsolutePath);
            var cnic = NewCnic();
            // A booking post with no sign-in is redirected and must store no row.
            Assert.Equal("/", (await Book(browser, cnic, "1")).RequestMessage.RequestUri.AbsolutePath);
            Assert.Empty(Rows("SELECT 1 FROM \"Accounts\" WHERE \"CNIC_\" = @v", cnic));
            // A staff session is also sent home from the admin page.
            Assert.Equal("/", (await (await SignIn("moon", "STAFF_PASSWORD_PLACEHOLDER")).GetAsync("Admin/Index")).RequestMessage.RequestUri.AbsolutePath);
        }

        [Fact]
        public async Task UpdateAndDeleteOfAnUnknownCnicChangeNothing()
        {
            var staff = await SignIn("moon", "STAFF_PASSWORD_PLACEHOLDER");
            // The random key matches no row, so this query lists every account; comparing the
            // lists before and after catches any rename or delete.
            const string all = "SELECT \"Id\", \"Name\" FROM \"Accounts\" WHERE \"CNIC_\" <> @v ORDER BY \"Id\"";
            var cnic = NewCnic();
            var before = Rows(all, cnic);
            await Post(staff, "Accounts/UpdateInfo", await Token(staff, "Accounts/Update"), ("clientcnic", cnic), ("clientName", "Nobody"));
            await Post(staff, "Accounts/DeleteInfo", await Token(staff, "Accounts/Delete"), ("clientcnic", cnic));
            Assert.Equal(before, Rows(all, cnic));
        }
    }
}
