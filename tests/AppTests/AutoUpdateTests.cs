/*
 * Exercises _935_AutoUpDate against the local web site: a test publishes files with chosen write
 * times into the site folder under the app key, then checks what the client downloads and the
 * values it keeps under SOFTWARE\MITEBEX\QDELITEST\AUTOUPDATE. The constructor calls Dispose
 * first, so every test starts without that registry tree or the temp download, and xUnit calls
 * Dispose again after the test. The last test opens the real main window, whose start-up check
 * uses the QDELI5 keys and folder instead.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using _900VB6LIKEMODULES;

namespace AppTests
{
    [Collection("web")]
    public class AutoUpdateTests : IDisposable
    {
        const string App = "QDELITEST";
        const string Reg = @"SOFTWARE\MITEBEX\" + App + @"\AUTOUPDATE";
        readonly _900_VB6Modules v6 = new _900_VB6Modules();
        /// <summary>
        /// Temp folder the update is unpacked into, and with .zip the downloaded archive; both are
        /// removed in Dispose.
        /// </summary>
        readonly string published, unpacked = Path.GetTempPath() + App + "upd";

        public AutoUpdateTests(WebSite web)
        {
            published = Directory.CreateDirectory(Path.Combine(web.Site, App)).FullName;
            Dispose();
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\MITEBEX\" + App, false);
            // The shared AUTOUPDATE key is removed only when it names this test app, so another
            // app's entry survives.
            if (v6._getini(@"SOFTWARE\MITEBEX\AUTOUPDATE", "APPKEY") == App) Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\MITEBEX\AUTOUPDATE", false);
            v6.kill(unpacked);
            v6.kill(unpacked + ".zip");
        }

        void Publish(string file, string text, DateTime at)
        {
            File.WriteAllText(Path.Combine(published, file), text);
            // The site reports the newest write time in the folder as the latest version, so this
            // time is the version: publishing 09:00 and 09:30 makes the site answer 2024/05/01
            // 09:30:00.
            File.SetLastWriteTime(Path.Combine(published, file), at);
        }

        [Fact]
        public void UpdateChk_DownloadsAndUnpacksANewerVersion()
        {
            Publish("upd.exe", "updater 2024-05", new DateTime(2024, 5, 1, 9, 0, 0));
            Publish("telmerel.exe", "app 2024-05", new DateTime(2024, 5, 1, 9, 30, 0));
            var upd = new _935_AutoUpDate(App, null, v6, null);

            Assert.True(upd.UpdateChk());
            Assert.Equal("updater 2024-05", File.ReadAllText(upd.UpdateProgram()));
            Assert.Equal("app 2024-05", File.ReadAllText(Path.Combine(unpacked, "telmerel.exe")));
            Assert.Equal("2024/05/01 09:30:00", v6._getini(Reg, "LATESTUPDATE"));
            Assert.True(upd.UpdateInquiryCheck());
        }

        [Fact]
        public void UpdateChk_SkipsWithinTheInterval_TheSameVersion_AndAnUnknownApp()
        {
            Publish("upd.exe", "updater", new DateTime(2024, 6, 1, 8, 0, 0));
            // A last check stamped now keeps the next check from reaching the site.
            v6._putini(Reg, "LATESTUPDATECHECK", v6.timeNow());
            Assert.False(new _935_AutoUpDate(App, null, v6, null).UpdateChk());   // checked today, 14 days not over
            Assert.Equal("", v6._getini(Reg, "UPDATEPROGRAM"));

            v6._putini(Reg, "LATESTUPDATE", "2024/06/01 08:00:00");
            // The 0 argument gives an instance that asks the site even right after a check, which
            // the asserts below need.
            var always = new _935_AutoUpDate(App, null, 0, v6, null);
            Assert.False(always.UpdateChk());                                       // the site has nothing newer
            Assert.Equal("", v6._getini(Reg, "UPDATEPROGRAM"));
            Assert.Equal("NG", always.GetLatestupdate("NOSUCHAPP"));
            Assert.False(new _935_AutoUpDate("NOSUCHAPP", null, 0, v6, null).UpdateChk());
            // Removes any registry tree the NOSUCHAPP client left.
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\MITEBEX\NOSUCHAPP", false);

            // The newer version below lacks upd.exe, so LATESTUPDATE must stay at the June time.
            File.Delete(Path.Combine(published, "upd.exe"));
            Publish("telmerel.exe", "app", new DateTime(2024, 7, 1, 8, 0, 0));
            Assert.False(always.UpdateChk());                                       // a version without upd.exe is not taken
            Assert.Equal("2024/06/01 08:00:00", v6._getini(Reg, "LATESTUPDATE"));
        }

        // The main window as the program opens it: a newer version of QDELI5 on the site is downloaded at start and offered.
        [Fact]
        public void MainWindow_AtStart_DownloadsANewerVersion_AndOffersIt()
        {
            const string Q5 = @"SOFTWARE\MITEBEX\QDELI5\AUTOUPDATE";
            // QDELI5 folder beside this app's folder in the site root, so the main window's check
            // finds it.
            string site = Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(published), "QDELI5")).FullName;
            File.WriteAllText(Path.Combine(site, "upd.exe"), "updater QDELI5");
            Registry.CurrentUser.DeleteSubKeyTree(Q5, false);   // never checked
            var w = new telmerel.wndMain(TestDb.Db);
            string offered = null;
            try
            {
                // The message box's control texts are gathered before it is closed, to check the
                // offer below; the information window is simply closed.
                using (StandIn.OnWindow<wndSxMsgBox>(f => { offered = string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)); f.Close(); }))   // not now
                using (StandIn.OnWindow<telmerel.wndInformation2>(f => f.Close()))
                    Ui.Open(w);
                Assert.Equal("updater QDELI5", File.ReadAllText(v6._getini(Q5, "UPDATEPROGRAM")));
                Assert.Contains("最新版をダウンロードしました", offered);
                Assert.True(w.Visible);
            }
            finally
            {
                // Cleanup runs even when an assert fails, removing the QDELI5 download and keys.
                Ui.CloseMain(w);
                v6.kill(Path.GetTempPath() + "QDELI5upd");
                v6.kill(Path.GetTempPath() + "QDELI5upd.zip");
                Registry.CurrentUser.DeleteSubKeyTree(Q5, false);
                if (v6._getini(@"SOFTWARE\MITEBEX\AUTOUPDATE", "APPKEY") == "QDELI5") Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\MITEBEX\AUTOUPDATE", false);
            }
        }
    }
}
