/*
 * Tests the contract and billing calculations of _008_Calc directly, without windows. Contracts
 * are saved through the Contracts helper as base lines plus change lines tied to them by key, then
 * expanded into per-day delivery lines by Contracts.Calendar and checked day by day. The
 * constructor seeds customers 8801 to 8803 on course 88, items 8811 and 8812, and a holiday set,
 * once per run. Later tests build and cancel bills from those calendars, sum bills per course,
 * read the condition defaults the monitor views use, and check the tax rates and the automatic
 * database dump.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using telmerel;
using Xunit;
using K = telmerel._008_Calc.K_KEIYAKUTEMPTYPE;
using T = telmerel._008_Calc.KEIYAKUDATATYPE;

namespace AppTests
{
    // _008_Calc (contracts, delivery calendar, bills, the bill sales report), _009_Tax and _002_BackUpDb.
    public class CalcTests
    {
        /// <summary>
        /// The shared test database, also used by BillContractTests, so rows persist across classes
        /// within a run.
        /// </summary>
        readonly _020_db db = TestDb.Db;
        _008_Calc Calc => db.Calc;
        /// <summary>
        /// xUnit makes a new instance per test; this static flag keeps the seeding to the first
        /// one.
        /// </summary>
        static bool seeded;

        public CalcTests()
        {
            if (seeded) return;
            seeded = true;
            // customers on course 88: 8801 follows the holidays, 8802 not, 8803 is billed; items 8811 (税率1 added, 100 yen), 8812 (税率2 contained, 200 yen)
            TestDb.Seed("DELETE FROM Tks WHERE Code LIKE '88__'; DELETE FROM Item WHERE Code LIKE '88__'; DELETE FROM BillIndex WHERE TksCode LIKE '88__'; DELETE FROM PaymentSub WHERE TksCode LIKE '88__';" +
                "INSERT INTO Tks (Code,Name,CourseCode01,SystemHoliday,SystemAutoKansan,TaxHasu,TaxCalc,Shimebi,KaisyuMonth,Kaisyu,weeklyPayment,PaymentCode) VALUES " +
                "('8801','暦 一郎','88','2','2','1','1','31','2','10','1','1'),('8802','暦 二郎','88','3','2','1','1','31','2','10','1','1'),('8803','請求 三郎','88','3','2','1','1','31','2','10','1','1');" +
                "INSERT INTO Item (Code,Name,Tanka1,STanka,Tax) VALUES ('8811','牛乳','100','60','1'),('8812','ロングライフ','200','120','4');");
            // The holiday set is stored and synchronised before any test expands a calendar, since
            // 8801 follows these holidays.
            db.Holiday.Put(db.Holiday.Set(1, true, false, false, false, false, false, false, new List<_020_db_Holiday.DATASUB> { db.Holiday.SetSub(1, "2025/01/01") }), null);
            using (var con = db.MySql.Connect()) db.Holiday.Sync(con);
        }

        /// <summary>
        /// Pads a weekly pattern to 35 slots, five weeks of seven days from Sunday; slot
        /// week*7+weekday holds that day's quantity, and missing slots are empty. For example
        /// Pat("", "2") puts 2 on the first week's Monday.
        /// </summary>
        static string[] Pat(params string[] s) => Enumerable.Range(0, 35).Select(i => i < s.Length ? s[i] : "").ToArray();

        /// <summary>
        /// key names the base line so change lines can point at it; p is how many weeks the pattern
        /// spans before it repeats, so 2 means every other week.
        /// </summary>
        static K Base(string key, string item, decimal tanka, string d1, string d2, int p, string[] pd) => Contracts.Line(item, d1, d2, tanka, p, pd, key);

        /// <summary>
        /// A change line carries no item of its own; it points at its base through refKey and
        /// applies type from d1 to d2, an empty d2 leaving it open, with a new price and pattern
        /// when tankaChange is set.
        /// </summary>
        static K Change(string key, T type, string d1, string d2, bool tankaChange = false, decimal tanka = 0, int p = 0, string[] pd = null) =>
            Contracts.Line("", d1, d2, tanka, p, pd, refKey: key, type: type, tankaChange: tankaChange);

        // the delivery lines, without the stored sales
        static List<_008_Calc.K_KEIYAKUSDATATYPE> Calendar(string tks, string d1, string d2, List<_020_db_Sale.DATASUB> sales = null) =>
            Contracts.Calendar(tks, d1, d2, sales ?? new List<_020_db_Sale.DATASUB>());

        // day j of a line as "quantity/kind"
        static string Day(_008_Calc.K_KEIYAKUSDATATYPE l, int j) => l.data[j].ToString("0.##") + "/" + l.edit[j];

        [Fact]
        public void Calendar_WeekdayQuantities_WithHolidayDayOffAndStop()
        {
            // Mon 1, Tue 3, Wed 2, Sat 1; day off 01/06; stopped 01/08-01/09; 01/01 and Sundays are holidays
            Contracts.Save("8801", Base("A", "8811", 100, "2024/12/30", "", 1, Pat("0", "1", "3", "2", "0", "0", "1")),
                Change("A", T.CANCEL, "2025/01/06", "2025/01/06"), Change("A", T.STOP, "2025/01/08", "2025/01/09"));
            // The range 01/01 to 01/12 has 12 days, so data index 0 is Wednesday 01/01.
            var l = Calendar("8801", "2025/01/01", "2025/01/12").Single();

            Assert.Equal("8811", l.itemCode);
            Assert.Equal(12, l.dateCount);
            Assert.Equal("2/CANCEL", Day(l, 0));          // Wed 01/01 holiday: not delivered, quantity kept for 休
            Assert.Equal("1/DELIVERY_CHANGE", Day(l, 3)); // Sat 01/04
            Assert.Equal("1/CANCEL", Day(l, 5));          // Mon 01/06 day-off line
            Assert.Equal("3/DELIVERY_CHANGE", Day(l, 6)); // Tue 01/07
            Assert.Equal("0/STOP", Day(l, 7));            // Wed 01/08 stopped
            // Only 01/04 (1), 01/07 (3) and 01/11 (1) are delivered: 1 + 3 + 1 = 5; the holiday,
            // the day off and the stop add nothing.
            Assert.Equal(5m, l.totalCount());
            Assert.Equal(500m, l.kingaku());
            Assert.Equal("40", l.tax());                  // 8 % added

            // a customer who delivers on holidays gets Wednesday 01/01
            Contracts.Save("8802", Base("A", "8811", 100, "2024/12/30", "", 1, Pat("0", "1", "3", "2", "0", "0", "1")));
            // 8802 has a different SystemHoliday value from 8801, and its 01/01 is delivered with
            // the Wednesday quantity of 2.
            Assert.Equal("2/DELIVERY_CHANGE", Day(Calendar("8802", "2025/01/01", "2025/01/01").Single(), 0));
        }

        [Fact]
        public void Calendar_EveryOtherWeek_AndPriceChangeSplitsTheLine()
        {
            // from Mon 2025/01/06: 1st weeks Monday 2, 2nd weeks Thursday 1; from 01/20 the same at 120 yen
            string[] pd = Pat("", "2", "", "", "", "", "", "", "", "", "", "1", "", "");
            // Slot 1 is the first week's Monday and slot 11 (7 + 4) the second week's Thursday;
            // 01/20 lies two weeks after 01/06, so the 120 yen change starts in a first week.
            Contracts.Save("8802", Base("B", "8811", 100, "2025/01/06", "", 2, pd), Change("B", T.DELIVERY_CHANGE, "2025/01/20", "", true, 120, 2, pd));
            var lines = Calendar("8802", "2025/01/06", "2025/01/26");

            Assert.Equal(new[] { 100m, 120m }, lines.Select(x => x.tanka).ToArray());
            // Each line's deliveries as "day of month:quantity"; the calendar starts on 01/06, so
            // index j is day 6 + j.
            var d = lines.Select(l => string.Join(",", Enumerable.Range(0, l.dateCount).Where(j => l.data[j] != 0).Select(j => (6 + j) + ":" + l.data[j]))).ToArray();
            // Monday 01/06 gets 2 and Thursday 01/16 of the second week gets 1; 01/09, a
            // first-week Thursday, gets nothing.
            Assert.Equal("6:2,16:1", d[0]);
            Assert.Equal("20:2", d[1]);                      // 01/23 is in a first week again
            // 01/20 at 2 x 120 = 240.
            Assert.Equal(240m, lines[1].kingaku());
        }

        [Fact]
        public void Calendar_TempCloseMovesDeliveries_LongVacationSwapsTheItem_SalesAreExtraLines()
        {
            using (var con = db.MySql.Connect())
            {
                // Course 88 is closed on 03/05 and 03/06 with 03/04 as the day the deliveries move
                // to; the long vacation on 03/10 and 03/11 swaps 8811 for 8812 at 2 per 1,
                // delivered on 03/08.
                db.MySql.ExecuteNonQuery(db.TempClose.AddQuery(db.TempClose.Set(0, "88", "臨時休業", "2025/03/05", "2025/03/06", "2025/03/04", "88", "88", "1", "", "", "", "")), con);
                db.LongVacation.Add(db.LongVacation.Set(0, "88", "長期休暇", "2025/03/10", "2025/03/11", "2025/03/08", "88", "88", "", "", "", "",
                    new List<_020_db_LongVacation.DATASUB> { db.LongVacation.SetSub(0, 0, "88", "", "", "", "", "", "8811", "牛乳", "1", "8812", "ロングライフ", "2") }), con);
            }
            // Daily 1 of 8811 from 03/01, so every day of the range starts with 1.
            Contracts.Save("8802", Base("C", "8811", 100, "2025/03/01", "", 1, Pat("1", "1", "1", "1", "1", "1", "1")));
            var sales = new List<_020_db_Sale.DATASUB> { new _020_db_Sale.DATASUB { TksCode = "8802", Date = "2025/03/03", ItemCode = "8812", ItemName = "ロングライフ", Tanka = "200", Suryo = "1", TaxMode = "4" } };
            // The range starts on 03/01, so index j is day j + 1 of March.
            var lines = Calendar("8802", "2025/03/01", "2025/03/12", sales);

            var milk = lines.First(x => x.itemCode == "8811");
            Assert.Equal("3/DELIVERY_CHANGE", Day(milk, 3));   // 03/04: its own 1 + the closed 03/05-06
            Assert.Equal("1/CANCEL", Day(milk, 4));
            Assert.Equal("1/CANCEL", Day(milk, 9));            // 03/10 long vacation
            // The substitute item comes back as its own BASE line, apart from the milk line.
            var swap = lines.Single(x => x.itemCode == "8812" && x.mode == _008_Calc.KEIYAKUDATAMODE.BASE);
            Assert.Equal("4/DELIVERY_CHANGE", Day(swap, 7));   // 03/08: 2 days x 2 per 1
            // The stored sale of 03/03 becomes a RINJI line with its quantity at index 2.
            var sale = lines.Single(x => x.mode == _008_Calc.KEIYAKUDATAMODE.RINJI);
            Assert.Equal(1m, sale.data[2]);
        }

        [Fact]
        public void BillTotal_AddsTaxPerRate()
        {
            Contracts.Save("8802", Base("D", "8811", 100, "2025/02/01", "", 1, Pat("1", "1", "1", "1", "1", "1", "1")),
                Base("E", "8812", 200, "2025/02/01", "", 1, Pat("", "1")));
            var l = Calendar("8802", "2025/02/01", "2025/02/28").ToArray();   // 28 milk, 4 Mondays of the 10 % contained item
            // s3 is the total and s3a and s3b its parts per rate: 28 x 100 = 2800 for the 8 % item
            // and 4 x 200 = 800 for the 10 % item.
            var total = Calc.makeData_getTotalKingaku(l, l.Length, "8802");
            _008_Calc.MTAX tax;
            using (var con = db.MySql.Connect()) tax = Calc.makeData_getTax("8802", "2025/02/28", l, l.Length, con);

            Assert.Equal(3600m, total.s3);
            Assert.Equal(2800m, total.s3a);
            Assert.Equal(800m, total.s3b);
            Assert.Equal(224m, tax.kk1_1);   // 2800 x 8 %
            Assert.Equal(72m, tax.kk2_2);    // 800 x 10 / 110 = 72.7, rounded down
            // Nothing lands in the other rate-and-mode slots.
            Assert.Equal(0m, tax.kk1_2 + tax.kk2_1);
        }

        [Fact]
        public void Bills_MadeOnClosingDays_CarryTheBalanceAfterPayments_AndCanBeCancelled()
        {
            // Daily 1 of 100 yen from 01/01 for 8803, whose closing day is 31.
            Contracts.Save("8803", Base("F", "8811", 100, "2025/01/01", "", 1, Pat("1", "1", "1", "1", "1", "1", "1")));
            // One payment of 2000 on 02/10 falls between the January and the February bill.
            TestDb.Seed("INSERT INTO PaymentSub (refid,Date,TksCode,PaymentClassCode,Kingaku) VALUES (0,'2025/02/10','8803','1','2000');");
            using (var con = db.MySql.Connect())
            {
                var sd = new _008_Calc.K_SEIKYUDATATYPE();
                // A bill is made only on the customer's closing day.
                Assert.False(Calc.seikyu_makeData("8803", "2025/01/30", Calc.BillDbList(true, con), ref sd, con));   // not the 31st
                Assert.True(Calc.seikyu_makeData("8803", "2025/01/31", Calc.BillDbList(true, con), ref sd, con));
                Assert.Equal("2025/01/01", sd.date1);
                // 31 days x 100 = 3100.
                Assert.Equal(3100m, sd.s3);
                Assert.Equal(3348m, sd.s5);                      // + 248 tax
                Assert.Equal("2025/02/10", sd.kaisyuBi);
                Assert.True(sd.date.Length > 31);
                // Saving adds the bill to the index, so the next BillDbList sees it and January is
                // refused.
                Assert.True(Calc.seikyu_save(sd, con));
                Assert.False(Calc.seikyu_makeData("8803", "2025/01/31", Calc.BillDbList(con), ref sd, con));    // already billed

                Assert.True(Calc.seikyu_makeData("8803", "2025/02/28", Calc.BillDbList(con), ref sd, con));
                // The February bill starts the day after January's closing date.
                Assert.Equal("2025/02/01", sd.date1);
                // s0 is the previous bill's total, s1 the payments since, and s2 the balance
                // carried: 3348 - 2000 = 1348.
                Assert.Equal(3348m, sd.s0);
                Assert.Equal(2000m, sd.s1);
                Assert.Equal(1348m, sd.s2);
                // The balance plus 28 x 100 = 2800 of new deliveries plus 224 tax.
                Assert.Equal(1348m + 2800m + 224m, sd.s5);
                Assert.True(Calc.seikyu_save(sd, con));

                var index = Calc.BillDbList(con);
                // The last bill before 02/27 is January's.
                Assert.Equal("2025/01/31", Calc.seikyu_getLastDate("8803", "2025/02/27", index, con));
                Assert.Equal(4372m, Calc.seikyu_getSeikyugaku_x("8803", "2025/02/28", index, null, con));
                var last = index.Last(x => x.TksCode == "8803");
                // seikyu_getData rebuilds the stored February bill: one line of 28 deliveries and
                // the same total.
                var back = Calc.seikyu_getData(last, con);
                Assert.Equal(28m, back.mData.Single().totalCount());
                Assert.Equal(4372m, back.s5);
                // Removing the February bill makes January the latest again.
                Assert.True(Calc.seikyu_remove(last, con));
                Assert.Equal("2025/01/31", Calc.seikyu_getLastDate("8803", Calc.BillDbList(con), con));
            }
        }

        [Fact]
        public void BillSaleList_SumsTheBillsPerMonthAndCourse()
        {
            // The fixed ids 8801 and 8802 tie each BillData row to its bill through refid.
            TestDb.Seed("INSERT INTO BillIndex (id,TksCode,Year,Month,Date1,Date2,HCourseCode,S0,S1,S2,S3,S4,S5) VALUES " +
                "(8801,'8801','2019','05','2019/05/01','2019/05/31','88','0','0','0','1000','80','1080'),(8802,'8802','2019','05','2019/05/01','2019/05/31','88','0','0','0','1100','(100)','1100');" +
                "INSERT INTO BillData (refid,TksCode,Suryo,STanka) VALUES (8801,'8801','10','60'),(8802,'8802','5','100');");
            var d = Calc.monitorBillSaleList_conditions("2019/05/20");
            d.sort = 2;
            // Months are passed as yyyymm integers.
            var r = Calc.BillSaleList(201905, 201905, d, null);
            // With sort 2 the rows are keyed by course, so course 88 holds both bills and the
            // count 2.
            var row = r.data.Take(r.datasize).Single(x => x.code == "88");
            Assert.Equal("2", row.kensu);
            Assert.Equal(2000m, row.uri);          // 1000 + (1100 - 100 contained)
            // 1080 + 1100, the two S5 values.
            Assert.Equal(2180m, row.zeikomiUri);
            // Quantity times STanka: 10 x 60 + 5 x 100 = 1100.
            Assert.Equal(1100m, row.shiire);
            // 2000 - 1100.
            Assert.Equal(900m, row.arari());
            Assert.True(r.data.Length >= r.datasize * 2 + 2);   // the view writes its subtotals behind the rows
        }

        [Fact]
        public void ConditionFactories_GiveTheDefaultsTheViewsRead()
        {
            var dl = Calc.monitorDelivery_conditions("2025/01/15");
            Assert.Equal("2025/01/15", dl.startDate);
            Assert.Equal(7, dl.days);
            Assert.Equal(0, dl.tksCodeSize);
            // The rank conditions span the whole month of the given date, 02/01 to 02/28, 28 days.
            var rank = Calc.monitorItemRankList_conditions("2025/02/15");
            Assert.Equal(new[] { "2025/02/01", "2025/02/28" }, new[] { rank.startDate, rank.endDate });
            Assert.Equal(28, rank.days);
            var bs = Calc.monitorBillSaleList_conditions("2025/02/15");
            Assert.Equal(new[] { "2025", "02", "2025", "02" }, new[] { bs.year1, bs.month1, bs.year2, bs.month2 });
            Assert.NotEqual(1, bs.meisai);
            // tksCodeSize covers every customer in the Tks table.
            Assert.Equal(db.Tks.List().Count, bs.tksCodeSize);
            var pw = Calc.paymentMonitorWhere();
            Assert.True(pw.syukin && pw.futo && pw.jisan && pw.furikomi && pw.hikiotoshi && pw.hoka);

            // the views copy these two with "d = dSet" and change the copy
            var sale = Calc.monitorItemSaleList_conditions("2025/01/15");
            // Changing the copy leaves the original alone, which holds only because the conditions
            // type is a struct.
            var copy = sale;
            copy.meisai = 1;
            Assert.NotEqual(1, sale.meisai);

            // every text field the views read with .Length is set
            foreach (object o in new object[] { dl, rank, bs, pw, sale, Calc.monitorContructList_conditions("2025/01/15"), Calc.monitorCount_conditions("2025/01/15"),
                Calc.monitorExtDelivery_conditions("2025/01/15", true, "宅配実績表"), Calc.monitorSale_conditions(_008_Calc.MONITORSALETYPE.MONITOR), Calc.monitorBill_Conditions() })
                foreach (var f in o.GetType().GetFields().Where(x => x.FieldType == typeof(string)))
                    Assert.NotNull(f.GetValue(o));
        }

        [Fact]
        public void Tax_RatesByDate_AndInvoiceMode()
        {
            Assert.Equal(8m, db.Tax.Tax1("2025/01/01"));
            Assert.Equal(10m, db.Tax.Tax2("2025/01/01"));
            Assert.Equal(8m, db.Tax.Tax2("2019/09/30"));   // one rate before 2019/10/01
            // InvoiceMode(bool) gives a setting that Sys.Add stores, and InvoiceMode() reads it
            // back; the test ends with it set back to false.
            db.Sys.Add(db.Tax.InvoiceMode(true));
            Assert.True(db.Tax.InvoiceMode());
            db.Sys.Add(db.Tax.InvoiceMode(false));
            Assert.False(db.Tax.InvoiceMode());
        }

        [Fact]
        public void AutoBackUp_WritesADumpOfTheDatabase()
        {
            string dir = Path.Combine(Path.GetTempPath(), "calcbackup");
            // The directory is removed first so the Single below finds only this run's dump.
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            string old = db.BackUpPath;
            // BackUpPath is swapped for the test directory and put back right after the dump.
            db.BackUpPath = dir;
            // Sets the BACKUP setting to 1 before AutoBackUp runs.
            db.v6._putini(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "BACKUP", "1");
            db.BackUp.AutoBackUp();
            db.BackUpPath = old;

            // The dump is named after the database, an underscore and a suffix.
            string sql = File.ReadAllText(Directory.GetFiles(dir, db.connectdbname + "_*.sql").Single());
            Assert.Contains("CREATE TABLE `Contract`", sql);
            // The dump holds both table definitions and the rows seeded in the constructor.
            Assert.Contains("'暦 一郎'", sql);
        }
    }
}
