/*
 * Drives the contract, mass-change, bill-cancel and bank-transfer windows through the Ui helpers.
 * It types into named controls and presses named buttons, then checks the grids and the stored
 * rows through Contracts.Calendar, the bill index and the payment table. Customers 7701 to 7704,
 * item 7711 and bank 77 are seeded once into the shared test database. Any press that can open a
 * message box, the delete check or a print preview runs inside a Dialogs scope, whose timers
 * answer those modal windows so the press returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using _900VB6LIKEMODULES;
using telmerel;
using Xunit;
using static AppTests.Ui;

namespace AppTests
{
    // The contract window, the mass contract changes, the bill cancel and the bank transfer data.
    public class BillContractTests
    {
        /// <summary>
        /// This is the same database object CalcTests uses, so rows written here stay there for
        /// other tests in the same run.
        /// </summary>
        readonly _020_db db = TestDb.Db;
        /// <summary>
        /// xUnit builds a new instance for each test, so this static flag is what keeps the seeding
        /// to once per run.
        /// </summary>
        static bool seeded;

        public BillContractTests()
        {
            // Later constructors return here; the DELETE statements at the head of the seed clear
            // the 77xx rows of an earlier run before the inserts.
            if (seeded) return;
            seeded = true;
            // 7701 contract window, 7702 mass changes, 7703 bill cancel, 7704 bank debit; item 7711 at 500 yen, 10 % added; bank account 77
            TestDb.Seed("DELETE FROM Tks WHERE Code LIKE '77__'; DELETE FROM Item WHERE Code LIKE '77__'; DELETE FROM BillIndex WHERE TksCode LIKE '77__'; DELETE FROM Bank WHERE Code='77';" +
                "INSERT INTO Tks (Code,Name,ShortName,PaymentCode,UriTanka,Shimebi,weeklyPayment) VALUES ('7701','契約 一郎','一郎','1','1','31','1'),('7702','一括 二郎','二郎','1','1','31','1')," +
                "('7703','取消 三郎','三郎','1','1','31','1');" +
                "INSERT INTO Tks (Code,Name,ShortName,PaymentCode,UriTanka,Shimebi,weeklyPayment,BankICode,BankCode,BankType,BankNum,BankMeigi,BankTksCode) VALUES " +
                "('7704','振替 四郎','四郎','5','1','31','1','77','0005123','1','7654321','ﾌﾘｶｴ ｼﾛｳ','7704');" +
                "INSERT INTO Item (Code,Name,Tanka1,Tax,UnitCode) VALUES ('7711','テスト弁当','500','2','1');" +
                "INSERT INTO Bank (Code,Name,BankKana,ShitenKana,BankCode,ICode,NameKana,Type,Num,HikiotoshiBi) VALUES ('77','テスト口座','ﾃｽﾄｷﾞﾝｺｳ','ﾎﾝﾃﾝ','0001001','1234567890','ﾃｽﾄｼｮｳﾃﾝ','1','1234567','27');" +
                "INSERT INTO BillIndex (TksCode,Name,Year,Month,Date1,Date2,S5) VALUES ('7703','取消 三郎','2026','08','2026/08/01','2026/08/31','1000'),('7703','取消 三郎','2026','09','2026/09/01','2026/09/30','2000')," +
                "('7704','振替 四郎','2026','10','2026/10/01','2026/10/31','3300');");
        }

        // Answers every dialog while it runs: message boxes OK (their texts kept), the delete check with the password,
        // a print preview rendered again (the dark pixels of its pages kept) and closed.
        sealed class Dialogs : IDisposable
        {
            /// <summary>
            /// Texts of every message box answered during the scope, for tests that check which
            /// message a press produced.
            /// </summary>
            public readonly List<string> Messages = new List<string>();
            /// <summary>
            /// Dark-pixel counts of the rendered preview pages, gathered through Ui.Ink.
            /// </summary>
            public readonly List<int> Ink = new List<int>();
            /// <summary>
            /// t polls the open forms every 200 ms for the delete check and the preview; ok is the
            /// timer AnswerOk returns, which fills Messages.
            /// </summary>
            readonly Timer t = new Timer { Interval = 200 }, ok;

            public Dialogs(_020_db db)
            {
                ok = AnswerOk(Messages);
                t.Tick += (s, e) =>
                {
                    // The forms are copied with ToList first because closing a preview removes it
                    // from Application.OpenForms, and changing that collection while enumerating
                    // it would throw.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Visible).ToList())
                    {
                        if (f is wndDeleteChk)
                        {
                            // The password is read from db.DeletePassword, so the check passes and
                            // the delete goes on.
                            f.Controls["textBox1"].Text = db.DeletePassword;
                            ((Button)f.Controls["button1"]).PerformClick();
                        }
                        else if (f is wndOutputPrnPreview && PreviewReady(f))
                        {
                            Ink.AddRange(Ui.Ink(Previewed(f)));
                            f.Close();
                        }
                    }
                };
                t.Start();
            }

            /// <summary>
            /// Disposing both timers ends the automatic answers, so windows opened after the using
            /// block are no longer dismissed.
            /// </summary>
            public void Dispose() { t.Dispose(); ok.Dispose(); }
        }

        [Fact]
        public void ContractEnteredInTheWindow_IsStored_AndDeliveredByTheCalendar()
        {
            var w = Open(new wndContruct("7701", db));
            Type(w, "txtItem", "7711");
            Type(w, "txtDate1", "2026/09/01");
            var g = Find<DataGridView>(w, "grid");
            // Columns 1 and 4 of the first grid row take the weekly quantities for the two days.
            g.Rows[0].Cells[1].Value = "1";   // 月
            g.Rows[0].Cells[4].Value = "1";   // 木
            // Button5 stores the contract, and the Dialogs scope answers whatever it shows so
            // Press does not block.
            using (new Dialogs(db)) Press(w, "button5");
            // The stored contract comes back as one grid row whose pattern text reads weekly
            // Monday 1, Thursday 1, at 500.
            Assert.Equal(new[] { "基本", "7711", "テスト弁当", "2026/09/01", "", "毎週 月1,木1", "500" }, Assert.Single(Rows(w)));
            w.Close();

            // Index j of data is day j after the start date: 09/01 is index 0, so Monday 09/07 is
            // index 6.
            _008_Calc.K_KEIYAKUSDATATYPE l = Assert.Single(Contracts.Calendar("7701", "2026/09/01", "2026/09/30"));
            Assert.Equal("7711", l.itemCode);
            Assert.Equal(8m, l.totalCount());              // 4 Mondays and 4 Thursdays in September 2026
            Assert.Equal(1m, l.data[6]);                   // 09/07 Monday
            // Index 7 is Tuesday 09/08, not a contract day.
            Assert.Equal(0m, l.data[7]);
            // 8 deliveries x 500 yen = 4000; the added 10 % is not in kingaku.
            Assert.Equal(4000m, l.kingaku());
        }

        [Fact]
        public void ContractWindow_RefusesAnUnknownItem()
        {
            var w = Open(new wndContruct("7703", db));
            Type(w, "txtItem", "9999");
            using (var d = new Dialogs(db))
            {
                Press(w, "button5");
                // An unknown item code gets a message instead of a stored line, and the grid below
                // stays empty.
                Assert.Contains(d.Messages, m => m.Contains("商品を正しく入力してください"));
            }
            Assert.Empty(Rows(w));
            w.Close();
        }

        [Fact]
        public void MassStop_PriceChange_AndCancel_ChangeTheContracts()
        {
            // Contracts.Weekly gives 7702 a weekly contract for item 7711 from 10/01; the October
            // count of 9 is the base the three changes below are measured against.
            Contracts.Weekly("7702", "7711", "2026/10/01");
            Assert.Equal(9m, Contracts.Calendar("7702", "2026/10/01", "2026/10/31").Sum(x => x.totalCount()));   // Mondays 5,12,19,26 + Thursdays 1,8,15,22,29

            // Each mass window is held to customer 7702 by giving it as both ends of the customer
            // range; boxValue holds pairs of control name and text. Button8 lists the matching
            // contracts, which must be exactly one, and button5 applies the change with the
            // dialogs answered.
            Form Run(Form f, params string[] boxValue)
            {
                Open(f);
                Type(f, "txtTks1", "7702");
                Type(f, "txtTks2", "7702");
                for (int i = 0; i < boxValue.Length; i += 2) Type(f, boxValue[i], boxValue[i + 1]);
                Press(f, "button8");
                Assert.Single(Rows(f));
                using (new Dialogs(db)) Press(f, "button5");
                f.Close();
                return f;
            }

            Run(new wndContruct_MassStop(db), "txtDate1", "2026/10/05", "txtDate2", "2026/10/11");
            var cal = Contracts.Calendar("7702", "2026/10/01", "2026/10/31");
            Assert.Equal(7m, cal.Sum(x => x.totalCount()));                                       // 10/05 and 10/08 stopped
            // Edit index 4 is 10/05, the first stopped Monday.
            Assert.Equal(_008_Calc.KEIYAKUDATATYPE.STOP, cal[0].edit[4]);

            // The price change from 10/15 splits the contract into a 500 yen line and a 600 yen
            // line; the stopped 10/05 and 10/08 stay out of the 500 yen count.
            Run(new wndContruct_MassChangeTanka(db), "txtItem", "7711", "txtDate1", "2026/10/15", "txtTanka", "600");
            cal = Contracts.Calendar("7702", "2026/10/01", "2026/10/31");
            Assert.Equal(2m, cal.Single(x => x.tanka == 500).totalCount());                       // 10/01, 10/12
            Assert.Equal(5m, cal.Single(x => x.tanka == 600).totalCount());                       // 10/15 - 10/29

            Run(new wndContruct_MassCancel(db), "txtDate1", "2026/10/26");
            cal = Contracts.Calendar("7702", "2026/10/01", "2026/10/31");
            Assert.Equal(5m, cal.Sum(x => x.totalCount()));                                       // 10/26 and 10/29 cancelled
            // Index 25 is 10/26, the cancel date, marked on the 600 yen line.
            Assert.Equal(_008_Calc.KEIYAKUDATATYPE.STOP_START, cal.Single(x => x.tanka == 600).edit[25]);
        }

        [Fact]
        public void BillCancel_RemovesOnlyTheLastBill()
        {
            // Bills closing 08/31 and 09/30 were seeded for 7703; column 2 of the list shows each
            // bill's closing date.
            var w = Open(new wndBillCancel("7703", db));
            Type(w, "txtDate1", "2026/08/01");
            Type(w, "txtDate2", "2026/09/30");
            Press(w, "button8");
            Assert.Equal(new[] { "2026/08/31", "2026/09/30" }, Rows(w).Select(x => x[2]).ToArray());
            var lv = Find<ListView>(w, "listView1");
            using (var d = new Dialogs(db))
            {
                // Cancelling the older bill is refused with a message while a later one exists,
                // and both rows stay.
                lv.SelectedIndices.Add(0);
                Press(w, "button3");
                Assert.Contains(d.Messages, m => m.Contains("後の請求書があるため"));
                Assert.Equal(2, Rows(w).Length);
                lv.SelectedIndices.Clear();
                // Index 1 is the latest bill; its cancel goes through the delete check, which
                // Dialogs answers with the password.
                lv.SelectedIndices.Add(1);
                Press(w, "button3");
            }
            Assert.Equal(new[] { "2026/08/31" }, Rows(w).Select(x => x[2]).ToArray());
            // The database agrees with the window: one bill index row is left for 7703.
            using (var con = db.MySql.Connect()) Assert.Single(db.Calc.BillDbList(true, con), x => x.TksCode == "7703");
            w.Close();
        }

        [Fact]
        public void BankTransferFile_IsWrittenInTransferRecords_AndItsResultEntersThePayment()
        {
            // A fresh Guid in the name keeps this run's file apart from any other in the temp
            // directory.
            string path = Path.Combine(Path.GetTempPath(), "qdeli-fd-" + Guid.NewGuid().ToString("N") + ".txt");
            var w = Open(new wndFD(db));
            Type(w, "txtBank", "77");
            // txtDate2 picks the bills closing by 2026/10/31, here 7704's bill of 3300, and
            // txtDate sets the debit date 11/27.
            Type(w, "txtDate2", "2026/10/31");
            Type(w, "txtDate", "2026/11/27");
            Type(w, "txtFile", path);
            Press(w, "button8");
            // The list holds one row, for 7704.
            Assert.Equal("7704", Assert.Single(Rows(w))[0]);
            using (new Dialogs(db)) Press(w, "button5");
            w.Close();

            // The file is read back in Shift_JIS and split on CRLF, one record per line.
            string[] r = File.ReadAllText(path, System.Text.Encoding.GetEncoding("Shift_JIS")).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Four records of kinds 1, 2, 8 and 9, the single customer's record being kind 2.
            Assert.Equal(new[] { '1', '2', '8', '9' }, r.Select(x => x[0]).ToArray());
            // Every record is 120 bytes in Shift_JIS; the half-width kana take one byte each, so
            // the character positions used below equal byte positions.
            Assert.All(r, x => Assert.Equal(120, System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(x)));
            // The first record begins with 1910 and then the ICode of bank 77.
            Assert.Equal("1910" + "1234567890", r[0].Substring(0, 14));
            // 1127 is the month and day of 2026/11/27; 0001 is the first four digits of bank 77's
            // BankCode 0001001.
            Assert.Equal("1127" + "0001", r[0].Substring(54, 8));                                   // 引落日, bank
            // 0005 is the first four digits of the customer's BankCode 0005123.
            Assert.Equal("0005", r[1].Substring(1, 4));
            // Account number, holder name padded to 30 characters, and the bill of 3300 as ten
            // digits.
            Assert.Equal("7654321" + "ﾌﾘｶｴ ｼﾛｳ".PadRight(30) + "0000003300", r[1].Substring(43, 47));
            // The kind 8 record carries a count of 1 record and a total of 3300.
            Assert.Equal("000001" + "000000003300", r[2].Substring(1, 18));

            // the bank's answer: debited (result 0) is entered as a payment; a record marked 1 (資金不足) would not be
            var f2 = Open(new wndFD2(db));
            // The same file is read back as the bank's answer.
            Type(f2, "txtFile", path);
            Type(f2, "txtDate", "2026/11/27");
            Press(f2, "button8");
            // Columns 0, 4 and 5 show the customer, the amount and the result.
            Assert.Equal(new[] { "7704", "3,300", "振替済" }, new[] { Rows(f2)[0][0], Rows(f2)[0][4], Rows(f2)[0][5] });
            using (new Dialogs(db)) Press(f2, "button5");
            f2.Close();
            using (var con = db.MySql.Connect())
            {
                // The debited bill is stored as one payment on the debit date with class code 5.
                _020_db_Payment.DATASUB p = Assert.Single(db.Payment.ListSub("7704", "", "", con));
                Assert.Equal(new[] { "2026/11/27", "3300", "5" }, new[] { p.Date, Num(p.Kingaku), p.PaymentClassCode });
            }
            // Character 111 of the data record is set to 1, which the next read shows as 資金不足.
            File.WriteAllText(path, string.Join("\r\n", r.Select((x, i) => i == 1 ? x.Substring(0, 111) + "1" + x.Substring(112) : x)), System.Text.Encoding.GetEncoding("Shift_JIS"));
            f2 = Open(new wndFD2(db));
            Type(f2, "txtFile", path);
            Press(f2, "button8");
            Assert.Equal("資金不足", Rows(f2)[0][5]);
            using (var d = new Dialogs(db))
            {
                Press(f2, "button5");
                // With no record marked debited, button5 shows this message.
                Assert.Contains(d.Messages, m => m.Contains("振替済のデータがありません"));
            }
            f2.Close();
            File.Delete(path);
        }

        /// <summary>
        /// Amounts are stored as text; passing them through decimalValue and the "0" format lets a
        /// value such as 3300.00 compare as 3300.
        /// </summary>
        string Num(string s) => db.v6.decimalValue(s).ToString("0");
    }
}
