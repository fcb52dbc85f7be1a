/*
 * Drives the program's start-up, licence jobs and main menu end to end against the licence server
 * whose address an environment variable holds, defaulting to loopback. The constructor saves the
 * machine's registry GUID, and Dispose writes it back and reopens the test database, so a test may
 * overwrite either freely. Closer is a WinForms timer that shuts unexpected modal dialogs and
 * records their type names in shown. Tests read that list both as failure detail and as proof that
 * a dialog did or did not appear. LicenceWindow prepares a licence row and reaches the licence
 * window through the main menu's keys for the tests that act on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using telmerel;
using static AppTests.Ui;

namespace AppTests
{
    // The start (Program.Start + wndMain) against the licence-server stand-in (stubs/setup-mariadb.sh), the licence jobs,
    // and the main menu.
    public class StartTests : IDisposable
    {
        /// <summary>
        /// COMMON holds the machine's licence GUID and shop settings; LIC holds the locally stored
        /// licence key, which the malformed-key test checks stays unchanged.
        /// </summary>
        const string COMMON = @"SOFTWARE\MITEBEX\QDELI5\COMMON", LIC = @"SOFTWARE\MITEBEX\QDELI5\LIC";
        /// <summary>
        /// Shared database object that every test here mutates through its registry values and,
        /// through Program.Start, its connected database.
        /// </summary>
        readonly _020_db db = _020_db.Instance();
        readonly string guid;
        /// <summary>
        /// Type names of dialogs Closer shut, in order; xUnit builds a new instance per test, so
        /// each test starts with an empty list.
        /// </summary>
        readonly List<string> shown = new List<string>();

        public StartTests()
        {
            if (Environment.GetEnvironmentVariable("QDELI_LICENSESERVER") == null) Environment.SetEnvironmentVariable("QDELI_LICENSESERVER", "127.0.0.1");
            // Saved before any test writes an empty or test GUID.
            guid = db.v6._getini(COMMON, "LIC_GUID");
        }

        public void Dispose()
        {
            // Runs even when a test failed midway, so the next test sees the machine's own GUID
            // and a freshly reopened database.
            db.v6._putini(COMMON, "LIC_GUID", guid);
            TestDb.Reopen();
        }

        /// <summary>
        /// Keeps the UI message loop running for ms milliseconds so timers fire and closing forms
        /// finish, sleeping 10 ms between DoEvents calls rather than spinning.
        /// </summary>
        static void Pump(int ms)
        {
            for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end;) { Application.DoEvents(); Thread.Sleep(10); }
        }

        // closes each dialog (modal window) but those in keep and the database wait windows as soon as it shows, noting its type
        System.Windows.Forms.Timer Closer(params Form[] keep)
        {
            var t = new System.Windows.Forms.Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                // ToList snapshots the matches before any Close, since closing changes
                // Application.OpenForms while it is enumerated; Visible and Modal limit it to
                // shown dialogs.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Visible && x.Modal && !keep.Contains(x) && x.GetType().Namespace != "_400_MySql").ToList()) { shown.Add(f.GetType().Name); f.Close(); }
            };
            t.Start();
            // Returned already running; the caller's using disposes it, which stops the ticks.
            return t;
        }

        static string LicenceValue(string column, string ssid) => TestDb.Sql("SELECT " + column + " FROM QDELI5ACCOUNT.LICENSE WHERE serialnumber=@0", ssid);

        [Fact]
        public void Start_OnANewMachine_MakesItsRowAndDatabase_CreatesTheTables_AndOpensTheMainWindow()
        {
            db.v6._putini(COMMON, "LIC_GUID", "");   // a machine that never started
            string ssid = null, id = null;
            try
            {
                bool ok;
                // Closer dismisses any dialog the start raises so Start can return; shown then
                // explains a false result in the assertion message below.
                using (Closer()) ok = Program.Start(db);
                // Start stores the new machine's GUID in the registry, and it is the serialnumber
                // of the row it made.
                ssid = db.v6._getini(COMMON, "LIC_GUID");
                // Read before any assert so the finally block can drop the database and row even
                // if an assert fails.
                id = LicenceValue("id", ssid);
                Assert.True(ok, string.Join(",", shown));
                Assert.Equal("127.0.0.1", LicenceValue("mysqlip", ssid));
                Assert.Equal("", LicenceValue("licensekey", ssid));
                // The database name is a fixed prefix plus the row id padded to eight digits: id
                // 42 ends in 00000042.
                Assert.Equal("QDELI" + int.Parse(id).ToString("00000000"), db.connectdbname);
                using (var con = db.MySql.Connect())
                {
                    Assert.True(db.MySql.IsExistTable("SystemSetting", con));
                    Assert.True(db.MySql.IsExistTable("Tks", con));
                }

                // first start: the invoice notice; answered "課税事業者" + don't show again, it stays away next time
                var w = new wndMain(db);
                bool answered = false;
                // answered is set only after the handler has filled textBox2 and pressed F7, which
                // lets the poll end.
                using (StandIn.OnWindow<wndInformation2>(f => { f.Controls.Find("textBox2", true)[0].Text = "1"; Key(f, Keys.F7); answered = true; }))
                {
                    w.Show();
                    Poll.Until(() => answered, "the invoice notice did not show");
                }
                // The main window must still be shown, and the notice gone, after the answer.
                Assert.True(w.Visible);
                Assert.Empty(Application.OpenForms.OfType<wndInformation2>());
                CloseMain(w);
                // InvoiceMode is checked after the window closed and AutoSyncSub ran, so the
                // answer must outlast both.
                db.AutoSyncSub();
                Assert.True(db.Tax.InvoiceMode());
                var w2 = new wndMain(db);
                using (Closer(w2)) Open(w2);   // the notice would show while the window opens (Shown)
                // Closer records every dialog it shuts, so the notice's absence from shown proves
                // it never appeared.
                Assert.DoesNotContain("wndInformation2", shown);
                CloseMain(w2);
            }
            finally
            {
                // Runs only if the row id was read; drops the per-machine database and then the
                // licence row.
                if (id != null) TestDb.Sql("DROP DATABASE IF EXISTS QDELI" + int.Parse(id).ToString("00000000") + "; DELETE FROM QDELI5ACCOUNT.LICENSE WHERE id=" + int.Parse(id));
            }
        }

        [Fact]
        public void Licence_TheMachineKeepsOneRow_NoKeyIsAccepted_AndTheKeyOptionsStayOff()
        {
            // A serial unique to this run, so the row checked is this test's own; the N format
            // gives hex digits only.
            string ssid = "test-" + Guid.NewGuid().ToString("N");
            try
            {
                Assert.True(db.License.Open());
                // Two checks with one serial must return one row: the second finds the first's row
                // instead of inserting another.
                _001_License.DATA a = db.License.CheckLicense(ssid), b = db.License.CheckLicense(ssid);
                Assert.True(a.id > 0);
                Assert.Equal(a.id, b.id);
                // A machine sharing no licence connects through its own row id.
                Assert.Equal(a.id, b.mysqlconnectid);
                Assert.Equal("", b.licensekey);
                Assert.False(db.License.appChkLicenseKey("QD5KABCDEFGHIJKLM"));
                Assert.False(db.License.appChkLicenseKey(""));
                Assert.False(db.License.CheckLicense("QD5KABCDEFGHIJKLM", "password", null));   // no licence to share
                // With no key accepted, each key-gated option reports disabled.
                Assert.False(db.Tpw.Enabled());
                Assert.False(db.Yamato.Enabled());
                Assert.False(db.Md.zalvenoroptEnabled());
                Assert.False(db.Md.branezaoptEnabled());
            }
            finally
            {
                // The serial is concatenated into the SQL; it holds only the test prefix and hex
                // digits.
                TestDb.Sql("DELETE FROM QDELI5ACCOUNT.LICENSE WHERE serialnumber='" + ssid + "'");
            }
        }

        // ヘルプ (F7) → ライセンス (F4) of the main menu on a machine whose row the start made; act on the window, messages answered OK
        List<string> LicenceWindow(string ssid, Action<wndLicense> act)
        {
            var texts = new List<string>();
            // The registry is pointed at ssid and its row made first, so the window shows that
            // machine; InvoiceInformation(true) keeps the notice from showing when the main window
            // opens.
            db.v6._putini(COMMON, "LIC_GUID", ssid);
            Assert.True(db.License.Open());
            db.License.CheckLicense(ssid);
            TestDb.Db.Tax.InvoiceInformation(true);   // the invoice notice was confirmed before
            var w = Open(new wndMain(TestDb.Db));
            // Both hooks stay installed only while F7 then F4 are pressed: each message's text is
            // collected into texts and answered OK, and the licence window runs act and then
            // closes.
            using (AnswerOk(texts))
            using (StandIn.OnWindow<wndLicense>(f => { act(f); f.Close(); }))
            {
                Key(w, Keys.F7);
                Key(w, Keys.F4);
            }
            CloseMain(w);
            return texts;
        }

        [Fact]
        public void LicenceWindow_ShowsTheMachinesIdAndRow_AndRefusesAMalformedKey_WritingNothing()
        {
            // shown here hides the field of the same name; lic keeps the stored key to prove a
            // refused key is not written.
            string ssid = "test-" + Guid.NewGuid().ToString("N"), shown = null, dates = null, lic = db.v6._getini(LIC, "LICENCEKEY");
            try
            {
                List<string> texts = LicenceWindow(ssid, f =>
                {
                    shown = Find<Label>(f, "lblSerial").Text;
                    dates = Find<Label>(f, "lblDates").Text;
                    // A key of the wrong shape typed into txtKey, then submitted with F1.
                    Type(f, "txtKey", "QD5K-1234");
                    Key(f, Keys.F1);
                });
                Assert.Equal(ssid, shown);
                // The date label must contain firstdatetime exactly as the database returns it.
                Assert.Contains(LicenceValue("firstdatetime", ssid), dates);
                // Single also proves exactly one message was shown.
                Assert.Contains("ライセンスキーが正しくありません", Assert.Single(texts));
                Assert.Equal("", LicenceValue("licensekey", ssid));
                // The key under LIC must equal the value saved before the window opened.
                Assert.Equal(lic, db.v6._getini(LIC, "LICENCEKEY"));
            }
            finally
            {
                TestDb.Sql("DELETE FROM QDELI5ACCOUNT.LICENSE WHERE serialnumber=@0", ssid);
            }
        }

        [Fact]
        public void LicenceWindow_RefusesAnEmptyShareKey_AndAShareKeyAndPasswordThatNoRowHolds()
        {
            string ssid = "test-" + Guid.NewGuid().ToString("N");
            try
            {
                List<string> texts = LicenceWindow(ssid, f =>
                {
                    // F2 first with both share fields blank, then with a key and password no row
                    // holds; each attempt must produce the same not-found message.
                    Key(f, Keys.F2);
                    Type(f, "txtShareKey", "QD5KABCDEFGHIJKLM");
                    Type(f, "txtSharePass", "password");
                    Key(f, Keys.F2);
                });
                Assert.Equal(2, texts.Count);
                Assert.All(texts, t => Assert.Contains("共有するライセンスが見つかりません", t));
                // Neither attempt may write a share key into the row.
                Assert.Equal("", LicenceValue("share_licencekey", ssid));
            }
            finally
            {
                TestDb.Sql("DELETE FROM QDELI5ACCOUNT.LICENSE WHERE serialnumber=@0", ssid);
            }
        }

        [Fact]
        public void MainMenu_EveryEntryOpensItsWindow()
        {
            _020_db d = TestDb.Db;
            var w = new wndMain(d);
            var failed = new List<string>();
            using (Closer(w))
            {
                Open(w);
                foreach (int p in new[] { 1, 2, 3, 4, 5, 6, 8 })   // 7 ヘルプ opens web pages
                {
                    ((Button)w.Controls.Find("button" + p, true)[0]).PerformClick();
                    // After a group button, the visible buttons other than button99 are that
                    // group's entries; ToList fixes the set before clicks change the form.
                    foreach (Button b in w.Controls.OfType<Button>().Where(x => x.Visible && x.Name != "button99").ToList())
                    {
                        string entry = b.Text.Trim();
                        // Forms open before the click; opened gives the visible forms added since,
                        // while a dialog Closer shut counts through shown growing past n.
                        var before = Application.OpenForms.Cast<Form>().ToList();
                        int n = shown.Count;
                        Func<List<Form>> opened = () => Application.OpenForms.Cast<Form>().Where(x => x.Visible).Except(before).ToList();
                        try
                        {
                            b.PerformClick();
                            // An entry passes if a new window is visible or a dialog was closed; a
                            // failure is recorded, not thrown, so one run lists every broken
                            // entry.
                            Poll.Until(() => opened().Count > 0 || shown.Count > n, "nothing opened", 5);
                        }
                        catch (Exception ex) { failed.Add(entry + ": " + ex.GetType().Name + " " + ex.Message); }
                        for (int i = 0; i < 50 && opened().Count > 0; i++) { opened().ForEach(f => f.Close()); Pump(200); }   // a loading view refuses, then closes
                    }
                    ((Button)w.Controls.Find("button99", true)[0]).PerformClick();
                }
            }
            // Asserted once at the end, so the message carries every failed entry with its
            // exception type and text.
            Assert.Empty(failed);
            CloseMain(w);
        }
    }
}
