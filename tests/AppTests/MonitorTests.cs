/*
 * Drives the monitor and report windows end to end against the shared test database. The
 * constructor wipes every 83xx customer, item, contract, sale and bill row, seeds four customers,
 * three items and one sales slip, and stores contracts through the Contracts helper. Each test
 * then opens a condition window or a list window with the Ui helpers, and checks the grid rows,
 * the conditions record read by reflection, a preview, or an exported CSV. Dispose closes every
 * form opened after construction, so one test's windows never linger into the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using _900VB6LIKEMODULES;
using telmerel;
using Xunit;
using static AppTests.Ui;

namespace AppTests
{
    // The report and monitor windows on customers 83xx of courses 83-85 (first delivery course slot), with
    // contracts stored through _008_Calc.keiyakuData_save and one sales slip, over May 2026.
    public class MonitorTests : IDisposable
    {
        readonly _020_db db = TestDb.Db;
        /// <summary>
        /// Taken at field initialisation, before the constructor or the test opens anything;
        /// Dispose closes only the forms missing from this snapshot.
        /// </summary>
        readonly List<Form> before = Application.OpenForms.Cast<Form>().ToList();
        readonly int slot;

        public MonitorTests()
        {
            // The delivery slot picks which numbered course columns of Tks the seed fills; every
            // list window below gets the same slot.
            slot = TestDb.DeliverySlot();
            // Two-digit column suffix: slot 0 gives "01", so the seed writes CourseCode01 and
            // CourseNum01.
            string n = (slot + 1).ToString("00");
            // Both course bounds under the delivery monitor's key are blanked, so the stored range
            // starts empty whatever a previous run left there.
            db.v6._putini(@"SOFTWARE\MITEBEX\QDELI5\WNDMONTIORDELIVERY", "COURSE1", "");
            db.v6._putini(@"SOFTWARE\MITEBEX\QDELI5\WNDMONTIORDELIVERY", "COURSE2", "");
            // The deletes run first so a rerun starts from the same rows. 8301 and 8302 share
            // course 83 with route numbers 2 and 1, which puts 8302 first in route order. 8303 is
            // KFlag 2 with a cancel date of 05/25 on course 84. 8304 is on course 85 with DMResign
            // 2. The slip sells 3 of item 8313 at 100 to 8304, for 300.
            TestDb.Seed("DELETE FROM Tks WHERE Code LIKE '83__'; DELETE FROM Item WHERE Code LIKE '83__'; DELETE FROM Contract WHERE TksCode LIKE '83__';" +
                "DELETE FROM Sale WHERE TksCode LIKE '83__'; DELETE FROM SaleSub WHERE TksCode LIKE '83__'; DELETE FROM BillIndex WHERE TksCode LIKE '83__'; DELETE FROM PaymentSub WHERE TksCode LIKE '83__';" +
                "INSERT INTO Tks (Code,Name,Kana,KFlag,KDate,KaiyakuDate,BirthYear,BirthMonth,BirthDay,DMResign,SystemHoliday,SystemAutoKansan,Tel,CourseCode" + n + ",CourseNum" + n + ") VALUES " +
                "('8301','青木 一郎','ｱｵｷ','1','2026/05/10','','1950','5','16','1','3','3','011-111-1111','83','2')," +
                "('8302','井上 二郎','ｲﾉｳｴ','1','2026/04/01','','','','','1','3','3','','83','1')," +
                "('8303','上田 三郎','ｳｴﾀﾞ','2','2026/04/01','2026/05/25','','','','1','3','3','','84','1')," +
                "('8304','江藤 四郎','ｴﾄｳ','1','2026/05/02','','','','','2','3','3','','85','1');" +
                "INSERT INTO Item (Code,Name,ShortName,Tax,HonsuPrn,HaitatsuPrn) VALUES ('8311','日替弁当','日替','1','1','1'),('8312','健康弁当','健康','1','1','1'),('8313','お茶','茶','1','2','1');" +
                "INSERT INTO Sale (id,Code,Date,TksCode) VALUES (8301,'8301','2026/05/12','8304');" +
                "INSERT INTO SaleSub (refid,Code,Date,TksCode,ItemCode,ItemName,TaxMode,Tanka,Suryo,Kingaku) VALUES (8301,'8301','2026/05/12','8304','8313','お茶','1','100','3','300');");
            // 8301 takes one 8311 a day at 500 from 05/10 with no end date.
            Contracts.Save("8301", Contracts.Line("8311", "2026/05/10", "", 500, 1, Contracts.Daily("1"), "A8301"));
            // 8302 takes two 8312 a day at 600 from 04/01. The STOP line, tied to the first line
            // by its key, pauses it for 05/15-05/20, six days.
            Contracts.Save("8302", Contracts.Line("8312", "2026/04/01", "", 600, 1, Contracts.Daily("2"), "A8302"),
                Contracts.Line("", "2026/05/15", "2026/05/20", 0, 1, Contracts.Daily(""), refKey: "A8302", type: _008_Calc.KEIYAKUDATATYPE.STOP));
            // 8303's contract ends on 05/25, the same day as its cancel date in Tks.
            Contracts.Save("8303", Contracts.Line("8311", "2026/04/01", "2026/05/25", 500, 1, Contracts.Daily("1"), "A8303"));
        }

        public void Dispose()
        {
            // ToList copies the set first, because closing a form changes OpenForms while it is
            // being enumerated.
            foreach (Form f in Application.OpenForms.Cast<Form>().Except(before).ToList()) f.Close();
        }

        /// <summary>
        /// DoEvents lets a window opened by the last key press register in OpenForms; Last then
        /// takes the newest one of that type and throws if there is none.
        /// </summary>
        static T Last<T>() where T : Form { Application.DoEvents(); return Application.OpenForms.OfType<T>().Last(); }
        /// <summary>
        /// The search includes nested controls; [0] throws if no control has that name.
        /// </summary>
        static string Text(Form f, string name) => f.Controls.Find(name, true)[0].Text;
        /// <summary>
        /// Reads the view's private dSet field, the conditions record that the view was built from.
        /// </summary>
        static T Record<T>(Form view) => (T)view.GetType().GetField("dSet", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);

        // F1 → the output menu's choice → CSV file: its lines
        static string[] Csv<TMenu>(Form w, Keys choice) where TMenu : Form
        {
            // A GUID per call keeps two exports from colliding in the temp folder.
            string path = Path.Combine(Path.GetTempPath(), "monitor" + Guid.NewGuid().ToString("N") + ".csv");
            Export<TMenu>(w, choice, path);
            // The export is read as code page 932 (Shift_JIS), so the Japanese headers compare
            // equal.
            string[] lines = File.ReadAllLines(path, Encoding.GetEncoding(932));
            File.Delete(path);
            return lines;
        }

        [Fact]
        public void ConditionWindows_OpenTheirViewWithF7_AndTheViewsF8BringsTheRecordBack()
        {
            // The condition window starts with conditions for 05/10; F7 must close it and open its
            // view.
            var d = Open(new wndMontiorDelivery(-1, db.Calc.monitorDelivery_conditions("2026/05/10"), db));
            Type(d, "txtCourse1", "83");
            Type(d, "txtCourse2", "84");
            Type(d, "txtDays", "3");
            Type(d, "txtMaker", "9");
            Key(d, Keys.F7);
            Assert.True(d.IsDisposed);
            var dv = Last<wndMonitorDeliveryView>();
            var dr = Record<_008_Calc.MONITORDELIVERYCONDITIONS>(dv);
            // tksCode is a larger array and tksCodeSize is the count in use. The range 83-84 gives
            // 8302 (course 83, number 1), then 8301 (83, number 2), then 8303 (84).
            Assert.Equal(new[] { "8302", "8301", "8303" }, dr.tksCode.Take(dr.tksCodeSize));   // route order of the course range
            // The typed day count arrives as the int 3, and the maker code stays a string.
            Assert.Equal(new object[] { "2026/05/10", 3, "9" }, new object[] { dr.startDate, dr.days, dr.makerCode });
            // F8 in a view reopens its condition window filled from the record; the text boxes
            // must show what was typed.
            Key(dv, Keys.F8);
            var d2 = Last<wndMontiorDelivery>();
            Assert.Equal(new[] { "2026/05/10", "3", "83", "84", "9" }, new[] { "txtStartDate", "txtDays", "txtCourse1", "txtCourse2", "txtMaker" }.Select(x => Text(d2, x)));

            var b = Open(new wndMonitorBillSaleList(db.Calc.monitorBillSaleList_conditions("2026/05/10"), db));
            Type(b, "txtMonth1", "4");
            Pick(b, "cmbSort", 2);
            Type(b, "txtSCourse1", "2");
            Key(b, Keys.F7);
            var bv = Last<wndMonitorBillSaleListView>();
            var br = Record<_008_Calc.MONITORBILLSALELISTCONDITIONS>(bv);
            // Month "4" comes back zero-padded as "04", and month2 keeps its 05 default. Combo
            // index 2 becomes sort value 3, which shows as "3:集金コース別" below.
            Assert.Equal(new object[] { "2026", "04", "05", 3, "2" }, new object[] { br.year1, br.month1, br.month2, br.sort, br.sCourse1 });
            Key(bv, Keys.F8);
            var b2 = Last<wndMonitorBillSaleList>();
            Assert.Equal(new[] { "04", "2" }, new[] { Text(b2, "txtMonth1"), Text(b2, "txtSCourse1") });
            Assert.Equal("3:集金コース別", Text(b2, "cmbSort"));

            // Course 84 is the only course bound typed, so 8301 on course 83 falls outside, while
            // 8303 (course 84, item 8311) is listed.
            var c = Open(new wndMonitorContructList(slot, db.Calc.monitorContructList_conditions("2026/05/12"), db));
            Type(c, "txtCourse1", "84");
            Type(c, "txtItem1", "8311");
            Key(c, Keys.F7);
            var cv = Last<wndMonitorContructListView>();
            var cr = Record<_008_Calc.MONITORCONTRUCTLISTCONDITIONS>(cv);
            Assert.Contains("8303", cr.tksCode);
            Assert.DoesNotContain("8301", cr.tksCode);
            Key(cv, Keys.F8);
            Assert.Equal(new[] { "2026/05/12", "84", "8311" }, new[] { "txtStartDate", "txtCourse1", "txtItem1" }.Select(x => Text(Last<wndMonitorContructList>(), x)));

            var r = Open(new wndMonitorItemRankList(slot, db.Calc.monitorItemRankList_conditions("2026/05/12"), db));
            Pick(r, "cmbSort", 1);
            Key(r, Keys.F7);
            var rv = Last<wndMonitorItemRankListView>();
            var rr = Record<_008_Calc.MONITORITEMRANKLISTCONDITIONS>(rv);
            // A condition date of 05/12 turns into the whole month, 05/01-05/31, or 31 days; combo
            // index 1 becomes sort 2.
            Assert.Equal(new object[] { "2026/05/01", "2026/05/31", 31, 2 }, new object[] { rr.startDate, rr.endDate, rr.days, rr.sort });
            Key(rv, Keys.F8);
            Assert.Equal("2:数量順", Text(Last<wndMonitorItemRankList>(), "cmbSort"));

            var s = Open(new wndMonitorItemSaleList(slot, db.Calc.monitorItemSaleList_conditions("2026/05/12"), db));
            Type(s, "txtEndDate", "2026/05/13");
            Key(s, Keys.F7);
            var sv = Last<wndMonitorItemSaleListView>();
            var sr = Record<_008_Calc.MONITORITEMSALELISTCONDITIONS>(sv);
            // 05/12-05/13 counts both ends, so days is 2. With no course range typed, every
            // customer in Tks is listed.
            Assert.Equal(new object[] { "2026/05/12", "2026/05/13", 2, db.Tks.List().Count }, new object[] { sr.startDate, sr.endDate, sr.days, sr.tksCodeSize });
            Key(sv, Keys.F8);
            Assert.Equal("2026/05/13", Text(Last<wndMonitorItemSaleList>(), "txtEndDate"));
        }

        [Fact]
        public void ConditionWindow_KeepsAWrongDate()
        {
            var s = Open(new wndMonitorItemSaleList(slot, db.Calc.monitorItemSaleList_conditions("2026/05/12"), db));
            Type(s, "txtStartDate", "2026/13/01");
            // Views already open are counted first, so the check afterwards only asserts that F7
            // opened none.
            int views = Application.OpenForms.OfType<wndMonitorItemSaleListView>().Count(), messages = 0;
            // CloseMessage counts and dismisses message boxes; a month of 13 must raise exactly
            // one and leave the window open.
            using (CloseMessage(() => messages++)) Key(s, Keys.F7);
            Assert.Equal(1, messages);
            Assert.False(s.IsDisposed);
            Assert.Equal(views, Application.OpenForms.OfType<wndMonitorItemSaleListView>().Count());
        }

        [Fact]
        public void DeliverySheet_ListsTheCourseCustomersInRouteOrder()
        {
            // The range 83-83 on 05/14 covers 8302 and 8301 in route order; 8303 on course 84
            // stays out.
            var d = Open(new wndMontiorDelivery(-1, db.Calc.monitorDelivery_conditions("2026/05/14"), db));
            Type(d, "txtCourse1", "83");
            Type(d, "txtCourse2", "83");
            Key(d, Keys.F7);
            string[][] rows = Rows(Last<wndMonitorDeliveryView>(), 1);
            // Only codes starting with 83 are compared, since other customers on course 83 may
            // exist in the database.
            Assert.Equal(new[] { "8302", "8301" }, rows.Select(x => x[0]).Where(x => x.StartsWith("83")));
            Assert.Contains(rows, x => x[0] == "8301" && x[4] == "日替弁当");
            Assert.DoesNotContain(rows, x => x[0] == "8303");
        }

        [Fact]
        public void ItemSaleView_CountsTheDeliveriesOfTheCourseRange()
        {
            // Course range 83-84 and item range 8311-8312 over all of May.
            var s = Open(new wndMonitorItemSaleList(slot, db.Calc.monitorItemSaleList_conditions("2026/05/01"), db));
            Type(s, "txtEndDate", "2026/05/31");
            Type(s, "txtCourse1", "83");
            Type(s, "txtCourse2", "84");
            Type(s, "txtItem1", "8311");
            Type(s, "txtItem2", "8312");
            Pick(s, "cmbMeisai", 0);
            Key(s, Keys.F7);
            string[][] rows = Rows(Last<wndMonitorItemSaleListView>(), 1);
            // 8301 runs 05/10-05/31, which is 22 days × 1 × 500 = 11,000.
            Assert.Contains(rows, x => x[2] == "8301" && x[4] == "22" && x[5] == "11,000");   // 05/10-05/31
            Assert.Contains(rows, x => x[2] == "8303" && x[4] == "25");                        // until 05/25
            // 31 days less the 6 stopped days is 25, and at 2 a day that is 50.
            Assert.Contains(rows, x => x[2] == "8302" && x[4] == "50");                        // 2 a day, stopped 05/15-05/20
        }

        [Fact]
        public void ItemTksList_ShowsDaysQuantityAndAmount_PrintsAndWritesCsv()
        {
            // The conditions are filled in code and handed straight to the list window, bypassing
            // the condition window.
            var c = db.Calc.monitorItemTksList_conditions("2026/05/01");
            c.course1 = "83";
            c.course2 = "85";
            var w = Open(new wndMonitorItemTksList(slot, c, db));
            string[][] rows = Rows(w, 1);
            Assert.Equal(new[] { "8311", "日替弁当", "8301", "青木 一郎", "22", "22", "11,000" }, rows[0]);
            // Skip(2) drops the item columns and the index filter drops the name; 8303 has 25 days
            // from 05/01 to 05/25, and 25 × 500 = 12,500.
            Assert.Equal(new[] { "8303", "25", "25", "12,500" }, rows[1].Skip(2).Where((x, i) => i != 1));
            // The item subtotal counts 2 customers: 22 + 25 = 47 days and quantity, and 11,000 +
            // 12,500 = 23,500.
            Assert.Equal(new[] { "", "[8311]日替", "", "【 2 件】", "47", "47", "23,500" }, rows[2]);
            Assert.Contains(rows, x => x[0] == "8313" && x[2] == "8304" && x[5] == "3" && x[6] == "300");   // the sales slip
            Assert.Equal("** 合計 **", rows.Last()[1]);

            // Preview returns one value for the F2 output choice, and it must be above zero.
            Assert.True(Preview<wndOutputPrnSel>(w, Keys.F2).Single() > 0);
            // F3 in the output menu writes the CSV: one header line, then one line per grid row,
            // subtotals and total included.
            string[] csv = Csv<wndOutputPrnSel>(w, Keys.F3);
            Assert.Equal("\"商品CD\",\"商品名\",\"ｺｰﾄﾞ\",\"得意先名\",\"日数\",\"数量\",\"金額\"", csv[0]);
            Assert.Equal(rows.Length + 1, csv.Length);

            Type(w, "txtCourse1", "84");   // F8 reads the list again with the conditions shown
            Type(w, "txtCourse2", "84");
            Key(w, Keys.F8);
            // The Length filter drops subtotal and total rows, whose code column is blank.
            Assert.Equal(new[] { "8303" }, Rows(w, 1).Select(x => x[2]).Where(x => x.Length > 0));
        }

        [Fact]
        public void ContractStartAndStop_ListTheLinesOfThePeriod()
        {
            // 8301 is the only contract that starts in May; 8302 and 8303 started on 04/01.
            var c = db.Calc.monitorItemStart_conditions("2026/05/01");
            c.course1 = "83";
            c.course2 = "85";
            string[][] start = Rows(Open(new wndMonitorItemStart(slot, c, db)), 1);
            Assert.Equal(new[] { "8311", "日替弁当", "8301", "青木 一郎", "開始", "2026/05/10", "" }, start[0].Take(7));
            Assert.Equal(3, start.Length);   // the line, its item's subtotal, the total

            var s = db.Calc.monitorContructStop_conditions("2026/05/01");
            s.course1 = "83";
            s.course2 = "85";
            // The stop list holds 8302's pause 05/15-05/20 and 8303's contract end, with that
            // contract's own 04/01-05/25 span.
            string[][] stop = Rows(Open(new wndMonitorContructStop(slot, s, db)), 1);
            Assert.Equal(new[] { "8302|8312|停止|2026/05/15|2026/05/20", "8303|8311|終了|2026/04/01|2026/05/25" },
                stop.Where(x => x[0].Length > 0).Select(x => string.Join("|", x[0], x[2], x[4], x[5], x[6])));

            var g = db.Calc.monitorContructChange_conditions("2026/05/01");
            g.course1 = "83";
            g.course2 = "85";
            string[][] change = Rows(Open(new wndMonitorContructChange(slot, g, db)), 1);
            Assert.Equal(new[] { "8311", "日替弁当", "1", "1", "1", "1", "0" }, change[0]);   // 8303 in force on 05/01, 8301 on 05/31
            Assert.Equal(new[] { "8312", "健康弁当", "1", "0", "1", "1", "0" }, change[1]);
        }

        [Fact]
        public void OtherMonitors_ShowTheirRows()
        {
            // An April bill for 8301 on collection course 83, read by the bill sale list further
            // down.
            TestDb.Seed("INSERT INTO BillIndex (TksCode,Year,Month,Date1,Date2,HCourseCode,S0,S1,S2,S3,S4,S5) VALUES ('8301','2026','4','2026/04/01','2026/04/30','83','0','0','0','5000','400','5400');");
            // Sets the course range 83-85 on any conditions type derived from the range base and
            // returns the same object.
            T Range<T>(T c) where T : _008_Calc.MONITORRANGECONDITIONS { c.course1 = "83"; c.course2 = "85"; return c; }

            string[][] cross = Rows(Open(new wndMonitorItemCrossList(slot, Range(db.Calc.monitorItemCrossList_conditions("2026/05/01")), db)), 1);
            // Columns per course 83, 84, 85: 8311 has 22 on 83 (8301) and 25 on 84 (8303),
            // totalling 47.
            Assert.Equal(new[] { "8311", "日替弁当", "22", "25", "", "47" }, cross[0]);   // courses 83, 84, 85
            // Course 83 totals 22 + 50 (8302's 8312) = 72; course 85 has the slip's 3; 72 + 25 + 3
            // = 100.
            Assert.Equal(new[] { "", "** 合計 **", "72", "25", "3", "100" }, cross.Last());

            string[][] stop = Rows(Open(new wndMonitorItemStop(slot, Range(db.Calc.monitorItemStop_conditions("2026/05/01")), db)), 1);
            Assert.Equal(new[] { "8311|8303|終了", "8312|8302|停止" }, stop.Where(x => x[0].Length > 0).Select(x => x[0] + "|" + x[2] + "|" + x[4]));
            string[][] start = Rows(Open(new wndMonitorContructStart(slot, Range(db.Calc.monitorContructStart_conditions("2026/05/01")), db)), 1);
            Assert.Equal(new[] { "8301|8311|開始" }, start.Where(x => x[0].Length > 0).Select(x => x[0] + "|" + x[2] + "|" + x[4]));

            var cal = db.Calc.monitorCalenderConditions();
            cal.startDate = "2026/05/01";
            cal.endDate = "2026/05/31";
            cal.course1 = "83";
            cal.course2 = "85";
            string[][] week = Rows(Open(new wndMonitorCalender(cal, db)), 1);
            // Weeks start on Sunday 04/26. 05/01 and 05/02 each get 2 × 600 from 8302 plus 500
            // from 8303, giving 1,700 a day and 3,400 for the week.
            Assert.Equal(new[] { "04/26～", "", "", "", "", "", "01日 1,700", "02日 1,700", "3,400" }, week[0]);   // 05/01 is a Friday
            // Month total: 11,000 + 12,500 + 30,000 (50 × 600) + 300 from the slip = 53,800.
            Assert.Equal("53,800", week.Last()[8]);

            var ext = db.Calc.monitorExtDelivery_conditions("2026/05/01", false, "配食実績表");
            ext.course1 = "83";
            ext.course2 = "85";
            var e1 = Open(new wndMontiorExtDelivery(slot, ext, db));
            Assert.Equal("配食実績表", e1.Text);
            // Skip(1) and the index filter drop the first two columns and the name. 8302 has 25
            // days, quantity 50, 50 × 600 = 30,000, and the rows come in route order.
            Assert.Equal(new[] { "8302|25|50|30,000", "8301|22|22|11,000", "8303|25|25|12,500" }, Rows(e1, 1).Where(x => x[1].Length > 0).Select(x => string.Join("|", x.Skip(1).Where((v, i) => i != 1))));
            ext.takuhai = true;
            // With takuhai set, the list shows the sales slip instead: 8304, 1 day, 3 items, 300.
            Assert.Equal(new[] { "8304|1|3|300" }, Rows(Open(new wndMontiorExtDelivery(slot, ext, db)), 1).Where(x => x[1].Length > 0).Select(x => string.Join("|", x.Skip(1).Where((v, i) => i != 1))));

            var sc = db.Calc.monitorSale_conditions(_008_Calc.MONITORSALETYPE.MONITOR);
            sc.date1 = "2026/05/01";
            sc.date2 = "2026/05/31";
            sc.tksCode = "8304";
            var sale = Open(new wndMonitorSale(sc, db));
            Assert.Equal(new[] { "2026/05/12", "8301", "8304", "江藤 四郎", "お茶", "3", "300" }, Rows(sale, 1)[0]);
            ((ListView)sale.Controls.Find("listView1", true)[0]).SelectedIndices.Add(0);
            // F5 on the selected slip must open the sales slip window.
            Key(sale, Keys.F5);
            Assert.NotEmpty(Application.OpenForms.OfType<wndSale2>());

            var bs = db.Calc.monitorBillSaleList2_conditions("2026/04/01");
            bs.hCourse1 = "83";
            bs.hCourse2 = "83";
            // The collection-course range 83-83 picks up the April bill seeded above.
            string[][] bills = Rows(Open(new wndMonitorBillSaleList2(bs, db)), 1);
            Assert.Equal(new[] { "26年04月度", "[83]", "8301", "青木 一郎", "0", "0", "0", "5,000", "400", "5,400" }, bills[0]);

            var a = Open(new wndAs(0, 0, db));
            Type(a, "txtDate1", "2026/04/01");
            Type(a, "txtDate2", "2026/05/31");
            Type(a, "txtBaseDate", "2026/05/31");
            Key(a, Keys.F8);
            // In these rows the last column is the third over the second as a percentage: 1 of 2
            // gives 50.0, 2 of 2 gives 100.0.
            Assert.Equal(new[] { "2026/04|2|1|1|50.0", "2026/05|2|2|0|100.0" }, Rows(a, 1).Where(x => x[0].StartsWith("2026/0")).Select(x => string.Join("|", x)));
        }

        [Fact]
        public void CountTable_CountsItemsPerDay_AndListsTheBirthdays()
        {
            // Seven days from 05/14 to 05/20 on courses 83-84.
            var c = db.Calc.monitorCount_conditions("2026/05/14");
            c.course1 = "83";
            c.course2 = "84";
            var w = Open(new wndMonitorCount(slot, c, db));
            string[][] rows = Rows(w, 1);
            // 8311 has 8301 and 8303 at one each, so 2 a day for 7 days, 14 in all.
            Assert.Equal(new[] { "8311", "日替弁当", "2", "2", "2", "2", "2", "2", "2", "14" }, rows[0]);
            Assert.Equal(new[] { "8312", "健康弁当", "2", "", "", "", "", "", "", "2" }, rows[1]);   // stopped from 05/15
            // Two item rows and one more row; the 05/12 slip item lies outside these dates.
            Assert.Equal(3, rows.Length);

            // F7 in this output menu exports the birthdays: a header and 8301, born 1950/05/16, 76
            // years old on Saturday 05/16.
            string[] birthdays = Csv<wndMonitorCountOutputPrnSel>(w, Keys.F7);
            Assert.Equal(2, birthdays.Length);
            Assert.StartsWith("\"05/16(土)\",\"8301\",\"青木 一郎\",\"76\"", birthdays[1]);
            Assert.True(Preview<wndMonitorCountOutputPrnSel>(w, Keys.F2).Single() > 0);
        }

        [Fact]
        public void CustomerList_FiltersByTheConditions_AddsNarrowsAndTakesAGivenList()
        {
            var where = db.Md.tksdmListWhere();
            // The condition window is opened with the default where record and the start flag.
            var c = Open(new wndTksDMList(where, _010_Module.intTKSDMLISTFlags.INIT_START, db));
            Type(c, "txtCode1", "8301");
            Type(c, "txtCode2", "8309");
            Pick(c, "cmbKFlag", 1);   // 契約中
            Key(c, Keys.F7);
            var v = Last<wndTksDMListView>();
            Assert.Equal(new[] { "8301", "8302" }, Rows(v, 1).Select(x => x[1]));   // 8303 cancelled, 8304 is sent no DM

            // StandIn fills the condition window that F5 opens. F5 adds its result to the list, so
            // 8304 (selected through DM combo index 0) joins it.
            using (StandIn.OnWindow<wndTksDMList>(f => { Type(f, "txtCode1", "8304"); Type(f, "txtCode2", "8304"); Pick(f, "cmbDM", 0); Key(f, Keys.F7); })) Key(v, Keys.F5);
            Assert.Equal(new[] { "8301", "8302", "8304" }, Rows(v, 1).Select(x => x[1]));
            // F6 narrows the list: with the kana bound ｲ, 8301 (ｱｵｷ) drops out, while ｲﾉｳｴ and ｴﾄｳ
            // stay.
            using (StandIn.OnWindow<wndTksDMList>(f => { Type(f, "txtKana1", "ｲ"); Pick(f, "cmbDM", 0); Key(f, Keys.F7); })) Key(v, Keys.F6);
            Assert.Equal(new[] { "8302", "8304" }, Rows(v, 1).Select(x => x[1]));

            // A given code list: the duplicate 8304 shows once, and 8303 is listed even though its
            // contract is cancelled.
            var given = Open(new wndTksDMListView(where, _010_Module.intTKSDMLISTFlags.INIT_START, 1, new[] { "8304", "8303", "8304" }, db));
            Assert.Equal(new[] { "8303", "8304" }, Rows(given, 1).Select(x => x[1]));   // in code order
            Assert.Equal("解約中", Rows(given, 1)[0][11]);
        }

        [Fact]
        public void CustomerList_PrintsLabelsOfTheMarkedRows()
        {
            // The label printer key's INITIALIZE value is set to 1 before the view opens.
            db.v6._putini(@"SOFTWARE\MITEBEX\QDELI5\PRINTER\LABEL", "INITIALIZE", "1");
            var v = Open(new wndTksDMListView(db.Md.tksdmListWhere(), _010_Module.intTKSDMLISTFlags.INIT_START, 1, new[] { "8301", "8302" }, db));
            var lv = (ListView)v.Controls.Find("listView1", true)[0];
            lv.SelectedIndices.Add(1);
            lv.Focus();
            // OnKeyDown is protected, so it is called through reflection; Space on the selected
            // second row marks it with ○.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(lv, new object[] { new KeyEventArgs(Keys.Space) });
            Assert.Equal("○", Rows(v, 1)[1][0]);
            string head = null;
            // StandIn reads the heading of the label print window that F2 opens, then closes it.
            using (StandIn.OnWindow<wndTksDMListOutputLabelPrn>(f => { head = f.Controls["Label1"].Text; f.Close(); })) Key(v, Keys.F2);
            Assert.Equal("1件の宛名ラベル", head);   // the marked row only
        }

        [Fact]
        public void OutstandingList_IsTheLastBillLessThePaymentsAfterIt()
        {
            // 8301's 9,000 payment on 04/20 falls before its bill's period end of 04/30, so only
            // the 2,000 on 05/03 counts: 5,000 - 2,000 = 3,000. 8302's 1,000 bill is fully paid
            // and drops out.
            TestDb.Seed("INSERT INTO BillIndex (TksCode,Year,Month,Date1,Date2,HCourseCode,S5) VALUES ('8301','2026','4','2026/04/01','2026/04/30','83','5000'),('8302','2026','4','2026/04/01','2026/04/30','83','1000');" +
                "INSERT INTO PaymentSub (TksCode,Date,Kingaku) VALUES ('8301','2026/04/20','9000'),('8301','2026/05/03','2000'),('8302','2026/05/04','1000');");
            var b = db.Calc.monitorBill_Conditions();
            b.date = "2026/05/31";
            var w = Open(new wndMonitorBill(b, db));
            string[][] rows = Rows(w, 1).Where(x => x[0].StartsWith("83")).ToArray();
            // Assert.Single fails if 8302 shows up with a zero balance.
            Assert.Equal(new[] { "8301", "青木 一郎", "83", "", "2026/04/30", "5,000", "2,000", "3,000", "2026/05/03" }, Assert.Single(rows));
        }
    }
}
