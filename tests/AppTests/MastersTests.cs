/*
 * Checks the code-table masters and the calendars built on them: staff, remarks, payment, sale and
 * delivery classes, courses, holidays, temporary closings, long vacations and route order. The
 * rows are added through the table classes, through windows driven by the Ui helpers, or through
 * seeded SQL. Each test then reads the result back through the program's lookups. The closing and
 * vacation tables are synced by hand before and after the writes. Every test shares the one
 * database from TestDb.Db, so rows added by one test stay for the next.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using telmerel;
using static AppTests.Ui;

namespace AppTests
{
    // Masters (code tables and their windows), delivery holidays / long vacations / temporary closings, route order.
    public class MastersTests
    {
        /// <summary>
        /// Each access returns TestDb.Db; the first one creates the database.
        /// </summary>
        static _020_db Db { get { return TestDb.Db; } }

        [Fact]
        public void StaffAddedInTheWindow_IsListedAndNamedForThePrints_AndTheDefaultIsTheOneSavedLast()
        {
            // Staff 51 is saved as the default (the true argument), and GetDefaultCode confirms it
            // before the window saves another.
            Db.Staff.Add(Db.Staff.Set(0, "51", "旧既定", "", "", true, "1", "", "", "", "", ""), null);
            Assert.Equal("51", Db.Staff.GetDefaultCode());
            using (var w = Open(new wndStaff(0, 0, Db)))
            {
                // The window fills in the Code box itself; the test uses whatever code it offered.
                string code = Find<TextBox>(w, "Code").Text;
                Type(w, "Name", "配達 太郎");
                Type(w, "ShortName", "太郎");
                // Default "1" on the later save moves the default from 51 to this code.
                Type(w, "Default", "1");
                Press(w, "button5");
                Assert.Contains(List(w).Items.Cast<ListViewItem>(), x => x.SubItems[0].Text == code && x.SubItems[1].Text == "配達 太郎");
                Assert.Equal("配達 太郎", Db.Staff.GetName(code));
                Assert.Equal("太郎", Db.Staff.GetShortName(code));
                Assert.True(Db.Staff.EnabledCheck(code));
                Assert.Equal(code, Db.Staff.GetDefaultCode());
            }
        }

        [Fact]
        public void EmptyOrDuplicateCode_IsRefused()
        {
            var d = Db.Tekiyo.Set(0, "", "空", "", "2", "", "", "", "");
            Assert.Equal("コードを入力してください。", Db.Tekiyo.CheckCode(d));
            // A refused record makes Add return null; a stored record gives a non-null result.
            Assert.Null(Db.Tekiyo.Add(d, null));
            d.Code = "71";
            Assert.NotNull(Db.Tekiyo.Add(d, null));
            var d2 = Db.Tekiyo.Set(0, "71", "重複", "", "2", "", "", "", "");
            // A second record under code 71 gets the duplicate message and is not stored, so only
            // one 71 row is left.
            Assert.Contains("既に登録されています", Db.Tekiyo.CheckCode(d2));
            Assert.Null(Db.Tekiyo.Add(d2, null));
            Assert.Single(Db.Tekiyo.List(), x => x.Code == "71");
        }

        [Fact]
        public void NewDatabase_HasDefaultClassesAndCourseSlots()
        {
            // These come from the new database's defaults: payment class 5 has bank setting 5, and
            // the default codes are all "1".
            Assert.Equal("5", Db.PaymentClass.GetBankSetting("5"));                        // 口座振替
            Assert.Equal("1", Db.PaymentClass.GetDefaultCode());
            Assert.Equal("1", Db.PaymentClass.GetDefaultCodeWithOroshi());
            Assert.Equal("売上", Db.SaleClass.GetName("1"));
            Assert.Equal("1", Db.DeliveryClass.GetDefaultCode());
            Assert.Equal(_020_db_CourseBase.TYPE.HAITATSU, Db.CourseBase.CourseTypeGet(0));
            Assert.Equal(_020_db_CourseBase.TYPE.SYUKIN, Db.CourseBase.CourseTypeGet(1));
            // Slot 0 is a delivery course, slot 1 a collection course, and slot 5 has no type.
            Assert.Equal(_020_db_CourseBase.TYPE.NONE, Db.CourseBase.CourseTypeGet(5));
        }

        [Fact]
        public void CourseSearch_ReturnsTheChosenCode()
        {
            // Both courses go into slot 2, which the search window below also uses.
            Db.Course[2].Add(Db.Course[2].Set(0, "12", "北町コース", "", "北町", "", "", "", "", "", "", "2", "", "", "", "", ""), null);
            Db.Course[2].Add(Db.Course[2].Set(0, "13", "南町コース", "", "南町", "", "", "", "", "", "", "2", "", "", "", "", ""), null);
            Assert.Equal("北町", Db.Course[2].GetShortName("12"));
            using (var w = new wndCourseSearch("", true, 2, Db))
            {
                DialogResult r;
                // Searching "南" leaves only course 13 to return. Disposing the handler after
                // ShowDialog stops it from firing on later windows.
                using (StandIn.OnWindow<wndCourseSearch>(f => { Find<TextBox>(f, "textBox1").Text = "南"; Find<Button>(f, "button1").PerformClick(); })) r = w.ShowDialog();
                Assert.Equal(DialogResult.OK, r);
                Assert.Equal("13", w.SelectedCode);
            }
        }

        [Fact]
        public void Holidays_AreWeekdaysAndListedDates()
        {
            // The first true marks Sunday; 2025/01/01 is listed as a separate date.
            var d = Db.Holiday.Set(1, true, false, false, false, false, false, false, new List<_020_db_Holiday.DATASUB> { Db.Holiday.SetSub(1, "2025/01/01") });
            Assert.True(Db.Holiday.Put(d, null));
            // Sync reloads the cache that chk reads.
            using (var con = Db.MySql.Connect()) Db.Holiday.Sync(con);
            Assert.True(Db.Holiday.chk("2025/01/05"));          // Sunday
            Assert.True(Db.Holiday.chk("2025/01/01"));          // listed (Wednesday)
            Assert.False(Db.Holiday.chk("2025/01/02"));
        }

        [Fact]
        public void TempCloseAndLongVacation_CoverTheirPeriodAndCourses()
        {
            using (var con = Db.MySql.Connect()) { Db.TempClose.Sync(con); Db.LongVacation.Sync(con); }   // not in AutoSync: read first
            // The closing covers 2025/08/13 to 08/15 with HDate 08/12 and course bounds "2" to
            // "4". So course 3 on 08/14 is found, while 08/16 and course 5 are not.
            Db.TempClose.Add(Db.TempClose.Set(0, "1", "夏季休業", "2025/08/13", "2025/08/15", "2025/08/12", "2", "4", "1", "", "", "", ""), null);
            var sub = new List<_020_db_LongVacation.DATASUB> { Db.LongVacation.SetSub(0, 0, "", "", "", "", "", "", "10", "牛乳", "1", "20", "ロングライフ牛乳", "1") };
            int id;
            using (var con = Db.MySql.Connect())
            {
                // Add returns the new row id, which is used below to check that the row is
                // removed.
                id = Db.LongVacation.Add(Db.LongVacation.Set(0, "1", "年末年始", "2025/12/29", "2026/01/03", "2025/12/27", "", "", "", "", "", "", sub), con);
                Db.TempClose.Sync(con);
                Db.LongVacation.Sync(con);
            }

            Assert.Equal("2025/08/12", Db.TempClose.Find("2025/08/14", "3").HDate);
            Assert.Null(Db.TempClose.Find("2025/08/16", "3"));
            Assert.Null(Db.TempClose.Find("2025/08/14", "5"));
            var lv = Db.LongVacation.Find("2026/01/01", "99");                   // blank course bounds: every course
            Assert.Equal("20", lv.sub.Single().C2);
            Assert.Equal("2025/12/29", lv.sub.Single().Date1);                   // lines repeat the header

            // Remove returns non-null on success, and the row with that id no longer appears in
            // ListSub.
            Assert.NotNull(Db.LongVacation.Remove(lv, null));
            using (var con = Db.MySql.Connect()) Assert.Empty(Db.LongVacation.ListSub(null, con).Where(x => x.id == id));
        }

        [Fact]
        public void LongVacation_ItemTypedIntoTheNewRow_IsStoredWithItsName()
        {
            // The menu function opens the long vacation window, and Last picks the newest such
            // form.
            Db.Fn.functionExec(_000_qdeli.MC_LongVacation);
            // Seed also reloads the cached tables, so the item name can be found when the code is
            // typed into the grid.
            TestDb.Seed("DELETE FROM Item WHERE Code='8921'; INSERT INTO Item (Code,Name) VALUES ('8921','休暇用牛乳');");
            var w = Application.OpenForms.OfType<wndLongVacation>().Last();
            Type(w, "Code", "89");
            Type(w, "Date1", "2026/08/10");
            Type(w, "Date2", "2026/08/12");
            Type(w, "HDate", "2026/08/08");
            var g = Find<DataGridView>(w, "dataGridView1");
            // Enter in the new row fills in the item name. The quantity is then typed into row 0
            // and saved with F5 while it is still being edited.
            Stroke(TypeCell(g, g.NewRowIndex, "C1", "8921"), Keys.Enter);
            Stroke(TypeCell(g, 0, "I1", "2"), Keys.F5);
            w.Close();
            using (var con = Db.MySql.Connect())
            {
                var l = Db.LongVacation.ListSub(null, con).Single(x => x.Code == "89").sub.Single();
                Assert.Equal(new[] { "8921", "休暇用牛乳", "2" }, new[] { l.C1, l.N1, l.I1 });
            }
        }

        [Fact]
        public void RouteOrder_MovedInTheWindow_IsSavedAndReadBack()
        {
            Db.Course[0].Add(Db.Course[0].Set(0, "7", "東コース", "", "東", "", "", "", "", "", "", "2", "", "", "", "", ""), null);
            // COURSESORT01INDEX is the course code and the route number, each padded to eight
            // digits: course 7 with number 1 gives "0000000700000001".
            TestDb.Seed("INSERT INTO Tks (Code,Name,CourseCode01,CourseNum01,COURSESORT01INDEX) VALUES " +
                "('901','一郎','7','1','0000000700000001'),('902','二郎','7','2','0000000700000002'),('903','三郎','7','3','0000000700000003');");
            using (var w = Open(new wndJyuro(0, Db)))
            {
                // The combo box index is the course's position in the slot 0 list.
                Pick(w, "comboBox2", Db.Course[0].List().FindIndex(x => x.Code == "7"));
                ListView lv = Find<ListView>(w, "listView1");
                Assert.Equal(new[] { "901", "902", "903" }, lv.Items.Cast<ListViewItem>().Select(x => x.SubItems[1].Text));
                lv.Items[2].Selected = true;
                Press(w, "button1");                                                  // 903 up
                using (AnswerOk()) Press(w, "button5");
            }
            // The rows read back in the new order, 901, 903, 902, and their route numbers are
            // renumbered 1 to 3.
            List<_020_db_Tks.DATA> l = Db.Tks.ListSyncCourse(0, "7", null);
            Assert.Equal(new[] { "901", "903", "902" }, l.Select(x => x.Code));
            Assert.Equal(new[] { "1", "2", "3" }, l.Select(x => x.CourseNum[0]));
        }
    }
}
