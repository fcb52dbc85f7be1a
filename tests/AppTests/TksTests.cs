/*
 * Exercises the customer, payment-slip and operation-history stores against the shared test
 * database in TestDb.Db. Most tests create a customer through NewCustomer, then read it back by
 * code or id through the lookup methods. Empty, null or unknown codes must give null, zero, empty
 * strings or false instead of throwing. Some tests change shared state, such as the shop's point
 * setting in the registry, the customer table and Contract rows; the point setting is restored in
 * finally, and the Contract rows are cleared after the customer wipe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using telmerel;
using Xunit;

namespace AppTests
{
    // Customers (_020_db_Tks) as the program stores and reads them, payment slips' lines and sale link (_020_db_Payment),
    // the operation history import (_020_db_Ts2Read).
    public class TksTests
    {
        /// <summary>
        /// A property, so each access gets TestDb.Db as it is at that moment, even after the
        /// database is reopened.
        /// </summary>
        static _020_db Db { get { return TestDb.Db; } }
        const string COMMON = @"SOFTWARE\MITEBEX\QDELI5\COMMON";
        static readonly IWin32Window W = null;   // no owner for the wait windows

        // a new customer as the ledger makes it (Init: defaults and the next code), stored with Add;
        // delivery course 3 no. 12 (slot 1), collection course 5 no. 7 (slot 2)
        static _020_db_Tks.DATA NewCustomer(string name, string tel = "", string class2 = "")
        {
            _020_db_Tks.DATA d = Db.Tks.Init(W);
            d.Name = name;
            d.Tel = tel;
            d.TelNumOnly = Db.v6.getNumStr2(tel);
            d.TksClassCode2 = class2;
            d.CourseCode[0] = "3"; d.CourseNum[0] = "12";
            d.CourseCode[1] = "5"; d.CourseNum[1] = "7";
            // Add returns the stored record, whose id and code the tests use.
            return Db.Tks.Add(d, W);
        }

        static int Count(string table)
        {
            // Opens a connection for each count and closes it on return.
            using (var con = Db.MySql.Connect()) return Db.MySql.RecordCount(table, con);
        }

        [Fact]
        public void Customer_AddedAndChanged_IsReadByCodeAndId_AndRemoved()
        {
            _020_db_Tks.DATA a = NewCustomer("宅配 一郎");
            Assert.True(a.id > 0);
            Assert.Equal(a.id, Db.Tks.GetIndex(a.Code));
            Assert.Equal("宅配 一郎", Db.Tks.GetName(a.Code));
            // NewCode is one above this customer's code: code 41 gives "42".
            Assert.Equal((Db.v6.intValue(a.Code) + 1).ToString(), Db.Tks.NewCode());   // the next customer gets a code not in use

            a.Name = "宅配 次郎";
            a.Addr1 = "東京都千代田区";
            a.Addr2 = "1-2-3";
            // Put writes over the same id; the address reads back as Addr1 followed directly by
            // Addr2.
            Db.Tks.Put(a, W);
            Assert.Equal("宅配 次郎", Db.Tks.Get(a.id, W).Name);
            Assert.Equal("東京都千代田区1-2-3", Db.Tks.GetAddr(a.Code));
            Assert.Equal("宅配 次郎", Db.Tks.List().Single(x => x.Code == a.Code).Name);   // changed, not added again
            // After Sync the lookup by code must still see the change.
            using (var con = Db.MySql.Connect()) Db.Tks.Sync(con);
            Assert.Equal("宅配 次郎", Db.Tks.Get(a.Code).Name);

            // Remove returns the removed record; afterwards the code is disabled and the id lookup
            // gives null.
            Assert.Equal(a.id, Db.Tks.Remove(a.id, W).id);
            Assert.False(Db.Tks.EnabledCheck(a.Code));
            Assert.Null(Db.Tks.Get(a.id, W));
        }

        [Fact]
        public void EmptyOrUnknownCode_FindsNoCustomer()
        {
            // Empty, null and a code no customer holds must all behave as no customer.
            foreach (string c in new[] { "", null, "99999999" })
            {
                Assert.Null(Db.Tks.Get(c));
                Assert.False(Db.Tks.EnabledCheck(c));
                Assert.Equal(0, Db.Tks.GetIndex(c));
                Assert.Equal("", Db.Tks.GetShortName(c));
                Assert.Equal("", Db.Tks.GetCloseDayString(c));
                Assert.False(Db.Tks.Oroshi(c));
                Assert.False(Db.Tks.GetPointMode(c));
                Assert.Equal("", Db.Tks.GetHaitatsuCourse(c, "", _020_db_Tks.HMODE.JYUNRO, null, null));
            }
            // Id 0 names no row, so Remove gives null.
            Assert.Null(Db.Tks.Remove(0, W));
        }

        [Fact]
        public void CustomerLog_IsRead_AndClearedWithTheCustomers()
        {
            _020_db_Tks.DATA a = NewCustomer("履歴 太郎");
            // One log row seeded directly; its refid and code tie it to the customer.
            TestDb.Seed("INSERT INTO TksLog (id,indexstr,refid,refindexstr,code,datetime,type1,type1str,str,refstr,addcl,adddatetime) " +
                "VALUES (1,'00000001'," + a.id + ",'','" + a.Code + "','2024/01/05 10:00:00','2','住所変更','東京都','','0','2024/01/05 10:00:00')");
            using (var con = Db.MySql.Connect())
            {
                using (MySqlDataReader r = new MySqlCommand("SELECT * FROM TksLog", con).ExecuteReader())
                {
                    Assert.True(r.Read());
                    // SetLog maps the reader's current row; one comparison checks refid, code,
                    // type, type text and str.
                    _020_db_Tks.LOG l = Db.Tks.SetLog(r);
                    Assert.Equal(new object[] { a.id, a.Code, "2", "住所変更", "東京都" }, new object[] { l.refid, l.code, l.type, l.typestr, l.str });
                }
                Db.Tks.RemoveAll(con);   // before the legacy import
            }
            Assert.Equal(0, Count("Tks"));
            Assert.Equal(0, Count("TksLog"));
            Assert.Empty(Db.Tks.List());
            // With no customers left, numbering starts again at 1.
            Assert.Equal("1", Db.Tks.NewCode());
            // as the import goes on: the contracts go too, or customers made later under the ids given out again would take them
            TestDb.Seed("DELETE FROM Contract");
        }

        [Fact]
        public void Points_FollowTheCustomer_OrTheShopSetting()
        {
            _020_db_Tks.DATA a = NewCustomer("点数 花子");
            // Shop setting saved so the finally block can put it back.
            string keep = Db.v6._getini(COMMON, "POINT");
            try
            {
                a.Point = "120";
                // Each tuple is PointMode, shop POINT and the expected result: mode 2 gives true,
                // 3 false, and mode 1 follows the shop, true for 1 and false for 2.
                foreach (var t in new[] { Tuple.Create("2", "2", true), Tuple.Create("3", "1", false), Tuple.Create("1", "1", true), Tuple.Create("1", "2", false) })
                {
                    a.PointMode = t.Item1;
                    Db.Tks.Put(a, W);
                    Db.v6._putini(COMMON, "POINT", t.Item2);
                    Assert.Equal(t.Item3, Db.Tks.GetPointMode(a.Code));
                }
                // The balance set before the loop survives every Put.
                Assert.Equal(120, Db.Tks.GetPoint(a.Code));
            }
            finally
            {
                Db.v6._putini(COMMON, "POINT", keep);
            }
        }

        [Fact]
        public void CloseDay_IsPrintedAsTheCustomerListShowsIt()
        {
            _020_db_Tks.DATA a = NewCustomer("締日 三郎");
            // A new customer starts in close-day mode 1.
            Assert.Equal(1, Db.Tks.GetCloseDayMode(a.Code));
            Assert.Equal("末締", Db.Tks.GetCloseDayString(a.Code));   // the shop's close day 31
            // weeklyPayment 3 gives mode 3, whose text lists both close days joined by a comma,
            // with 31 shown as the month-end label.
            a.weeklyPayment = "3";
            a.DoublePaymentCloseDay1 = "15";
            a.DoublePaymentCloseDay2 = "31";
            Db.Tks.Put(a, W);
            Assert.Equal(3, Db.Tks.GetCloseDayMode(a.Code));
            Assert.Equal("15,末締", Db.Tks.GetCloseDayString(a.Code));
        }

        [Fact]
        public void Wholesale_IsTheCustomerOfAClassBilledAsWholesale()
        {
            // Class 90 with Seikyu 2 is the class billed as wholesale.
            _020_db_TksClass.DATA c = Db.TksClass.Init();
            c.Code = "90";
            c.Name = "卸売";
            c.Seikyu = "2";
            Db.TksClass.Add(c, W);
            // w is in class 90; r keeps the default class.
            _020_db_Tks.DATA w = NewCustomer("卸 商店", "", "90"), r = NewCustomer("一般 家庭");

            Assert.True(Db.Tks.Oroshi(w.Code));
            Assert.False(Db.Tks.Oroshi(r.Code));   // 一般 (class 1) bills monthly
            // This overload decides from the class code in its third argument: 90 is wholesale,
            // 91, a class not added here, is not.
            Assert.True(Db.Tks.Oroshi("", "", "90"));
            Assert.False(Db.Tks.Oroshi("1", "", "91"));
        }

        [Fact]
        public void Courses_ComeFromTheBillOfTheDate_OrTheRoute()
        {
            _020_db_Tks.DATA a = NewCustomer("順路 次郎");
            // One bill covering a month, with delivery course 8 no. 4 and collection course 9 no.
            // 2.
            var bills = new List<_008_Calc.DBBILLINDEX> { new _008_Calc.DBBILLINDEX { TksCode = a.Code, Date1 = "2024/01/01", Date2 = "2024/01/31",
                HCourseCode = "8", HCourseCount = "4", SCourseCode = "9", SCourseCount = "2" } };
            _020_db_Tks.HMODE u = _020_db_Tks.HMODE.UNCHECK, j = _020_db_Tks.HMODE.JYUNRO;

            // UNCHECK reads the courses from the bill whose period holds the date, so a date
            // inside it gives 8, 4, 9 and 2.
            Assert.Equal(new[] { "8", "4", "9", "2" }, new[] { Db.Tks.GetHaitatsuCourse(a.Code, "2024/01/15", u, bills, null),
                Db.Tks.GetHaitatsuCourseCount(a.Code, "2024/01/15", u, bills, null), Db.Tks.GetSyukinCourse(a.Code, "2024/01/15", u, bills, null),
                Db.Tks.GetSyukinCourseCount(a.Code, "2024/01/15", u, bills, null) });
            Assert.Equal("8", Db.Tks.GetHaitatsuCourse(a.Code, "", u, bills, null));         // the latest bill
            Assert.Equal("3", Db.Tks.GetHaitatsuCourse(a.Code, "2024/02/10", u, bills, null)); // no bill yet: the current course
            // JYUNRO ignores the bills and gives the courses NewCustomer set, 3, 12, 5 and 7, with
            // or without a date.
            Assert.Equal(new[] { "3", "12", "5", "7" }, new[] { Db.Tks.GetHaitatsuCourse(a.Code, "2024/01/15", j, bills, null),
                Db.Tks.GetHaitatsuCourseCount(a.Code, "", j, bills, null), Db.Tks.GetSyukinCourse(a.Code, "", j, bills, null),
                Db.Tks.GetSyukinCourseCount(a.Code, "", j, bills, null) });
        }

        [Fact]
        public void PaymentSlip_RewritesItsLines_AndKnowsItsSale()
        {
            // Two lines of 1000 and 500; Add stores the slip and returns it with its id.
            _020_db_Payment.DATA p = Db.Payment.Init("2024/03/01", "1");
            p.sub.Add(Db.Payment.SetSub(0, 0, "", "2024/03/01", "1", "", "", "", "", "", "", "", "", "", "", "1", "1000", "", 0, "", ""));
            p.sub.Add(Db.Payment.SetSub(0, 0, "", "2024/03/01", "1", "", "", "", "", "", "", "", "", "", "", "1", "500", "", 0, "", ""));
            p = Db.Payment.Add(p, W);
            Assert.Equal(-1, Db.Payment.GetSaleIndex(p.id));   // entered without a sale: offered for cancelling
            // Dropping the second line and calling Put must leave one PaymentSub row, so Put
            // replaces the lines instead of appending.
            p.sub.RemoveAt(1);
            Db.Payment.Put(p, W);
            using (var con = Db.MySql.Connect())
            {
                Assert.Equal(1L, new MySqlCommand("SELECT COUNT(*) FROM PaymentSub WHERE refid=" + p.id, con).ExecuteScalar());
                // Links sale 77; GetSaleIndex then returns 77, and -1 for id 0.
                Db.Payment.PutSaleId(p.id, 77, con);
            }
            Assert.Equal(77, Db.Payment.GetSaleIndex(p.id));
            Assert.Equal(-1, Db.Payment.GetSaleIndex(0));
        }

        [Fact]
        public void OperationHistory_IsImportedAndCleared()
        {
            // Forty-five values v1 to v45; index 19, the twentieth, is the tkscode.
            string[] v = Enumerable.Range(1, 45).Select(i => "v" + i).ToArray();
            v[19] = "100";   // tkscode
            // Set is reached by reflection with 0 followed by the 45 values; GetMethod by name
            // throws if Set has overloads.
            _020_db_Ts2Read.DATA d = (_020_db_Ts2Read.DATA)typeof(_020_db_Ts2Read).GetMethod("Set").Invoke(Db.Ts2Read, new object[] { 0 }.Concat(v).ToArray());
            using (var con = Db.MySql.Connect())
            {
                Db.Ts2Read.RemoveAll(con);
                // Two insert statements in one command give two rows.
                Db.MySql.ExecuteNonQuery(Db.Ts2Read.AddQuery(d) + Db.Ts2Read.AddQuery(d), con);
                Assert.Equal("100", new MySqlCommand("SELECT tkscode FROM Ts2Read LIMIT 1", con).ExecuteScalar());
                Assert.Equal(2, Db.MySql.RecordCount("Ts2Read", con));
                Db.Ts2Read.RemoveAll(con);
                Assert.Equal(0, Db.MySql.RecordCount("Ts2Read", con));
            }
        }
    }
}
