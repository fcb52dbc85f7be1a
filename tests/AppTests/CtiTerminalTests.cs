using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using TcpUdp;
using _570_CTIMODULES;
using telmerel;
using Xunit;
using static AppTests.Ui;

namespace AppTests
{
    // CTI: the search for the CTI server and its calls (stubs/telbevex4server) through the main window's joins, and the
    // rules of _090_tcpservice on TCP 58009: the call log and its pop-up, which customer a number is, withheld numbers,
    // line states, QUIT1 / QUIT2.
    public class CtiTests : IDisposable
    {
        const string CTI = @"SOFTWARE\MITEBEX\CTI";
        static _020_db Db { get { return TestDb.Db; } }
        readonly string popup;
        readonly List<Form> before;
        readonly List<string> messages = new List<string>();
        bool answer;

        public CtiTests()
        {
            // As in the app, the test thread is the first WinForms thread, which Mono posts the wait windows' completions to:
            // the listener's calls read the customers through them.
            new WindowsFormsSynchronizationContext().Dispose();
            before = Application.OpenForms.Cast<Form>().ToList();
            Listen();
            popup = Db.v6._getini(CTI, "TKSPOPUP");
            TestDb.Seed("DELETE FROM Tks WHERE Code LIKE '12__';" +
                "INSERT INTO Tks (Code,Name,Tel,TelNumOnly,Fax,FaxNumOnly,HandyPhone,HandyPhoneNumOnly) VALUES " +
                "('1201','北 太郎','06-6100-1201','0661001201','','','','')," +
                "('1202','南 花子','6100-1202','61001202','','','','')," +                  // the number without its area code
                "('1203','東 次郎','','','06-6100-1203','0661001203','090-7100-1203','09071001203')," +
                "('1204','西 三郎','1204','1204','','','','')," +                             // 4 digits: too short to tell
                "('1205','中 一郎','06-6100-1205','0661001205','','','',''),('1206','中 二郎','06-6100-1205','0661001205','','','','')," +
                "('1207','着信 花子','03-5555-0123','0355550123','03-5555-0123','0355550123','','');");           // tel and fax alike
            Db.v6._putini(CTI, "TKSPOPUP", "2");
        }

        public void Dispose()
        {
            Db.v6._putini(CTI, "TKSPOPUP", popup);
            foreach (Form f in Application.OpenForms.Cast<Form>().Except(before).ToList()) f.Close();
        }

        // Each test process's _020_db listens on 58009 at its start, so a run beside this one may hold it: then wait for the
        // port and listen again with the program's listener.
        static void Listen()
        {
            const BindingFlags priv = BindingFlags.Instance | BindingFlags.NonPublic;
            object tcp = typeof(_090_tcpservice).GetField("tcpservice", priv).GetValue(Db.TcpService);
            if (((TcpListener)typeof(TcpUdpCommunicator).GetField("tcpReceiveSocket", priv).GetValue(tcp)).Server.IsBound) return;
            for (DateTime end = DateTime.Now.AddMinutes(10); ; Thread.Sleep(500))
            {
                Assert.True(DateTime.Now < end, "TCP 58009 stays held by another process");
                try { var l = new TcpListener(IPAddress.Any, 58009); l.Start(); l.Stop(); break; } catch (SocketException) { }
            }
            Db.TcpService = new _090_tcpservice(Db);
        }

        void Delegates()
        {
            Db.SetDelegateFunctons(a => { }, (a, b) => { }, () => { }, (m, t) => messages.Add(m), (m, t) => { messages.Add(m); return answer; }, t => { }, t => { });
        }

        // code|tel of each call logged under the IndexStr this year's "MMdd HHmm" and line give
        static string[] Calls(string time, int line)
        {
            string id = DateTime.Now.ToString("yyyy") + time.Replace(" ", "") + "00" + line.ToString("000");
            DataTable t = Db.Cti.GetData(null);
            return Enumerable.Range(0, t.Rows.Count).Where(i => Db.Cti.GetID(i, t) == id).Select(i => Db.Cti.GetCode(i, t) + "|" + Db.Cti.GetTel(i, t)).OrderBy(x => x).ToArray();
        }

        // a known call sent last: once it is logged, every line before it has been handled (the listener takes one at a time)
        static void Sentinel(int line)
        {
            ToListener("DATA," + line + ",0102 1000,0661001202");
            Poll.Until(() => Calls("0102 1000", line).Length > 0, "the last call was not logged");
        }

        [Fact]
        public void CallFromTheCtiServer_OpensTheCallList_AndTheCallersContract()
        {
            Db.Tax.InvoiceInformation(true);   // the invoice notice was confirmed before
            Db.v6._putini(CTI, "TKSPOPUP", "1");
            using (var server = new StandIn("telbevex4server"))
            {
                Db.TcpService.Enabled = false;
                var w = new wndMain(Db);
                w.Show();
                Poll.Until(() => Db.TcpService.Enabled, "the start did not find the CTI server");
                Assert.Equal("2", Db.v6._getini(CTI, "TKSPOPUP"));   // found: the CTI client pops up the customers

                server.Input("0661001201");
                wndCTI list = null;
                ListView lv = null;
                int row = -1;
                Poll.Until(() =>
                {
                    list = Application.OpenForms.OfType<wndCTI>().FirstOrDefault();
                    lv = (ListView)list?.Controls["listView1"];
                    row = lv == null ? -1 : Enumerable.Range(0, lv.VirtualListSize).Where(i => lv.Items[i].SubItems[3].Text == "1201").DefaultIfEmpty(-1).First();
                    return row >= 0;
                }, "the call list did not show the call");
                Assert.Equal(new[] { "0661001201", "1201", "北 太郎" }, new[] { lv.Items[row].SubItems[2].Text, lv.Items[row].SubItems[3].Text, lv.Items[row].SubItems[4].Text });
                Assert.Empty(Application.OpenForms.OfType<wndContruct>());   // no pop-up while the CTI client does it

                lv.Items[row].Selected = true;
                Click(list, "button1");   // Enter on the call
                Poll.Until(() => Application.OpenForms.OfType<wndContruct>().Any(), "the caller's contract did not open");
                Assert.StartsWith("契約  1201 北 太郎", Application.OpenForms.OfType<wndContruct>().Single().Text);
                CloseMain(w);
            }
        }

        [Fact]
        public void IncomingCall_IsLoggedWithTheCustomerOfTheNumber_AndPopsUp()
        {
            string popped = null;
            int refreshed = 0;
            Db.SetDelegateFunctons(c => { }, (c, a) => { }, () => refreshed++, (m, c) => { }, (m, c) => false, c => { }, c => popped = c);
            Db.v6._putini(CTI, "TKSPOPUP", "1");
            ToListener("DATA,2,1218 1030,0355550123");   // tel and fax match: still one record for the call
            ToListener("DATA,3,1218 1031,0120999999");
            string y = DateTime.Now.ToString("yyyy");
            DataTable t = Db.Cti.GetData(null);
            Poll.Until(() => (t = Db.Cti.GetData(t)).Select("IndexStr LIKE '" + y + "1218103%'").Length >= 2, "the calls were not logged");
            int i = t.Rows.IndexOf(t.Select("IndexStr='" + y + "121810300000" + "2'").Single());
            Assert.Equal(new object[] { "1207", "着信 花子", "0355550123", y + "/12/18 10:30", true, false },
                new object[] { Db.Cti.GetCode(i, t), Db.Cti.GetName(i, t), Db.Cti.GetTel(i, t), Db.Cti.GetTime(i, t), Db.Cti.GetPopuped(i, t), Db.Cti.GetFlag(i, t) });
            Assert.Equal("1207", popped);
            Assert.Equal(2, refreshed);   // the call window is refreshed once per written call
            i = t.Rows.IndexOf(t.Select("IndexStr='" + y + "121810310000" + "3'").Single());
            Assert.Equal("不明", Db.Cti.GetCode(i, t));
            Assert.False(Db.Cti.GetPopuped(i, t));
        }

        [Fact]
        public void Number_IsTheCustomersWhoseTelFaxOrMobileItEndsWith()
        {
            Delegates();
            ToListener("DATA,1,0101 0900,0661001202");    // tel kept without the area code
            ToListener("DATA,2,0101 0900,0661001203");    // fax
            ToListener("DATA,3,0101 0900,09071001203");   // mobile
            ToListener("DATA,4,0101 0900,0661001205");    // two customers share the number: one call each
            ToListener("DATA,5,0101 0900,0661001204");    // ends with 1204, but 4 digits tell nobody
            ToListener("DATA,6,0101 0900,");              // no number: not a call
            Sentinel(7);
            Assert.Equal(new[] { "1202|0661001202" }, Calls("0101 0900", 1));
            Assert.Equal(new[] { "1203|0661001203" }, Calls("0101 0900", 2));
            Assert.Equal(new[] { "1203|09071001203" }, Calls("0101 0900", 3));
            Assert.Equal(new[] { "1205|0661001205", "1206|0661001205" }, Calls("0101 0900", 4));
            Assert.Equal(new[] { "不明|0661001204" }, Calls("0101 0900", 5));
            Assert.Empty(Calls("0101 0900", 6));
            ToListener("DATA,5,0101 0900,0661001204");    // the same call again is kept once
            Sentinel(8);
            Assert.Single(Calls("0101 0900", 5));
        }

        [Fact]
        public void WithheldNumbers_AreLoggedAsP_AndLineStatesAreNot()
        {
            Delegates();
            ToListener("DATA,1,0101 0910,P");   // 非通知
            ToListener("DATA,2,0101 0910,O");   // 表示圏外
            ToListener("DATA,3,0101 0910,C");   // 公衆電話
            foreach (string s in new[] { "ON", "OFF", "UR" }) ToListener("DATA,4,0101 0910," + s);
            Sentinel(9);
            Assert.Equal(new[] { "P|P" }, Calls("0101 0910", 1));
            Assert.Equal(new[] { "P|O" }, Calls("0101 0910", 2));
            Assert.Equal(new[] { "P|C" }, Calls("0101 0910", 3));
            Assert.Empty(Calls("0101 0910", 4));
        }

        [Fact]
        public void Quit1_ClosesTheCtiClient_Quit2_OnlyWhenTheUserSaysSo()
        {
            Delegates();
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "cti-" + Guid.NewGuid().ToString("N"))).FullName;
            var client = new TcpListener(IPAddress.Any, 58003);   // the CTI client's port, told "QUIT"
            var quits = new List<string>();
            Process p = null;
            try
            {
                // no CTI client running: nothing to close, nothing asked
                ToListener("QUIT1");
                ToListener("QUIT2");
                Sentinel(10);
                Assert.Empty(messages);

                // Mono names a process after its executable file, so a copy of sleep is the CTI client telbevex4client.
                File.Copy("/bin/sleep", Path.Combine(dir, "telbevex4client"));
                p = Process.Start(new ProcessStartInfo(Path.Combine(dir, "telbevex4client"), "60") { UseShellExecute = false });
                Poll.Until(() => Process.GetProcessesByName("telbevex4client").Length > 0, "the client process is not seen");
                client.Start();
                new Thread(() =>
                {
                    try { while (true) using (TcpClient c = client.AcceptTcpClient()) lock (quits) quits.Add(new StreamReader(c.GetStream()).ReadLine()); }
                    catch (Exception) { }
                }) { IsBackground = true }.Start();

                ToListener("QUIT1");
                Poll.Until(() => { lock (quits) return quits.Count == 1; }, "QUIT1 did not close the client");
                Assert.Equal(new[] { "CTIサーバーが見つかりませんでした\r\n(CTIクライアントを終了します)" }, messages);

                answer = false;
                ToListener("QUIT2");
                Sentinel(11);
                answer = true;
                ToListener("QUIT2");
                Poll.Until(() => { lock (quits) return quits.Count == 2; }, "QUIT2 answered yes did not close the client");
                Assert.Equal(new[] { "QUIT", "QUIT" }, quits);
                Assert.Equal(2, messages.Count(m => m == "CTIサーバーが見つかりません\r\nCTIクライアントを終了しますか？"));
            }
            finally
            {
                client.Stop();
                if (p != null) { p.Kill(); p.WaitForExit(5000); }
                Directory.Delete(dir, true);
            }
        }
    }

    // A machine of its own for the handheld terminals: its row on the licence-server stand-in, its database, and one
    // terminal registered to its licence (the DEVICE list that _020_db_Navi and the terminal payment monitor read).
    public sealed class TerminalMachine : IDisposable
    {
        public readonly _020_db Db = TestDb.Db;
        public readonly string Serial = "QDT-" + Guid.NewGuid().ToString("N"), Password = Guid.NewGuid().ToString("N");
        public readonly int Id, DeviceId;

        public TerminalMachine()
        {
            if (Environment.GetEnvironmentVariable("QDELI_LICENSESERVER") == null) Environment.SetEnvironmentVariable("QDELI_LICENSESERVER", "127.0.0.1");
            Assert.True(Db.License.Open());
            _001_License.DATA lic = Db.License.CheckLicense("test-" + Guid.NewGuid().ToString("N"));
            Id = lic.id;
            TestDb.Sql("UPDATE QDELI5ACCOUNT.LICENSE SET share_password='" + Password + "' WHERE id=" + Id + ";" +
                "INSERT INTO QDELI5ACCOUNT.DEVICE (name,serialnumber,share_licensekey,share_password,enabled) VALUES ('配送1号','" + Serial + "','','" + Password + "',1)");
            DeviceId = Db.License.GetDeviceList(Id).Single().id;
            Assert.True(Db.Open(lic) && Db.Create());
            Db.AutoSyncSub();
        }

        public void Dispose()
        {
            TestDb.Sql("DROP DATABASE IF EXISTS QDELI" + Id.ToString("00000000") + "; DELETE FROM QDELI5ACCOUNT.LICENSE WHERE id=" + Id + "; DELETE FROM QDELI5ACCOUNT.DEVICE WHERE share_password='" + Password + "'");
            TestDb.Reopen();
        }

        public void Seed(string sql)
        {
            TestDb.Sql("USE QDELI" + Id.ToString("00000000") + "; " + sql);
            Db.AutoSyncSub();
        }
    }

    // With delivery navigation on: the terminal send (F5 of the delivery route conditions, wndJyunroTerminalSendProgress into
    // DELINAVI) for the first delivery course slot, point 91 linked to the machine's terminal, point 92 to none, on 2026/06/03;
    // the payment monitor of the terminals (F6 of the payment monitor, wndPaymentMonitor mode 1); the settings window of 設定.
    public class TerminalTests : IClassFixture<TerminalMachine>, IDisposable
    {
        const string DATE = "2026/06/03";
        readonly TerminalMachine m;
        readonly _020_db db;
        readonly int slot;
        readonly List<Form> before = Application.OpenForms.Cast<Form>().ToList();

        public TerminalTests(TerminalMachine machine)
        {
            m = machine;
            db = m.Db;
            slot = TestDb.DeliverySlot();
            string n = (slot + 1).ToString("00");
            m.Seed("DELETE FROM Course" + n + "; DELETE FROM Tks; DELETE FROM Item; DELETE FROM Contract; DELETE FROM DELINAVI; DELETE FROM DELINAVISETTING; DELETE FROM DELINAVISENDLOG; DELETE FROM PaymentSub;" +
                "INSERT INTO Course" + n + " (Code,Name,ShortName,StaffCode) VALUES ('91','北町','北','5'),('92','南町','南','6');" +
                "INSERT INTO DELINAVISETTING (hskubun,courseno,coursecode,defaulttanto,tarminalid,tarminalssid,tarminalname) VALUES (1," + slot + ",'91','5'," + m.DeviceId + ",'" + m.Serial + "','配送1号');" +
                "INSERT INTO TksClass (Code,Name,Seikyu) VALUES ('91','卸先','2');" +
                "INSERT INTO Tks (Code,Name,ShortName,Tel,Addr1,PaymentCode,TksClassCode1,SystemHoliday,SystemAutoKansan,CourseCode" + n + ",CourseNum" + n + ") VALUES " +
                "('9101','青木 一郎','青木','011-111-1111','北町1-1','1','','3','3','91','2'),('9102','井上 二郎','井上','','北町2-2','1','','3','3','91','1')," +
                "('9103','上田 三郎','上田','','北町3-3','1','','3','3','91','3'),('9104','江藤 四郎','江藤','','南町4-4','1','','3','3','92','1')," +
                "('9105','大野商店','大野','','北町5-5','1','91','3','3','91','4');" +
                "INSERT INTO Item (Code,Name,ShortName,Tax) VALUES ('9111','日替弁当','日替','1'),('9112','健康弁当','健康','1');");
            Contracts.Save("9101", Contracts.Line("9111", "2026/06/01", "", 500, 1, Contracts.Daily("2"), "A9101"));
            Contracts.Save("9102", Contracts.Line("9112", "2026/06/01", "", 500, 1, Contracts.Daily("1"), "A9102"), Contracts.Line("9111", "2026/06/01", "", 500, 1, Contracts.Daily("1"), "B9102"));
            Contracts.Save("9103", Contracts.Line("9111", "2026/05/01", "2026/05/31", 500, 1, Contracts.Daily("1"), "A9103"));   // ended before the day
            Contracts.Save("9104", Contracts.Line("9111", "2026/06/01", "", 500, 1, Contracts.Daily("1"), "A9104"));
            db.DeliNavi.Enabled(true);
        }

        public void Dispose()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Except(before).ToList()) f.Close();
        }

        // 配達順路表 of the menu: the day typed, F5 端末送信
        void Send()
        {
            db.Fn.functionExec(_000_qdeli.MC_Delivery, slot);
            var c = Application.OpenForms.OfType<wndMontiorDelivery>().Last();
            Type(c, "txtStartDate", DATE);
            Key(c, Keys.F5);
            c.Close();
        }

        // tkscode|itemcode|suryo|kanryo of the day's stops, in stored order
        List<string> Stops(string columns = "tkscode,itemcode,suryo,kanryo")
        {
            var r = new List<string>();
            using (var con = db.MySql.Connect())
            using (var rd = new MySqlCommand("SELECT " + columns + " FROM DELINAVI WHERE date='" + DATE + "' ORDER BY id", con).ExecuteReader())
                while (rd.Read()) r.Add(string.Join("|", Enumerable.Range(0, rd.FieldCount).Select(i => Convert.ToString(rd[i]))));
            return r;
        }

        [Fact]
        public void TerminalSend_WritesTheDaysStopsOfThePointsCustomersForItsTerminal()
        {
            Send();
            Assert.Equal("9101|青木 一郎|北町1-1|011-111-1111|91|北|2|9111|日替弁当|日替|2|1|2|" + m.Serial,
                Stops("tkscode,tksname,tksaddr1,tkstel1,coursecode,coursename,coursenum,itemcode,itemname,itemshortname,suryo,syukincode,kanryo,ssid").First(s => s.StartsWith("9101|")));
            _020_db_Navi.LOG log = db.DeliNavi.GetLog(1).Single();
            Assert.Equal(new object[] { DATE, slot }, new object[] { log.date, log.courseno });
        }

        [Fact]
        public void TerminalSend_KeepsCompletedStops_ReplacesTheRest_AndSkipsPointsWithoutTerminal()
        {
            m.Seed("INSERT INTO DELINAVI (date,hskubun,courseno,coursecode,tkscode,itemcode,suryo,kanryo,ssid) VALUES " +
                "('" + DATE + "',1," + slot + ",'91','9102','9112','1',1,'" + m.Serial + "')," +     // delivered on the terminal
                "('" + DATE + "',1," + slot + ",'91','9101','9112','5',2,'" + m.Serial + "');");     // sent before, since changed
            Send();
            Assert.Equal(new[] { "9102|9112|1|1", "9102|9111|1|2", "9101|9111|2|2", "9105|||2" }, Stops());
            // 9103 has nothing that day, 9104's point 92 has no terminal; 9105 (wholesale class) is listed without items
            Send();
            Assert.Equal(4, Stops().Count);   // sending again gives the same stops
        }

        [Fact]
        public void TerminalPaymentMonitor_ShowsEachPaymentWithItsTerminal()
        {
            m.Seed("INSERT INTO PaymentSub (refid,Date,TksCode,PaymentClassCode,Kingaku,Memo,deviceid) VALUES " +
                "(1,'2026/06/03','9101','1','3000','集金'," + m.DeviceId + "),(2,'2026/06/04','9102','1','1500','',0);");
            db.Fn.functionExec(_000_qdeli.M_NYUKIN_MONITOR);
            var p = Application.OpenForms.OfType<wndPaymentMonitor>().Last();
            Type(p, "txtDate1", "2026/06/01");
            Type(p, "txtDate2", "2026/06/30");
            Key(p, Keys.F6);
            var w = Application.OpenForms.OfType<wndPaymentMonitor>().Last();
            Assert.Equal("端末入金モニター", w.Text);
            string[][] rows = null;
            Poll.Until(() => (rows = Rows(w)).Length == 3, "the terminal payments were not listed");
            Assert.Equal(new[] { "2026/06/03", "9101", "3,000", "配送1号" }, new[] { rows[0][0], rows[0][1], rows[0][4], rows[0][6] });
            Assert.Equal(new[] { "2026/06/04", "9102", "1,500", "" }, new[] { rows[1][0], rows[1][1], rows[1][4], rows[1][6] });
            Assert.Equal("4,500", rows[2][4]);
        }

        // 設定 → 配達ナビ設定 of the main menu: what F5 stored, as the window opened again shows it
        [Fact]
        public void NaviSettings_AreStoredAndReadBackThroughTheWindow()
        {
            string other = "QDT-" + Guid.NewGuid().ToString("N");
            TestDb.Sql("INSERT INTO QDELI5ACCOUNT.DEVICE (name,serialnumber,share_licensekey,share_password,enabled) VALUES ('配送2号','" + other + "','','" + m.Password + "',1)");
            db.Tax.InvoiceInformation(true);
            var w = Open(new wndMain(db));
            Pick(w, "comboBox1", slot);
            Key(w, Keys.F8);
            Func<Form, DataGridView> devices = f => Find<DataGridView>(f, "devices"), points = f => Find<DataGridView>(f, "points");
            // each act waits for the course's points, so it never runs inside the window's own database wait
            using (StandIn.OnWindow<wndDeliNaviSetting>(f =>
            {
                Pick(f, "ENABLED", 1);
                Pick(f, "SIMPLE", 0);
                devices(f).Rows[0].Cells[2].Value = "2:使用しない";
                devices(f).CurrentCell = devices(f).Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == other).Cells[0];
                Key(f, Keys.F3);                                            // 配送2号 off the licence
                points(f).Rows[0].Cells[2].Value = "0:なし";                // 91
                points(f).Rows[1].Cells[2].Value = m.DeviceId + ":配送1号";   // 92
                Key(f, Keys.F5);
            }, f => points(f).Rows.Count == 2))
                Key(w, Keys.F3 | Keys.Shift);
            string[] seen = null;
            Func<DataGridView, string> grid = g => string.Join(" / ", g.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))));
            using (StandIn.OnWindow<wndDeliNaviSetting>(f =>
            {
                seen = new[] { f.Controls["ENABLED"].Text, f.Controls["SIMPLE"].Text, grid(devices(f)), grid(points(f)) };
                Key(f, Keys.F9);
            }, f => points(f).Rows.Count == 2))
                Key(w, Keys.F3 | Keys.Shift);
            CloseMain(w);
            Assert.Equal(new[] { "使用しない", "使用する", "配送1号|" + m.Serial + "|2:使用しない", "91|北町|0:なし / 92|南町|" + m.DeviceId + ":配送1号" }, seen);
        }
    }
}
