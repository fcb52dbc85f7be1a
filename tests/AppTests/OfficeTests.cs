/*
 * Runs the shop's office jobs against the test database and the licence database. Tests change
 * registry values, environment variables and database rows. Keep and Folder record undo actions,
 * and Dispose replays them newest first before deleting this test's temp folder. Tests that write
 * to the licence database delete their rows in finally blocks, and those that reopen the main
 * database on other settings end with TestDb.Reopen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using _900VB6LIKEMODULES;
using telmerel;
using Xunit;
using static AppTests.Ui;

namespace AppTests
{
    // The shop's office jobs: wholesale defaults, system settings, the contract backup of the mass changes, the local
    // password list, the invoice notice, the licence server's shares and devices, and an unreachable database.
    public class OfficeTests : IDisposable
    {
        const string COMMON = @"SOFTWARE\MITEBEX\QDELI5\COMMON";
        readonly _020_db db = TestDb.Db;
        readonly _900_VB6Modules v6;
        readonly List<Action> undo = new List<Action>();
        readonly List<string> messages = new List<string>();
        /// <summary>
        /// One folder per test instance, so tests never share redirected folders.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "qdeli-office-" + Guid.NewGuid().ToString("N"));

        public OfficeTests()
        {
            v6 = db.v6;
            // Points at the local licence server unless the environment already names one.
            if (Environment.GetEnvironmentVariable("QDELI_LICENSESERVER") == null) Environment.SetEnvironmentVariable("QDELI_LICENSESERVER", "127.0.0.1");
        }

        public void Dispose()
        {
            // Replaying in reverse means a value kept twice ends at its oldest state.
            undo.Reverse();
            undo.ForEach(a => a());
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        // registry values that come back after the test
        void Keep(string key, params string[] names)
        {
            // The current values are read now, before the test overwrites them.
            var old = names.ToDictionary(n => n, n => v6._getini(key, n));
            undo.Add(() => { foreach (var o in old) v6._putini(key, o.Key, o.Value); });
        }

        // an environment variable pointing at a folder of this test (the user's folders stay untouched)
        void Folder(string variable)
        {
            // The old value is kept, even null, and restored by undo.
            string old = Environment.GetEnvironmentVariable(variable), d = Path.Combine(dir, variable);
            Directory.CreateDirectory(d);
            Environment.SetEnvironmentVariable(variable, d);
            undo.Add(() => Environment.SetEnvironmentVariable(variable, old));
        }

        /// <summary>
        /// Runs the statement in the licence account database, not the shop's.
        /// </summary>
        static string LicenceDb(string sql) => TestDb.Sql("USE QDELI5ACCOUNT; " + sql);

        [Fact]
        public void WholesaleDefaults_GoToANewCustomer_AndToItsSalesSlip()
        {
            Keep(COMMON, "OROSHI_GENKIN", "OROSHI_NOUHINPRN", "OROSHI_NOUHINPRNCODE", "OROSHI_PAYMENT");
            v6._putini(COMMON, "OROSHI_GENKIN", "1");          // 現金
            v6._putini(COMMON, "OROSHI_NOUHINPRN", "2");       // no slip printed
            v6._putini(COMMON, "OROSHI_NOUHINPRNCODE", "3");
            v6._putini(COMMON, "OROSHI_PAYMENT", "2");
            TestDb.Seed("DELETE FROM Tks WHERE Code LIKE '840_'");

            // A new customer window starts from the wholesale defaults; button5 saves the typed
            // code and name.
            var w = Open(new wndTks(0, 0, "", "", "", db));
            Assert.Equal("1", Find<TextBox>(w, "txtOroshi_Genkin").Text);
            Type(w, "txtCode", "8401");
            Type(w, "txtName", "卸 一郎");
            Press(w, "button5");
            w.Close();
            _020_db_Tks.DATA t = db.Tks.Get("8401");
            // The four shop values are stored on the customer: cash 1, no slip 2, slip code 3,
            // payment 2.
            Assert.Equal(new[] { "1", "2", "3", "2" }, new[] { t.Oroshi_Genkin, t.Oroshi_NouhinPrn, t.OroshiNHS, t.Oroshi_Payment });

            var s = Open(new wndSale2(0, 0, "2026/11/05", "8401", db));
            Assert.Equal("1", Find<TextBox>(s, "txtGenkin").Text);   // the slip starts as a cash sale
            s.Close();
        }

        [Fact]
        public void WholesaleDefaults_OutOfRange_FallBack_AndACustomersOwnSettingWins()
        {
            Keep(COMMON, "OROSHI_NOUHINPRN", "OROSHI_NOUHINPRNCODE", "OROSHI_SEIKYUPRNCODE", "OROSHI_GENKIN", "OROSHI_PAYMENT", "OROSHI_PAYMENTCLASSCODE",
                "OROSHI_SENPOURITANKA", "TAXMODEBYTKS", "OROSHI_TAXMODEBYTKS");
            // Every one of these is set to 3, which is out of range for all of them.
            foreach (string n in new[] { "OROSHI_NOUHINPRN", "OROSHI_GENKIN", "OROSHI_PAYMENT", "OROSHI_SENPOURITANKA" }) v6._putini(COMMON, n, "3");
            v6._putini(COMMON, "OROSHI_NOUHINPRNCODE", "9");
            v6._putini(COMMON, "OROSHI_SEIKYUPRNCODE", "");
            v6._putini(COMMON, "OROSHI_PAYMENTCLASSCODE", "99");   // no such payment class
            v6._putini(COMMON, "TAXMODEBYTKS", "2");
            v6._putini(COMMON, "OROSHI_TAXMODEBYTKS", "3");
            _011_Oroshi.PREFERENCEOROSHI p = db.Oroshi.PreferenceOroshi_get();
            // Each out-of-range value falls back: nouhinPrn 1, codes "1", genkin 2, payment 1, the
            // unit-price switch false with value 2. With TAXMODEBYTKS at 2, taxmodebyTks is 1.
            Assert.Equal(new object[] { 1, "1", "1", 2, 1, false, 2, 1 },
                new object[] { p.nouhinPrn, p.nouhinPrnCode, p.seikyuPrnCode, p.genkin, p.payment, p.senpoUriTanka, p.senpoUriTanlkaValue, p.taxmodebyTks });
            // Payment class 99 does not exist, so the default wholesale class is used.
            Assert.Equal(db.PaymentClass.GetDefaultCodeWithOroshi(), p.paymentClassCode);

            v6._putini(COMMON, "OROSHI_SENPOURITANKA", "1");
            v6._putini(COMMON, "TAXMODEBYTKS", "1");               // the customer tax mode switch on: its wholesale mode is read
            p = db.Oroshi.PreferenceOroshi_get();
            Assert.True(p.senpoUriTanka);
            // With the customer tax mode switch on, OROSHI_TAXMODEBYTKS (3) comes through.
            Assert.Equal(3, p.taxmodebyTks);

            // a customer's own setting in range is kept, one out of range takes the shop's
            TestDb.Seed("DELETE FROM Tks WHERE Code LIKE '840_'; INSERT INTO Tks (Code,Name,ShortName,Oroshi_Genkin,OroshiNHS) VALUES ('8402','卸 二郎','二郎','1','7'),('8403','卸 三郎','三郎','5','0')");
            // 8402's own 1 and 7 are kept. 8403's genkin 5 and code 0 take the shop's resolved
            // values: genkin 2 (from the out-of-range 3) and code "1".
            Assert.Equal(new[] { "1", "7", "2", "1" }, new[] { db.Tks.Get("8402").Oroshi_Genkin, db.Tks.Get("8402").OroshiNHS, db.Tks.Get("8403").Oroshi_Genkin, db.Tks.Get("8403").OroshiNHS });
        }

        [Fact]
        public void FirstStart_SeedsTheSettings_WhichTheSettingsPageChangesForGood()
        {
            const string bill = @"SOFTWARE\MITEBEX\QDELI5\PRINTER\BILL";
            // An id of its own gives a database named QDELI plus eight digits, dropped before and
            // after, so the first start always creates it.
            int id = 9000000 + TestDb.Id;
            Keep(bill, "TAXTITLE", "RECEIPTSTRING");
            v6._putini(bill, "TAXTITLE", "");
            v6._putini(bill, "RECEIPTSTRING", "");
            TestDb.Sql("DROP DATABASE IF EXISTS QDELI" + id.ToString("00000000"));
            try
            {
                db.Open(new _001_License.DATA { mysqlip = TestDb.Server, mysqlaccount = TestDb.User, mysqlpassword = TestDb.Password, mysqlconnectid = id });
                Assert.True(db.Create());
                // Create seeds SystemSetting; AutoSyncSub copies it into the registry, where the
                // bill printer keys are read below.
                db.AutoSyncSub();
                Assert.Equal("8.0", db.Sys.GetValue(COMMON, "TAXPAR1"));
                Assert.Equal("8.0", db.Sys.GetValue("SOFTWARE-MITEBEX-QDELI5-COMMON", "TAXPAR1"));   // either form of the key
                Assert.Equal("", db.Sys.GetValue(COMMON, "NEVERSTORED"));
                Assert.Equal("1", v6._getini(bill, "TAXTITLE"));                                      // where the bill printer reads them
                Assert.Equal("上記金額、正に領収いたしました。", v6._getini(bill, "RECEIPTSTRING"));

                // F8 設定 → F2 お店情報設定 of the main menu
                var w = new wndMain(db);
                // The main window shows the invoice notice on opening; StandIn closes it, and Poll
                // waits until that has happened.
                bool noticed = false;
                using (StandIn.OnWindow<wndInformation2>(f => { f.Close(); noticed = true; }))
                {
                    w.Show();
                    Poll.Until(() => noticed, "the invoice notice did not show");
                }
                // F8 then F2 opens the shop settings; the window changes TAXPAR1 and F5 saves it.
                using (StandIn.OnWindow<wndPreference_Shop>(f => { f.Controls["TAXPAR1"].Text = "10.0"; Key(f, Keys.F5); }))
                {
                    Key(w, Keys.F8);
                    Key(w, Keys.F2);
                }
                CloseMain(w);
                Assert.Equal(10m, db.Tax.Tax1("2026/11/01"));

                // A second Create must not reseed over the saved 10.0, and must not add a second
                // row for the key.
                Assert.True(db.Create());   // the next start
                db.AutoSyncSub();
                Assert.Equal("10.0", db.Sys.GetValue(COMMON, "TAXPAR1"));
                using (var con = db.MySql.Connect())
                    Assert.Equal(1L, new MySqlCommand("SELECT COUNT(*) FROM SystemSetting WHERE keycode='SOFTWARE-MITEBEX-QDELI5-COMMON' AND valuename='TAXPAR1'", con).ExecuteScalar());
            }
            finally
            {
                TestDb.Sql("DROP DATABASE IF EXISTS QDELI" + id.ToString("00000000"));
                // The shared db was opened on this test's database, so it is pointed back at the
                // test database.
                TestDb.Reopen();
            }
        }

        List<string> Lines(string tks)
        {
            // Each contract line of the customer becomes "type date1-date2", so a before/after
            // comparison sees every change.
            using (var con = db.MySql.Connect()) return db.Calc.ContractDbList(con).Where(x => x.TksCode == tks).Select(x => x.TypeStr + " " + x.Date1 + "-" + x.Date2).ToList();
        }

        [Fact]
        public void MassChange_KeepsABackup_ThatF6BringsBackOnce()
        {
            TestDb.Seed("DELETE FROM Tks WHERE Code='8411'; INSERT INTO Tks (Code,Name,ShortName) VALUES ('8411','契約 戻子','戻子');");
            Contracts.Weekly("8411", "8411", "2026/10/01");
            // A blank backup time means there is no backup yet.
            db.Sys.Add(db.Sys.Set(0, COMMON, "TMPBACKUPDATETIME", ""));
            List<string> before = Lines("8411");
            var w = Open(new wndContruct_MassCancel(db));
            Type(w, "txtTks1", "8411");
            Type(w, "txtTks2", "8411");
            Type(w, "txtDate1", "2026/10/26");
            using (AnswerOk(messages))
            {
                // button6 brings back the backup, button5 runs the mass cancel from 10/26;
                // AnswerOk collects and confirms their messages.
                Press(w, "button6");                                          // no backup yet: nothing to bring back
                Assert.Contains(messages, m => m.Contains("元に戻せる契約がありません"));
                Press(w, "button5");
                Assert.NotEqual(before, Lines("8411"));
                Assert.NotEqual("", db.BackUpData.BackUpDateTime());
                Press(w, "button6");
            }
            Assert.Equal(before, Lines("8411"));
            // Bringing it back clears the backup time, so a second press would find nothing.
            Assert.Equal("", db.BackUpData.BackUpDateTime());                 // one step back only
            w.Close();
        }

        [Fact]
        public void PasswordList_KeepsOneEntryPerAccount_InItsCompressedFile()
        {
            // The local data folder is redirected into this test's folder, so the user's list is
            // left alone.
            Folder("XDG_DATA_HOME");
            db.passwordlistRemove();
            Assert.Empty(db.passwordAccountListGet());
            db.passwordlistPut("yamada", "pw1");
            db.passwordlistPut("suzuki", "pw2");
            // A second put for the same account replaces its password and keeps its place in the
            // list.
            db.passwordlistPut("yamada", "pw3");
            Assert.Equal("pw3", db.passwordGet("yamada"));
            // Lookups match the account name exactly, case included.
            Assert.Equal("", db.passwordGet("YAMADA"));
            Assert.Equal(new[] { "yamada", "suzuki" }, db.passwordAccountListGet());
            Assert.Equal(new[] { "suzuki" }, db.passwordAccountListGet("su"));
            string file = db.LocalDataFolder + @"\ACCOUNTLIST";
            // The file holds one quoted CSV line per account, compressed and Base64-encoded by the
            // helpers.
            Assert.Equal("\"yamada\",\"pw3\"\r\n\"suzuki\",\"pw2\"\r\n", v6.StringFromBase64Comp(v6.readFile(file)));

            // a list with tab-separated lines; lines without two fields are dropped
            db.passwordlistPut("x", "");
            // Only the tab-separated line with exactly two fields survives: "broken" has one field
            // and the sato line has three.
            v6.txtFileWrite(file, v6.Base64FromStringComp("\"tanaka\"\t\"pw4\"\r\nbroken\r\n\"sato\",\"pw5\",\"x\"\r\n"), false);
            Assert.Equal(new[] { "tanaka" }, db.passwordAccountListGet());
            Assert.Equal("pw4", db.passwordGet("tanaka"));
            db.ForceCacheClear();
            // After ForceCacheClear the list is expected to read back empty.
            Assert.Empty(db.passwordAccountListGet());
        }

        [Fact]
        public void InvoiceNotice_PrintsItsText_AndSavesItToTheDesktop()
        {
            Folder("XDG_DESKTOP_DIR");
            var w = Open(new wndInformation2(db));
            var ink = new List<int>();
            // the print dialog: its document rendered as preview pages, then 印刷
            var dialog = new System.Windows.Forms.Timer { Interval = 200 };
            // Polls every 200 ms for a visible modal window other than the notice and message
            // boxes, which is the print dialog.
            dialog.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && x.Modal && !(x is wndSxMsgBox) && x != w);
                if (f == null) return;
                dialog.Stop();
                // The dialog form's private owner field gives the PrintDialog. A
                // PreviewPrintController renders the pages to images, and EndPrint measures each
                // with Dark.
                var owner = (PrintDialog)f.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                var pc = new PreviewPrintController();
                owner.Document.PrintController = pc;
                owner.Document.EndPrint += (a, b) => ink.AddRange(pc.GetPreviewPageInfo().Select(p => Dark((Bitmap)p.Image)));
                ((Button)f.AcceptButton).PerformClick();
            };
            dialog.Start();
            using (dialog)
            using (AnswerOk(messages))
            {
                // F1 prints and F2 saves to the desktop; each ends with one message.
                Key(w, Keys.F1);
                Key(w, Keys.F2);
            }
            Assert.Single(ink);
            // One page came out, and Dark's measure of it is above 1000.
            Assert.True(ink[0] > 1000);
            string file = Path.Combine(Environment.GetEnvironmentVariable("XDG_DESKTOP_DIR"), _000_qdeli.APPNAME(db) + "_軽減税・インボイス対応.txt");
            Assert.Contains("【 軽減税・インボイス対応のご案内 】", File.ReadAllText(file));
            // The saved text has no doubled carriage returns.
            Assert.DoesNotContain("\r\r", File.ReadAllText(file));
            Assert.Equal(2, messages.Count);
            Assert.Contains("印刷しました", messages[0]);
            Assert.Contains("デスクトップに保存しました", messages[1]);
            Assert.True(w.Visible);
            w.Close();
        }

        [Fact]
        public void Share_IsKeptOnTheMachinesRow_ButJoinsOnlyALicensedMachine()
        {
            // Two fresh machine serials and a share key unique to this test run.
            string a = "test-" + Guid.NewGuid().ToString("N"), b = "test-" + Guid.NewGuid().ToString("N"), key = "SHARE" + TestDb.Id;
            try
            {
                Assert.True(db.License.Open());
                // CheckLicense with a new serial gives that machine a licence row.
                _001_License.DATA first = db.License.CheckLicense(a), second = db.License.CheckLicense(b);
                Assert.True(db.License.PutLicense(second.id, key, "pw", null));
                Assert.True(db.License.ChekckShare(key, "pw", null));            // key and password in use
                Assert.False(db.License.ChekckShare(key, "other", null));
                // The share key belongs to no machine as its own licence key, so checking it as a
                // licence fails.
                Assert.False(db.License.CheckLicense(key, "pw", null));          // no machine holds that licence key
                _001_License.DATA again = db.License.CheckLicense(b);
                Assert.Equal(key, again.share_licencekey);
                // The second machine keeps its own database id after taking up the share, not the
                // first machine's.
                Assert.Equal(second.id, again.mysqlconnectid);                   // so it keeps its own database
                Assert.NotEqual(first.id, again.mysqlconnectid);
            }
            finally
            {
                LicenceDb("DELETE FROM LICENSE WHERE serialnumber IN ('" + a + "','" + b + "')");
            }
        }

        [Fact]
        public void Devices_OfTheMachine_AreListed_SwitchedOff_AndDeleted()
        {
            string ssid = "test-" + Guid.NewGuid().ToString("N"), pw = "pw" + TestDb.Id, n = Guid.NewGuid().ToString("N");
            try
            {
                Assert.True(db.License.Open());
                _001_License.DATA lic = db.License.CheckLicense(ssid);
                db.License.PutLicense(lic.id, "SHARE" + TestDb.Id, pw, null);
                // the handheld terminals register themselves with the machine's licence key and share password
                LicenceDb("INSERT INTO DEVICE (name,serialnumber,share_licensekey,share_password,enabled) VALUES " +
                    "('端末1','d1" + n + "','','" + pw + "',1),('端末2','d2" + n + "','','" + pw + "',1),('他店','d3" + n + "','','other',1)");
                // Devices are matched by the machine's share password: the two with pw are listed,
                // and the one with "other" is not.
                List<_001_License.DEVICEDATA> list = db.License.GetDeviceList(lic.id, null);
                Assert.Equal(new[] { "端末1", "端末2" }, list.Select(x => x.name).OrderBy(x => x));
                Assert.All(list, x => Assert.True(x.enabled));

                _001_License.DEVICEDATA one = list.Single(x => x.name == "端末1"), two = list.Single(x => x.name == "端末2");
                one.enabled = false;
                // Only the devices passed are changed: 端末1 is switched off and 端末2 stays enabled.
                db.License.PutDeviceEnable(new List<_001_License.DEVICEDATA> { one }, null);
                Assert.Equal("端末2", db.License.GetDeviceList(lic.id).Single(x => x.enabled).name);
                db.License.RemoveDevice(new List<_001_License.DEVICEDATA> { two }, null);
                Assert.Equal(new[] { "端末1" }, db.License.GetDeviceList(lic.id, null).Select(x => x.name));
                // The other shop's device is still in the table after the removal.
                Assert.Equal("1", LicenceDb("SELECT COUNT(*) FROM DEVICE WHERE serialnumber='d3" + n + "'"));
            }
            finally
            {
                LicenceDb("DELETE FROM LICENSE WHERE serialnumber='" + ssid + "'; DELETE FROM DEVICE WHERE serialnumber LIKE '%" + n + "'");
            }
        }

        [Fact]
        public void UnreachableDatabase_TheStartShowsItsMessageAndEnds_AndWorkReportsAnError()
        {
            string ssid = "test-" + Guid.NewGuid().ToString("N");
            Keep(COMMON, "LIC_GUID");
            try
            {
                Assert.True(db.License.Open());
                _001_License.DATA lic = db.License.CheckLicense(ssid);
                // The licence row now carries a password its database refuses, and LIC_GUID makes
                // the start pick this row.
                LicenceDb("UPDATE LICENSE SET mysqlpassword='wrong' WHERE id=" + lic.id);   // its database refuses the password
                v6._putini(COMMON, "LIC_GUID", ssid);
                bool ok;
                using (AnswerOk(messages)) ok = Program.Start(db);
                Assert.False(ok);
                Assert.Contains(messages, m => m.Contains("データベースに接続できませんでした"));

                // Work run through Execute on the refused connection returns ERROR with a message
                // and no result.
                _400_MySql.MySql.WNDSQL r = db.MySql.Execute("取得中･･･", null, db.Sys.List, null);   // work on the refused database
                Assert.Equal(_400_MySql.MySql.WNDSQLSTATUS.ERROR, r.Status);
                Assert.NotEqual("", r.Message);
                Assert.Null(r.Obj);
                // An address with no server makes Open return false.
                Assert.False(db.Open(new _001_License.DATA { mysqlip = "127.0.0.2", mysqlaccount = TestDb.User, mysqlpassword = TestDb.Password, mysqlconnectid = TestDb.Id }));
            }
            finally
            {
                LicenceDb("DELETE FROM LICENSE WHERE serialnumber='" + ssid + "'");
                TestDb.Reopen();
            }
        }

        // F8 設定 → S+F4 V3切り替え, confirmed: under Mono there is no OLE DB to read the old version's Access files with
        [Fact]
        public void V3Conversion_FromTheSettingsPage_SaysTheOldDataCantBeOpened_AndChangesNothing()
        {
            // A customer that must survive the failed conversion unchanged.
            TestDb.Seed("DELETE FROM Tks WHERE Code='9061'; INSERT INTO Tks (Code,Name) VALUES ('9061','V3前の得意先')");
            var w = new wndMain(db);
            using (StandIn.OnWindow<wndInformation2>(f => f.Close()))
                Open(w);
            using (AnswerOk(messages))
            {
                Key(w, Keys.F8);
                // Shift+F4 on the settings page asks to convert, and AnswerOk confirms; under Mono
                // the OLE DB error follows as the second message.
                Key(w, Keys.Shift | Keys.F4);
            }
            CloseMain(w);
            Assert.Equal(2, messages.Count);
            Assert.Contains("V3のデータを取り込みます", messages[0]);
            Assert.Contains("OleDb is not implemented", messages[1]);
            Assert.Equal("V3前の得意先", TestDb.Sql("SELECT Name FROM " + TestDb.Name + ".Tks WHERE Code='9061'"));
        }
    }
}
