/*
 * Opens report views through the application's menu functions, fills each condition window by
 * control name, and checks what each view previews and exports. The constructor seeds customers
 * 86xx, two items, an introducer and section, and April bills with SQL, then saves two daily
 * contracts. Dispose closes the forms the test opened, deletes the export directory and removes
 * the seeded rows. View, Export and Outputs chain together: View returns the opened view, and
 * Outputs previews it, exports CSV and Excel into the per-instance directory, and asserts both
 * files hold the same rows. Rows are joined with "|" so whole rows compare as strings.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using _900VB6LIKEMODULES;
using telmerel;
using Xunit;
using static AppTests.Ui;

namespace AppTests
{
    // The report views opened from their menu entries' condition windows, and their F1 outputs (preview, CSV, Excel),
    // on customers 86xx of courses 86-87 (first delivery course slot) with contracts over May 2026, bills of April.
    public class ReportViewTests : IDisposable
    {
        readonly _020_db db = TestDb.Db;
        /// <summary>
        /// Snapshot of the forms already open, so Dispose closes only forms this test opened.
        /// </summary>
        readonly List<Form> before = Application.OpenForms.Cast<Form>().ToList();
        /// <summary>
        /// A unique directory per instance keeps export files of separate runs apart; Dispose
        /// deletes it recursively.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "reportview" + Guid.NewGuid().ToString("N"))).FullName;
        readonly int slot;

        /// <summary>
        /// In LIKE, "_" matches one character, so '86__' covers codes 8600 to 86ZZ. The cleanup
        /// runs before seeding, so rows left by an earlier run do not duplicate keys, and it runs
        /// again in Dispose.
        /// </summary>
        const string CLEAN = "DELETE FROM Tks WHERE Code LIKE '86__'; DELETE FROM Item WHERE Code LIKE '86__'; DELETE FROM Contract WHERE TksCode LIKE '86__';" +
            "DELETE FROM BillIndex WHERE TksCode LIKE '86__'; DELETE FROM Introduce WHERE Code='86'; DELETE FROM IntroduceSection WHERE Code='86';";

        public ReportViewTests()
        {
            slot = TestDb.DeliverySlot();
            // Column suffix for the delivery course slot: slot 0 writes CourseCode01 and
            // CourseNum01, slot 4 writes CourseCode05.
            string n = (slot + 1).ToString("00");
            // 8603 has KFlag 2 and a KaiyakuDate and counts as cancelled in the introducer
            // summary. 8602 has no phone number, which shows as an empty TEL cell.
            TestDb.Seed(CLEAN + "INSERT INTO Tks (Code,Name,Kana,KFlag,KDate,KaiyakuDate,DMResign,SystemHoliday,SystemAutoKansan,Addr1,Tel,IntroduceSectionCode,IntroduceCode,CourseCode" + n + ",CourseNum" + n + ") VALUES " +
                "('8601','佐々木 花子','ｻｻｷ','1','2026/04/01','','1','3','3','札幌市北区一条','011-222-3333','86','86','86','1')," +
                "('8602','高橋 次郎','ﾀｶﾊｼ','1','2026/04/01','','1','3','3','札幌市南区二条','','86','86','87','1')," +
                "('8603','中村 三子','ﾅｶﾑﾗ','2','2026/04/01','2026/04/30','1','3','3','','','86','86','87','2');" +
                "INSERT INTO Item (Code,Name,ShortName,Tax,HonsuPrn,HaitatsuPrn) VALUES ('8611','幕の内弁当','幕の内','1','1','1'),('8612','減塩弁当','減塩','1','1','1');" +
                "INSERT INTO Introduce (Code,Name,Kana,Tel,`Default`) VALUES ('86','北野 紹介','ｷﾀﾉ','011-999-0000','2');" +
                "INSERT INTO IntroduceSection (Code,Name,Kana,Tel,`Default`) VALUES ('86','北野ケアセンター','ｷﾀﾉ','','2');" +
                "INSERT INTO BillIndex (TksCode,Year,Month,Date1,Date2,HCourseCode,SCourseCode,S0,S1,S2,S3,S4,S5) VALUES " +
                "('8601','2026','4','2026/04/01','2026/04/30','86','','0','0','0','15000','1200','16200')," +
                "('8602','2026','4','2026/04/01','2026/04/30','87','','0','0','0','9000','720','9720');");
            Contracts.Save("8601", Contracts.Line("8611", "2026/05/01", "", 500, 1, Contracts.Daily("1"), "A8601"));   // every day from 05/01
            // Quantity 2 a day at 600, so the delivery sheet shows 2 per day for 8602 and 6 over
            // three days.
            Contracts.Save("8602", Contracts.Line("8612", "2026/05/01", "", 600, 1, Contracts.Daily("2"), "A8602"));
        }

        public void Dispose()
        {
            // ToList copies the set first, because closing a form changes OpenForms while it is
            // being enumerated.
            foreach (Form f in Application.OpenForms.Cast<Form>().Except(before).ToList()) f.Close();
            Directory.Delete(dir, true);
            TestDb.Seed(CLEAN);   // the other classes' lists of all customers and items
        }

        // the menu entry's window (txt* typed, cmb* the n-th choice), F7 on it: the view it opens, read
        TView View<TCond, TView>(int function, params string[] fields) where TCond : Form where TView : Form
        {
            // functionExec opens the condition window; Last takes the most recently opened window
            // of that type.
            db.Fn.functionExec(function, slot);
            var c = Application.OpenForms.OfType<TCond>().Last();
            // fields holds name and value pairs, so i steps by 2.
            for (int i = 0; i < fields.Length; i += 2)
            {
                // Find also searches nested controls, and [0] takes the first match.
                Control x = c.Controls.Find(fields[i], true)[0];
                // Combo values are 1-based in the call: "1" sets SelectedIndex 0.
                if (x is ComboBox) ((ComboBox)x).SelectedIndex = int.Parse(fields[i + 1]) - 1; else x.Text = fields[i + 1];
            }
            Key(c, Keys.F7);
            // Pumps queued window messages so the view that F7 opens exists before it is looked
            // up.
            for (int i = 0; i < 5; i++) Application.DoEvents();
            return Application.OpenForms.OfType<TView>().Last();
        }

        // F1 → F3 CSV出力 / F4 EXCEL出力 on the output menu: the rows of the file written (without trailing empty cells)
        List<string[]> Export<TMenu>(Form view, bool excel) where TMenu : Form
        {
            // A fresh file name on each call lets the CSV and Excel exports of one view sit side
            // by side.
            string path = Path.Combine(dir, Guid.NewGuid().ToString("N") + (excel ? ".xlsx" : ".csv"));
            Ui.Export<TMenu>(view, excel ? Keys.F4 : Keys.F3, path);
            if (!excel)
            {
                var csv = new Csv();
                Assert.True(csv.Load(path));
                // Each row is trimmed so trailing blanks cannot make the CSV and Excel rows
                // differ.
                return csv.LoadData.Select(Trim).ToList();
            }
            using (var wb = new XLWorkbook(path))
            {
                IXLWorksheet ws = wb.Worksheet(1);
                // Reads rows 1 to the last used row. Each row spans columns 1 to the sheet's last
                // used column, so shorter rows carry trailing empty strings, which Trim drops.
                return Enumerable.Range(1, ws.LastRowUsed().RowNumber()).Select(r => Trim(ws.Row(r).Cells(1, ws.LastColumnUsed().ColumnNumber()).Select(c => c.GetString()))).ToList();
            }
        }

        /// <summary>
        /// Drops only trailing empty cells: ["a","","b","",""] becomes ["a","","b"], and inner
        /// blanks stay.
        /// </summary>
        static string[] Trim(IEnumerable<string> row) => row.Reverse().SkipWhile(x => x.Length == 0).Reverse().ToArray();

        // preview, CSV and Excel of a view: each previewed page has ink, the Excel file holds the CSV's rows; the CSV rows
        List<string[]> Outputs<TMenu>(Form view, int pages) where TMenu : Form
        {
            // Preview returns one value per previewed page, so the count must equal pages, for
            // example 2 for the delivery sheet over courses 86 and 87.
            List<int> drawn = Preview<TMenu>(view, Keys.F2);
            Assert.Equal(pages, drawn.Count);
            Assert.All(drawn, p => Assert.True(p > 1000));
            List<string[]> csv = Export<TMenu>(view, false);
            // The same view is exported twice, so equal rows show that the Excel output holds the
            // same cells as the CSV once trailing blanks are trimmed.
            Assert.Equal(csv, Export<TMenu>(view, true));
            return csv;
        }

        /// <summary>
        /// Empty cells show as adjacent bars, as in "8602|高橋 次郎|札幌市南区二条||減塩弁当".
        /// </summary>
        static string Row(IEnumerable<string> r) => string.Join("|", r);

        [Fact]
        public void DeliverySheet_OutputsItsRows_AndF5ListsItsCustomers()
        {
            var v = View<wndMontiorDelivery, wndMonitorDeliveryView>(_000_qdeli.MC_Delivery, "txtStartDate", "2026/05/11", "txtDays", "3", "txtCourse1", "86", "txtCourse2", "87");
            List<string[]> csv = Outputs<wndMonitorDeliveriOutputSel>(v, 2);   // a page per course
            Assert.Equal("得意先コード|得意先名|住所|TEL|商品名", Row(csv[0].Take(5)));
            // The cells after 商品名 are the quantities for the three days from 05/11 and then their
            // total: 1+1+1 = 3 for 8601.
            Assert.Contains("8601|佐々木 花子|札幌市北区一条|011-222-3333|幕の内弁当|1|1|1|3", csv.Select(Row));
            Assert.Contains("8602|高橋 次郎|札幌市南区二条||減塩弁当|2|2|2|6", csv.Select(Row));

            // While the using block is active, the output menu that F1 opens gets F5, which opens
            // the customer list; column 1 of its rows holds the customer code.
            using (StandIn.OnWindow<wndMonitorDeliveriOutputSel>(f => Key(f, Keys.F5))) Key(v, Keys.F1);   // the course range's customers
            // 8603 is listed although cancelled; its course 87 lies inside the range.
            Assert.Equal(new[] { "8601", "8602", "8603" }, Rows(Application.OpenForms.OfType<wndTksDMListView>().Last(), 1).Select(x => x[1]));

            Find<ListView>(v, "listView1").SelectedIndices.Add(Rows(v).ToList().FindIndex(x => x.All(c => c.Length == 0)));   // a blank row between the rows
            Key(v, Keys.F7);   // opens no customer
            Assert.Empty(Application.OpenForms.OfType<wndTks>());
        }

        [Fact]
        public void DeliverySheet_OverAWeek_IsTheLandscapeCalendar()
        {
            // Ten days is more than a week, and the range 86 to 86 leaves only 8601, so one page.
            var v = View<wndMontiorDelivery, wndMonitorDeliveryView>(_000_qdeli.MC_Delivery, "txtStartDate", "2026/05/11", "txtDays", "10", "txtCourse1", "86", "txtCourse2", "86");
            PrintDocument previewed = null;
            Assert.True(Assert.Single(Preview<wndMonitorDeliveriOutputSel>(v, Keys.F2, d => previewed = d)) > 1000);
            Assert.True(previewed.DefaultPageSettings.Landscape);   // Mono's preview draws every page upright
            // Ten days of quantity 1, then the total 10.
            Assert.Contains("8601|佐々木 花子|札幌市北区一条|011-222-3333|幕の内弁当|1|1|1|1|1|1|1|1|1|1|10", Export<wndMonitorDeliveriOutputSel>(v, false).Select(Row));
        }

        [Fact]
        public void BillSaleList_OutputsThePerCustomerLines()
        {
            var v = View<wndMonitorBillSaleList, wndMonitorBillSaleListView>(_000_qdeli.M_URIAGEHOKOKUSHO, "txtYear1", "2026", "txtMonth1", "4", "txtYear2", "2026", "txtMonth2", "4",
                "cmbMeisai", "1", "txtHCourse1", "86", "txtHCourse2", "87");
            // 売上金額 and 税込売上額 are S3 and S5 of each customer's April BillIndex row. The total row
            // sums them, 15000 + 9000 = 24000 and 16200 + 9720 = 25920. With 仕入金額 0 the 粗利益 equals
            // the sales and the rate is 100.00.
            Assert.Equal(new[] {
                "年|月|年月度|得意先コード|得意先名|件数|本数|前回請求額|入金額|繰越額|売上金額|税込売上額|仕入金額|粗利益|粗利率(%)",
                "2026|4|26年04月度|8601|佐々木 花子|1|0|0|0|0|15000|16200|0|15000|100.00",
                "2026|4|26年04月度|8602|高橋 次郎|1|0|0|0|0|9000|9720|0|9000|100.00",
                "2026|4|26年04月度||** 計 **|2|0|0|0|0|24000|25920|0|24000|100.00" }, Outputs<wndOutputPrnSel2>(v, 1).Take(4).Select(Row));
        }

        [Fact]
        public void ItemSaleList_OutputsTheItemsPerCustomer()
        {
            var v = View<wndMonitorItemSaleList, wndMonitorItemSaleListView>(_000_qdeli.M_SYOUHINHAISYOKU_PAPER, "txtStartDate", "2026/05/11", "txtEndDate", "2026/05/12",
                "txtCourse1", "86", "txtCourse2", "87", "cmbMeisai", "1");
            // Over 05/11 and 05/12, 8601 takes 1 a day at 500, giving 2 and 1,000, and 8602 takes
            // 2 a day at 600, giving 4 and 2,400. The tax-inclusive figures are 8 % higher: 1,000
            // becomes 1,080.
            Assert.Equal(new[] {
                "商品コード|商品名|得意先コード|得意先名|本数|売上金額|税込売上額|仕入金額|粗利益|粗利率(%)",
                "8611|幕の内弁当|8601|佐々木 花子|2|1,000|1,080|0|1,000|100.00",
                "|[8611]幕の内弁当||【 1 件】|2|1,000|1,080|0|1,000|100.00",
                "8612|減塩弁当|8602|高橋 次郎|4|2,400|2,592|0|2,400|100.00",
                "|[8612]減塩弁当||【 1 件】|4|2,400|2,592|0|2,400|100.00",
                "|** 合計 **||【 2 件】|6|3,400|3,672|0|3,400|100.00" }, Outputs<wndOutputPrnSel2>(v, 1).Select(Row));
        }

        [Fact]
        public void ContractList_OutputsTheContractsByCourse()
        {
            var v = View<wndMonitorContructList, wndMonitorContructListView>(_000_qdeli.M_SYOHINHAISYOKU_ITIRAN, "txtStartDate", "2026/05/11", "txtEndDate", "2026/05/12",
                "txtCourse1", "86", "txtCourse2", "87");
            // The contracts are grouped under a "<< [course] >>" row per course, which is why two
            // pages are expected.
            Assert.Equal(new[] {
                "順路No|得意先コード|得意先名|商品コード|商品名|契約日|契約パターン|単価",
                "||<< [86] >>",
                "1|8601|佐々木 花子|8611|幕の内弁当|2026/05/01|毎週 日1,月1,火1,水1,木1,金1,土1|500",
                "||<< [87] >>",
                "1|8602|高橋 次郎|8612|減塩弁当|2026/05/01|毎週 日2,月2,火2,水2,木2,金2,土2|600" }, Outputs<wndOutputPrnSel2>(v, 2).Select(Row));
        }

        [Fact]
        public void ToTheCustomerList_ListsTheViewsCustomers()
        {
            // Opens the customer list from the given view's output menu (F1, then F5) and returns
            // the codes in column 1.
            string[] Listed(Form view)
            {
                using (StandIn.OnWindow<wndOutputPrnSel2>(f => Key(f, Keys.F5))) Key(view, Keys.F1);
                return Rows(Application.OpenForms.OfType<wndTksDMListView>().Last(), 1).Select(x => x[1]).ToArray();
            }
            // one customer in the range: its row and the course header row
            Assert.Equal(new[] { "8601" }, Listed(View<wndMonitorContructList, wndMonitorContructListView>(_000_qdeli.M_SYOHINHAISYOKU_ITIRAN,
                "txtStartDate", "2026/05/11", "txtEndDate", "2026/05/12", "txtCourse1", "86", "txtCourse2", "86")));
            // Both customers have April bills in courses 86 to 87, so both are listed.
            Assert.Equal(new[] { "8601", "8602" }, Listed(View<wndMonitorBillSaleList, wndMonitorBillSaleListView>(_000_qdeli.M_URIAGEHOKOKUSHO,
                "txtYear1", "2026", "txtMonth1", "4", "txtYear2", "2026", "txtMonth2", "4", "cmbMeisai", "1", "txtHCourse1", "86", "txtHCourse2", "87")));
            Assert.Equal(new[] { "8601", "8602" }, Listed(View<wndMonitorItemSaleList, wndMonitorItemSaleListView>(_000_qdeli.M_SYOUHINHAISYOKU_PAPER,
                "txtStartDate", "2026/05/11", "txtEndDate", "2026/05/12", "txtCourse1", "86", "txtCourse2", "87", "cmbMeisai", "1")));
        }

        [Fact]
        public void View_PrintsToThePrinterAfterItsPreviews()
        {
            var v = View<wndMontiorDelivery, wndMonitorDeliveryView>(_000_qdeli.MC_Delivery, "txtStartDate", "2026/05/11", "txtDays", "3", "txtCourse1", "86", "txtCourse2", "86");
            PrintDocument doc = null;
            // The first preview captures the PrintDocument, and a second preview runs on the same
            // view before printing.
            Assert.True(Assert.Single(Preview<wndMonitorDeliveriOutputSel>(v, Keys.F2, d => doc = d)) > 1000);
            Assert.True(Assert.Single(Preview<wndMonitorDeliveriOutputSel>(v, Keys.F2)) > 1000);
            bool? preview = null;
            // Records whether the controller in use when printing starts is a preview one; a null
            // controller counts as not a preview.
            doc.BeginPrint += (s, e) => preview = doc.PrintController?.IsPreview ?? false;
            using (AnswerOk())
            using (StandIn.OnWindow<wndMonitorDeliveriOutputSel>(f => Key(f, Keys.F1)))
                Key(v, Keys.F1);
            // Assert.False on a bool? also fails while it is still null, so BeginPrint must have
            // fired.
            Assert.False(preview);
        }

        [Fact]
        public void ItemRank_OutputsTheItemsInQuantityOrder()
        {
            var v = View<wndMonitorItemRankList, wndMonitorItemRankListView>(_000_qdeli.M_SYOUHINHAISYOKURANK, "txtStartDate", "2026/05/11", "txtEndDate", "2026/05/12",
                "txtCourse1", "86", "txtCourse2", "87", "cmbSort", "2");
            // cmbSort 2 ranks by quantity: 減塩弁当 with 4 comes before 幕の内弁当 with 2. The total row
            // has rank 0 and sums 4+2 = 6 and 2400+1000 = 3400, without thousands separators.
            Assert.Equal(new[] { "順位|商品コード|商品名|本数|売上金額", "1|8612|減塩弁当|4|2400", "2|8611|幕の内弁当|2|1000", "0||** 合計 **|6|3400" },
                Outputs<wndOutputPrnSel>(v, 1).Select(Row));
        }

        [Fact]
        public void IntroducerSummary_OutputsTheCounts_AndF7ListsTheRowsCustomers()
        {
            // This summary opens with no condition window, so messages are pumped and the newest
            // form of its type is taken.
            db.Fn.functionExec(_000_qdeli.F_M_S_SOUKYAKU, slot);
            for (int i = 0; i < 5; i++) Application.DoEvents();
            var v = Application.OpenForms.OfType<wndMonitorIntoroduce>().Last();
            List<string[]> csv = Outputs<wndOutputPrnSel>(v, 1);
            Assert.Equal("紹介元事業所|紹介者|電話番号|総件数|契約中件数|解約中件数", Row(csv[0]));
            Assert.Contains("北野ケアセンター|北野 紹介|011-999-0000|3|2|1", csv.Select(Row));   // 8603 is cancelled

            var lv = (ListView)v.Controls.Find("listView1", true)[0];
            // Selects the row of the seeded introducer section; F7 then lists the customers behind
            // that row.
            lv.SelectedIndices.Add(Rows(v, 1).ToList().FindIndex(x => x[0] == "北野ケアセンター"));
            Key(v, Keys.F7);
            Assert.Equal(new[] { "8601", "8602", "8603" }, Rows(Application.OpenForms.OfType<wndTksDMListView>().Last(), 1).Select(x => x[1]));
        }

        [Fact]
        public void CountTable_WritesCsvAndExcel()
        {
            db.Fn.functionExec(_000_qdeli.M_HAISYOKU_SYUKEI, slot);
            var v = Application.OpenForms.OfType<wndMonitorCount>().Last();
            v.Controls.Find("txtStartDate", true)[0].Text = "2026/05/11";
            v.Controls.Find("txtCourse1", true)[0].Text = "86";
            v.Controls.Find("txtCourse2", true)[0].Text = "87";
            Key(v, Keys.F8);
            bool closed = false, setting = false;
            // The settings handler would record that a settings window opened. The menu handler
            // presses F9 and records whether the menu became hidden.
            using (StandIn.OnWindow<wndOutputPrnSetting_Count>(f => { setting = true; f.Close(); }))
            using (StandIn.OnWindow<wndMonitorCountOutputPrnSel>(f => { Key(f, Keys.F9); closed = !f.Visible; f.Close(); }))
                Key(v, Keys.F1);
            Assert.True(closed && !setting);   // F9 closes the output menu, as its button says
            List<string[]> csv = Export<wndMonitorCountOutputPrnSel>(v, false);
            Assert.Equal(csv, Export<wndMonitorCountOutputPrnSel>(v, true));
            // Skip(1) drops the header. Seven daily columns follow the name, then the total: 1×7 =
            // 7 for 8611, 2×7 = 14 for 8612, and 21 overall.
            Assert.Equal(new[] { "8611|幕の内弁当|1|1|1|1|1|1|1|7", "8612|減塩弁当|2|2|2|2|2|2|2|14", "|** 合計 **|3|3|3|3|3|3|3|21" }, csv.Skip(1).Select(Row));
        }

    }
}
