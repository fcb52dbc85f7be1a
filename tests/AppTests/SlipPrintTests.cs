using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using _900VB6LIKEMODULES;
using telmerel;
using Xunit;
using static AppTests.Ui;

namespace AppTests
{
    // Bills in each layout, delivery slips and wholesale bills: drawn (printed to a PostScript file whose text is read back)
    // and sent to the TCP/IP slip printer stand-in.
    public class SlipPrintTests : IDisposable
    {
        const string BILL = @"SOFTWARE\MITEBEX\QDELI5\PRINTER\BILL";
        readonly _020_db db = TestDb.Db;
        readonly string ps = Path.GetTempFileName();
        readonly List<PrintDocument> docs = new List<PrintDocument>();
        static bool seeded;

        public SlipPrintTests()
        {
            if (seeded) return;
            seeded = true;
            // 8201 bills; item 8211 at 500 yen, 10 % added
            TestDb.Seed("DELETE FROM Tks WHERE Code LIKE '82__'; DELETE FROM Item WHERE Code LIKE '82__'; DELETE FROM BillIndex WHERE TksCode LIKE '82__';" +
                "INSERT INTO Tks (Code,Name,ShortName,PaymentCode,UriTanka,Shimebi,weeklyPayment) VALUES ('8201','請求 一郎','一郎','1','1','31','1');" +
                "INSERT INTO Tks (Code,Name,ShortName,PaymentCode,UriTanka,Shimebi,weeklyPayment,TaxCalc,TaxHasu,OroshiNHS,OroshiSKS,Oroshi_NouhinPrn,Oroshi_Genkin,Oroshi_Payment) VALUES " +
                "('8202','卸 二郎','二郎','1','1','31','1','3','2','7','7','1','2','2'),('8203','卸 三郎','三郎','1','1','31','1','3','2','8','8','1','2','2')," +
                "('8204','税 四郎','四郎','1','1','31','1','2','2','7','7','1','2','2'),('8205','税 五郎','五郎','1','1','31','1','3','2','7','7','1','2','2')," +
                "('8206','税 六郎','六郎','1','1','31','1','3','3','7','7','1','2','2'),('8207','税 七郎','七郎','1','1','31','1','3','4','7','7','1','2','2')," +
                "('8208','税 八郎','八郎','1','1','31','1','5','2','7','7','1','2','2'),('8209','卸 九郎','九郎','1','1','31','1','3','2','8','8','1','2','2')," +
                "('8221','卸 二一','二一','1','1','31','1','3','2','7','7','2','2','2'),('8222','卸 二二','二二','1','1','31','1','3','2','8','8','2','2','2');" +
                "DELETE FROM TksClass WHERE Code='82'; INSERT INTO TksClass (Code,Name,Seikyu) VALUES ('82','卸売','2'); UPDATE Tks SET TksClassCode1='82' WHERE Code IN ('8221','8222');" +
                "UPDATE Tks SET nouhinhakkomode=4 WHERE Code='8209';" +   // 納品書 なし
                "INSERT INTO BillIndex (TksCode,Name,Year,Month,Date1,Date2,S5) VALUES ('8221','卸 二一','2026','10','2026/10/01','2026/10/31','5000');" +
                "INSERT INTO Item (Code,Name,Tanka1,Tax,UnitCode) VALUES ('8211','テスト弁当','500','2','1'),('8212','テスト牛乳','1235','1','1'),('8213','テスト洗剤','333','2','1');");
            // slip and wholesale-bill settings 7 print on the Windows printer (slip 様式5 with its tax), 8 go to the TCP/IP printer in ESC/P (様式3, the forms of a dot printer; the port is set by the test)
            foreach (string k in new[] { "NHS7", "SKS7", "NHS8", "SKS8" })
                foreach (var v in new[] { "SET=1", "FORMAT=" + (k == "NHS7" ? "5" : k.EndsWith("7") ? "1" : "3"), "PRINTER=QDELIPRN", "PAPERSIZE=A4", "OUTPUTPORT=" + (k.EndsWith("7") ? "1" : "3"), "CODE=" + (k.EndsWith("7") ? "3" : "2"), "TCPIPADDRESS=127.0.0.1" })
                    TestDb.Db.v6._putini(@"SOFTWARE\MITEBEX\QDELI5\PRINTER\" + k, v.Split('=')[0], v.Split('=')[1]);
        }

        public void Dispose()
        {
            foreach (PrintDocument d in docs)
            {
                d.PrinterSettings.PrintToFile = false;
                d.PrintController = new StandardPrintController();
            }
            File.Delete(ps);
        }

        // Mono's printer graphics take Display units as points (1/72 in, the bitmap of a preview as 1/100 in) and have an empty
        // VisibleClipBounds, from which the bill pages take half the unprintable border: scaled, and for bills moved back by that
        // half, a page in Display units is drawn as on the preview.
        class PsPage : StandardPrintController
        {
            readonly bool bill;
            public PsPage(bool bill) { this.bill = bill; }

            public override System.Drawing.Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
            {
                System.Drawing.Graphics g = base.OnStartPage(document, e);
                g.ScaleTransform(0.72f, 0.72f);
                if (bill) g.TranslateTransform(e.PageBounds.Width / 2, e.PageBounds.Height / 2);
                return g;
            }
        }

        // The document prints to the file ps (PostScript, as the CUPS printer gets it) instead of the printer;
        // display: a page drawn in Display units (bills: true).
        void ToFile(PrintDocument d, bool? display)
        {
            File.Delete(ps);
            docs.Add(d);
            d.PrinterSettings.PrintToFile = true;
            d.PrinterSettings.PrintFileName = ps;
            d.PrintController = display == null ? new StandardPrintController() : new PsPage(display.Value);
        }

        // The texts drawn on the pages of the PostScript file (cairo): its text strings decoded through each font's
        // encoding (uniXXXX glyph names, else the code itself), one entry per placement (Tm / Td).
        static List<string> Drawn(string path)
        {
            string all = File.ReadAllText(path, Encoding.GetEncoding(28591));
            var fonts = new Dictionary<string, Dictionary<int, string>>();
            var enc = new Dictionary<int, string>();
            foreach (Match m in Regex.Matches(all, @"(?:Encoding|dup) (\d+) /(\S+) put|/(f-[\d-]+) currentdict end definefont"))
            {
                if (m.Groups[3].Success) { fonts[m.Groups[3].Value] = enc; enc = new Dictionary<int, string>(); }
                else enc[int.Parse(m.Groups[1].Value)] = m.Groups[2].Value;
            }
            var r = new List<string>();
            var sb = new StringBuilder();
            var ops = new List<string>();
            string font = "";
            int start = all.IndexOf("%%EndSetup", StringComparison.Ordinal);
            foreach (Match m in Regex.Matches(all.Substring(start), @"<[0-9a-fA-F\s]*>|\((?:\\[\s\S]|[^\\)])*\)|/[^\s/\[\]()<>{}]+|[^\s\[\]()<>/{}]+"))
            {
                string t = m.Value;
                if (t[0] == '<' || t[0] == '(' || t[0] == '/' || char.IsDigit(t[0]) || t[0] == '-' || t[0] == '.') { ops.Add(t); continue; }
                if (t == "Tf") font = ops.LastOrDefault(x => x[0] == '/')?.Substring(1) ?? font;
                else if (t == "Tj" || t == "TJ")
                {
                    Dictionary<int, string> e = fonts.TryGetValue(font, out e) ? e : new Dictionary<int, string>();
                    foreach (string s in ops.Where(x => x[0] == '<' || x[0] == '('))
                    {
                        var codes = new List<int>();
                        if (s[0] == '<')
                        {
                            string h = Regex.Replace(s, @"[<>\s]", "");
                            for (int i = 0; i + 1 < h.Length; i += 2) codes.Add(Convert.ToInt32(h.Substring(i, 2), 16));
                        }
                        else
                            for (int i = 1; i < s.Length - 1; i++)
                            {
                                if (s[i] != '\\') { codes.Add(s[i]); continue; }
                                Match o = Regex.Match(s.Substring(i + 1), @"^[0-7]{1,3}");
                                if (o.Success) { codes.Add(Convert.ToInt32(o.Value, 8)); i += o.Length; }
                                else { i++; codes.Add(s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i] == 't' ? '\t' : s[i]); }
                            }
                        foreach (int c in codes)
                            sb.Append(e.TryGetValue(c, out string g) && Regex.IsMatch(g, "^uni[0-9A-F]{4}$") ? ((char)Convert.ToInt32(g.Substring(3), 16)).ToString() : ((char)c).ToString());
                    }
                }
                else if (t == "Td" || t == "Tm" || t == "ET" || t == "showpage")
                {
                    if (sb.Length > 0) r.Add(sb.ToString());
                    sb.Clear();
                }
                ops.Clear();
            }
            return r;
        }

        // 請求・入金 → 請求書発行 → choice button (F1 請求書, F3 郵便振替請求書): the bills of tks closing on date2 listed (seen by listed) and made (F5)
        T Bills<T>(string choice, string tks, string date2, Action<T> listed = null) where T : wndBill
        {
            using (StandIn.OnWindow<wndBillSelect1>(f => Press(f, choice)))
                db.Fn.functionExec(_000_qdeli.M_SEIKYU, 0);
            T w = Application.OpenForms.OfType<T>().Last();
            Find<TextBox>(w, "txtDate2").Text = date2;
            Find<TextBox>(w, "txtTks1").Text = tks;
            Find<TextBox>(w, "txtTks2").Text = tks;
            Press(w, "button8");
            listed?.Invoke(w);
            using (AnswerOk()) Press(w, "button5");
            return w;
        }

        // 売上伝票入力 from the menu: a slip of tks with lines (item, quantity) stored (F5), which prints its delivery slip
        void Slip(string tks, string date, params string[] lines)
        {
            db.Fn.functionExec(_000_qdeli.MC_OpenSale, 0);
            wndSale2 w = Application.OpenForms.OfType<wndSale2>().Single();
            Application.DoEvents();
            Find<TextBox>(w, "txtDate").Text = date;
            Find<TextBox>(w, "txtTksCode").Text = tks;
            var g = Find<DataGridView>(w, "grid");
            for (int l = 0; l < lines.Length; l += 2)
            {
                int i = g.Rows.Add();
                g.Rows[i].Cells["ItemCode"].Value = lines[l];
                g.Rows[i].Cells["Suryo"].Value = lines[l + 1];
            }
            Press(w, "button5");
            w.Close();
        }

        // the private document a printer object draws with
        static PrintDocument Doc(object printer, string field) => (PrintDocument)printer.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(printer);

        static PrintDocument SlipDoc(_020_db db)
        {
            db.PrintNHS.PrintFlush();   // makes the slip printer
            return Doc(typeof(_017_PrintNHS).GetField("pws", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(db.PrintNHS), "sxPd");
        }

        // Bytes the TCP/IP printer stand-in on the port of setting key receives while run runs (in Shift_JIS, escape codes kept).
        static string RawPrinted(string key, int length, Action run)
        {
            int port = StandIn.FreePort();
            string paper = Path.GetTempFileName();
            TestDb.Db.v6._putini(@"SOFTWARE\MITEBEX\QDELI5\PRINTER\" + key, "TCPIPPORT", port.ToString());
            try
            {
                using (new StandIn("rawprinter", port.ToString(), paper))
                {
                    run();
                    Poll.Until(() => new FileInfo(paper).Length >= length, "the printer stand-in got fewer than " + length + " bytes");
                }
                return Encoding.GetEncoding("Shift_JIS").GetString(File.ReadAllBytes(paper));
            }
            finally { File.Delete(paper); }
        }

        static string[] Trim(List<string> t) => t.Select(x => x.Trim()).ToArray();

        [Fact]
        public void MonthsBill_IsDrawnWithItsTotal_InEachLayout_AndOnThePostOfficeSlip()
        {
            Contracts.Weekly("8201", "8211", "2026/10/01");   // October 2026: Mondays 5,12,19,26, Thursdays 1,8,15,22,29 = 9 x 500 = 4,500 + 10 % = 4,950
            wndBill w = Bills<wndBill>("button1", "8201", "2026/10/31", l =>
            {
                string[] row = Assert.Single(Rows(l));
                Assert.Equal(new[] { "8201", "2026/10/31", "4,500", "450", "4,950", "未作成" }, new[] { row[0], row[2].Substring(row[2].Length - 10), row[6], row[7], row[8], row[9] });
            });
            Assert.Equal("作成済", Find<ListView>(w, "listView1").Items[0].SubItems[9].Text);
            using (var con = db.MySql.Connect())
            {
                _008_Calc.DBBILLINDEX b = db.Calc.BillDbList(true, con).Single(x => x.TksCode == "8201");
                Assert.Equal(new[] { "2026/10/31", "4500", "4950" }, new[] { b.Date2, db.v6.decimalValue(b.S3).ToString("0"), db.v6.decimalValue(b.S5).ToString("0") });
            }
            PrintDocument doc = Doc(db.PrnBill, "pd");
            // 様式1/2 A4横2面, 3/4 A4縦3面, 5/6 A4横2面 (払込票・領収証・請求書), 7/8 A4縦3面; 5 with the BRANEZA licence key is its own layout
            foreach (string format in new[] { "1", "3", "5", "7" })
            {
                db.Sys.Add(db.Sys.Set(0, BILL, "FORMAT", format));
                ToFile(doc, true);
                using (AnswerOk()) Press(w, "button1");
                string[] t = Trim(Drawn(ps));
                // total and tax; ＴＥＬ: the shop-name template's TEL line, widened (vbStrWide) as it is drawn
                Assert.True(t.Contains("4,950") && (t.Contains("450") || t.Contains("\\450")) && t.Contains("ＴＥＬ"), "様式" + format + ": " + string.Join("|", t));
            }
            db.Sys.Add(db.Sys.Set(0, BILL, "FORMAT", "1"));
            w.Close();

            // the same bill on the post-office payment slip, printed from its preview
            wndBillPostOfficePayment p = Bills<wndBillPostOfficePayment>("button3", "8201", "2026/10/31");
            using (StandIn.OnWindow<wndOutputPrnPreview>(f =>
            {
                PrintDocument d = Previewed(f);
                ToFile(d, false);
                d.Print();
                f.Close();
            }, PreviewReady))
                Press(p, "button2");
            Assert.Equal(2, Trim(Drawn(ps)).Count(x => x == "￥4,950"));   // 払込取扱票 and 受領証
            p.Close();
        }

        [Fact]
        public void DeliverySlip_IsDrawn_AndSentToTheTcpPrinter()
        {
            ToFile(SlipDoc(db), null);
            Slip("8202", "2026/11/10", "8212", "1", "8213", "1");   // 1,235 at 8 % + 333 at 10 %, tax per slip rounded down: 98 + 33
            string[] t = Trim(Drawn(ps));
            Assert.Contains(t, x => x.StartsWith("テスト牛乳"));
            Assert.Contains(t, x => Regex.IsMatch(x, "^1235 +1,235$"));      // 単価, 金額
            Assert.Contains(t, x => Regex.IsMatch(x, "^333 +333$"));
            Assert.Equal(new[] { "1,568", "131", "1,699" }, t.SkipWhile(x => x != "1,568").Take(3));   // 小計, 消費税額, 合計

            // 様式3 (dot printer forms) in ESC/P to the TCP/IP printer: initialise, the lines, amounts without separators
            string raw = RawPrinted("NHS8", 600, () => { Slip("8209", "2026/11/10", "8212", "1"); Slip("8203", "2026/11/10", "8212", "1", "8213", "1"); });
            Assert.StartsWith("\x1B@", raw);
            Assert.DoesNotContain("九郎", raw);   // its customer takes no delivery slip
            Assert.Matches(@"8212 +\x1C&\x1CC\x01本\x1C\. +1 +1235 +1235", raw);
            Assert.Matches(@"8213 +\x1C&\x1CC\x01本\x1C\. +1 +333 +333", raw);
            Assert.Matches(@" 1568 *\r\n", raw);
        }

        [Fact]
        public void WholesaleBill_CarriesThePreviousBalance_IsDrawn_AndSentToTheTcpPrinter()
        {
            // 8221: October's bill 5,000, 3,000 paid in November; both buy 1,235 at 8 % and 333 at 10 % (tax 98 + 33) in November
            _020_db_Payment.DATA pay = db.Payment.Init("2026/11/20", "8221");
            pay.Code = db.Payment.NewCode();
            pay.sub.Add(db.Payment.SetSub(0, 0, pay.Code, pay.Date, "8221", "", "", "", "", "", "", "", "", "", "", "1", "3000", "", 0, "", db.v6.timeNow()));
            Assert.NotNull(db.Payment.Add(pay, (IWin32Window)null));
            foreach (string tks in new[] { "8221", "8222" }) Slip(tks, "2026/11/10", "8212", "1", "8213", "1");
            // 請求書発行 makes their bills (F5) and prints them (F1) as wholesale bills: their class bills as wholesale
            Action<string> print = tks =>
            {
                wndBill w = Bills<wndBill>("button1", tks, "2026/11/30");
                using (AnswerOk()) Press(w, "button1");
                w.Close();
            };

            // 様式3 in ESC/P to the TCP/IP printer, the bill and its 控: totals, the lines
            string raw = RawPrinted("SKS8", 3000, () => print("8222"));
            Assert.StartsWith("\x1B@", raw);
            Assert.Equal(2, Regex.Matches(raw, @" 8222 +\(1/1\)\r\n").Count);
            Assert.Equal(2, Regex.Matches(raw, @" 0 +0 +0 +1568 +131 +1699\r\n").Count);   // no previous balance: 0, as the shop's setting says
            Assert.Matches(@"11/10 .*\x1CC\x01テスト牛乳\x1C\. +1 \x1C&\x1CC\x01本\x1C\. +1235 +1,235\r\n", raw);

            ToFile(Doc(typeof(_018_PrintSKS).GetField("pwb", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(db.PrintSKS), "sxPd"), null);
            print("8221");
            string[] t = null;
            Poll.Until(() => { try { t = Trim(Drawn(ps)); return t.Contains("3,699"); } catch (Exception) { return false; } }, "no wholesale bill");   // not (fully) written yet
            Assert.Contains(t, x => Regex.IsMatch(x, "^5,000 +3,000 +2,000 +1,568 +131$"));   // 前回ご請求額, 今回ご入金額, 差引繰越額, 今回お買上額, 消費税額
            Assert.Contains("3,699", t);                                                       // 今回ご請求額 = 2,000 + 1,568 + 131
            Assert.Equal(new[] { "テスト牛乳", "1", "本", "1235     1,235", "テスト洗剤", "1", "本", "333       333" }, t.SkipWhile(x => x != "テスト牛乳").Take(8));
            Assert.Equal(new[] { "11/20 " + pay.Code, "集金", "3,000" }, t.SkipWhile(x => !x.StartsWith("11/20")).Take(3).Select(x => Regex.Replace(x, " +", " ")));   // the payment's line
        }

        // tax per rate (8 % / 10 %), per line or per slip, rounded as the customer's setting says (1 = the shop's, then +1:
        // TaxCalc 2 明細 3 伝票 4 一括 5 なし, TaxHasu 2 切捨 3 切上 4 四捨五入): 1,235 + 1,235 at 8 % and 333 at 10 %
        [Theory]
        [InlineData("8204", "229", "3,032")]   // per line, down: 98 + 98 + 33
        [InlineData("8205", "230", "3,033")]   // per slip, down: 197.6 -> 197, 33.3 -> 33
        [InlineData("8206", "232", "3,035")]   // per slip, up: 198 + 34
        [InlineData("8207", "231", "3,034")]   // per slip, half up: 198 + 33
        [InlineData("8208", "0", "")]          // no tax: no total with tax either
        public void DeliverySlipTax_FollowsTheCustomersCalculationAndRounding(string tks, string tax, string total)
        {
            ToFile(SlipDoc(db), null);
            Slip(tks, "2026/11/12", "8212", "1", "8212", "1", "8213", "1");
            string[] t = Trim(Drawn(ps));
            int i = Array.IndexOf(t, "2,803");   // 小計, then 消費税額 and 合計
            Assert.True(i >= 0, string.Join("|", t));
            Assert.Equal(new[] { tax, total }, new[] { t[i + 1], total.Length > 0 ? t[i + 2] : "" });
            if (total.Length == 0) Assert.DoesNotContain(t, x => x.StartsWith("3,0"));
        }

        [Fact]
        public void BillWindow_WithNothingToMakeOrPrint_SaysSo()
        {
            var msgs = new List<string>();
            wndBill w = Bills<wndBill>("button1", "8203", "2026/09/15");   // not its closing day (month end)
            Assert.Equal(0, Find<ListView>(w, "listView1").VirtualListSize);
            using (AnswerOk(msgs))
            {
                Press(w, "button5");
                Press(w, "button1");
            }
            Assert.Contains("作成する請求書がありません", msgs[0]);
            Assert.Contains("作成済の請求書がありません", msgs[1]);
            w.Close();
        }
    }
}
