/*
 * Checks the item master and its related masters (units, price files, patterns, bottles) both
 * through their windows and through the table classes of the shared test database. The window
 * tests type into named controls, press buttons or keys through the Ui helpers, and then read
 * back. They read from the stored table over a fresh connection and also through the program's
 * lookup methods, such as GetName and GetTanka. The search tests set up a handler with
 * StandIn.OnWindow or Answer before ShowDialog, so the modal window is worked while it is shown.
 * Items, bottles and price files are added directly, either through Add or as seeded SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using _900VB6LIKEMODULES;
using telmerel;
using Xunit;
using static AppTests.Ui;

namespace AppTests
{
    // Items and their masters (units, price files, patterns, bottles), through the windows and the table classes.
    public class ItemTests
    {
        /// <summary>
        /// The first access to TestDb.Db drops and recreates the test database; every later test
        /// shares it.
        /// </summary>
        readonly _020_db db = TestDb.Db;

        /// <summary>
        /// Single throws unless the code is listed exactly once. DoEvents lets the selection
        /// handlers run before the next click.
        /// </summary>
        static void Select(Form f, string code) { List(f).Items.Cast<ListViewItem>().Single(i => i.Text == code).Selected = true; Application.DoEvents(); }

        // the Item table as stored
        List<_020_db_Item.DATA> Items()
        {
            // A new connection reads the stored rows, so the check does not depend on the cached
            // lookups.
            using (var con = db.MySql.Connect()) return db.Item.ListSub(null, con);
        }

        _020_db_Item.DATA NewItem(string code, string name)
        {
            // Starting from InitNew gives every field except Code and Name its new-record value.
            var d = db.Item.InitNew();
            d.Code = code;
            d.Name = name;
            return d;
        }

        [Fact]
        public void Item_AddedThroughWindow_IsListedAndReadByTheProgram()
        {
            var w = Open(new wndItem(0, 0, false, db));
            Press(w, "button1");
            Type(w, "Code", "8101");
            Type(w, "Name", "テスト牛乳 1000ml");
            Type(w, "ShortName", "牛乳");
            Type(w, "UnitCode", "1");
            Type(w, "MakerCode", "3");
            // After the fields are filled in, button5 saves the record; the asserts below check
            // the table, the list and the cached lookups.
            Press(w, "button5");

            Assert.Equal("テスト牛乳 1000ml", Items().Single(x => x.Code == "8101").Name);
            Assert.Contains(List(w).Items.Cast<ListViewItem>(), i => i.Text == "8101");
            Assert.Equal("テスト牛乳 1000ml", db.Item.GetName("8101"));
            Assert.Equal("牛乳", db.Item.GetShortName("8101"));
            Assert.Equal("3", db.Item.GetMaker("8101"));
            // Unit code "1" resolves to 本, the name held for unit 1 in the new database.
            Assert.Equal("本", db.Item.GetUnit("8101"));
            // The stored row id maps back to the code, so index and code lookups agree.
            Assert.Equal("8101", db.Item.GetCodeFromIndex(Items().Single(x => x.Code == "8101").id));

            Type(w, "Name", "テスト牛乳 500ml");
            // Saving again under the same code replaces the name; there is still one 8101 row, as
            // Single shows.
            Press(w, "button5");
            Assert.Equal("テスト牛乳 500ml", Items().Single(x => x.Code == "8101").Name);
            Assert.Equal("テスト牛乳 500ml", db.Item.GetName("8101"));
            w.Close();
        }

        [Fact]
        public void ItemSearch_ReturnsTheChosenCode_BasicColumnOnlyMonthlyItems()
        {
            var m = NewItem("8131", "月極ヨーグルト");
            // Item 8131 has ItemMode "2" and 8132 keeps the InitNew value; the KIHONONLY search
            // below lists only 8131.
            m.ItemMode = "2";
            db.Item.Add(m, null);
            db.Item.Add(NewItem("8132", "ヨーグルト単品"), null);

            var s = new wndItemSearch("ヨーグルト", true, false, wndItemSearch.SEARCHMODE.OTHER, db);
            int listed = -1;
            // The OTHER search lists both items (listed is 2); 8132 is chosen and button1 returns
            // it.
            StandIn.OnWindow<wndItemSearch>(f => { listed = List(f).Items.Count; Select(f, "8132"); ((Button)f.Controls.Find("button1", true)[0]).PerformClick(); });
            Assert.Equal(DialogResult.OK, s.ShowDialog());
            Assert.Equal(2, listed);
            Assert.Equal("8132", s.SelectedCode);

            var k = new wndItemSearch("ヨーグルト", true, false, wndItemSearch.SEARCHMODE.KIHONONLY, db);
            // No Select call here; with 8131 the only listed item, button1 still returns it.
            StandIn.OnWindow<wndItemSearch>(f => { listed = List(f).Items.Count; ((Button)f.Controls.Find("button1", true)[0]).PerformClick(); });
            Assert.Equal(DialogResult.OK, k.ShowDialog());
            Assert.Equal(1, listed);
            Assert.Equal("8131", k.SelectedCode);

            var c = new wndItemSearch("", true, false, wndItemSearch.SEARCHMODE.OTHER, db);
            // button99 closes with Cancel, and SelectedCode stays the empty string.
            Answer<wndItemSearch>("button99");
            Assert.Equal(DialogResult.Cancel, c.ShowDialog());
            Assert.Equal("", c.SelectedCode);
        }

        [Fact]
        public void BottleSearch_ReturnsTheCallCodeOfAnEnabledBottle()
        {
            // Both bottles match the search text, but only the one built with true in the seventh
            // argument is listed.
            TestDb.Seed(db.Bottle.AddQuery(db.Bottle.Set(0, "81", "B81", "テスト瓶", 1, 0, true, "0", "", "0", ""))
                      + db.Bottle.AddQuery(db.Bottle.Set(0, "82", "B82", "テスト瓶(廃止)", 0, 0, false, "0", "", "0", "")));
            var s = new wndBottleSearch("テスト瓶", false, db);
            int listed = -1;
            StandIn.OnWindow<wndBottleSearch>(f => { listed = List(f).Items.Count; ((Button)f.Controls.Find("button1", true)[0]).PerformClick(); });
            Assert.Equal(DialogResult.OK, s.ShowDialog());
            Assert.Equal(1, listed);
            Assert.Equal("B81", s.SelectedCode);
            Assert.Equal("テスト瓶", db.Bottle.GetFromCallCode(s.SelectedCode).Name);
            // An unknown call code gives null rather than an empty record.
            Assert.Null(db.Bottle.GetFromCallCode("B99"));
        }

        [Fact]
        public void Item_PriceFollowsTheCustomersPriceLevelOrPriceFile()
        {
            var i = NewItem("8141", "価格テスト");
            i.Tanka1 = "150";
            i.Tanka3 = "130";
            i.Tax = "3";
            db.Item.Add(i, null);

            var w = Open(new wndItemTanka2(0, 0, db));
            Press(w, "button1");
            Type(w, "Code", "81");
            Type(w, "Name", "特価表");
            var grid = Find<DataGridView>(w, "grid1");
            // F5 is pressed while the cell still holds the typed 99, and price file 81 is saved
            // with that value.
            Stroke(TypeCell(grid, grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "8141").Index, "Tanka", "99"), Keys.F5);   // F5 while the price is being typed
            w.Close();
            Assert.Equal("特価表", db.ItemTanka.GetName("81"));
            Assert.Equal("99", db.ItemTanka.GetTanka("81", "8141"));

            // Each entry holds a customer code, a price level (UriTanka) and a price file code
            // (UriTankaCode).
            foreach (var t in new[] { new[] { "8141", "3", "" }, new[] { "8142", "6", "81" }, new[] { "8143", "6", "82" } })
            {
                _020_db_Tks.DATA c = db.Tks.Init(null);
                c.Code = t[0];
                c.UriTanka = t[1];
                c.UriTankaCode = t[2];
                db.Tks.Add(c, (IWin32Window)null);
            }
            // Customer 8141 has level 3, so the price is Tanka3 (130). Customer 8142 has level 6
            // with file 81, so the price is 99.
            Assert.Equal(130m, db.Item.GetTanka("8141", "8141"));
            Assert.Equal(99m, db.Item.GetTanka("8141", "8142"));
            Assert.Equal(150m, db.Item.GetTanka("8141", "8143"));   // no such price file: price 1
            Assert.Equal(3, db.Item.GetTaxMode("8141"));              // rate 1, tax included: bills mark it (※)
            Assert.False(db.Item.TsukiGime("8141"));
        }

        [Fact]
        public void Unit_AddedAsNoDefault_LeavesTheSeededDefault()
        {
            var w = Open(new wndUnit(0, 0, db));
            Type(w, "Code", "81");
            Type(w, "Name", "Unitテスト");
            // This unit is saved with Default "2"; the assert after the window closes shows that
            // the seeded default 本 is kept.
            Type(w, "Default", "2");
            Press(w, "button5");
            Assert.Contains(List(w).Items.Cast<ListViewItem>(), i => i.Text == "81");
            w.Close();
            Assert.Equal("本", db.Unit.GetDefault());   // the seeded default stays
        }

        [Fact]
        public void Pattern_ConvertedWeeksStartOnSunday_AndAreShownAsText()
        {
            // legacy weekly pattern, Monday first: 月1 水2 日3
            string[] legacy = Enumerable.Repeat("", _020_db_Pattern.DSIZE).ToArray();
            // Monday first: index 0 is Monday (1), index 2 is Wednesday (2) and index 6 is Sunday
            // (3).
            legacy[0] = "1"; legacy[2] = "2"; legacy[6] = "3";
            // Clone keeps the two patterns from sharing one array.
            string[] bymonth = (string[])legacy.Clone();
            using (var con = db.MySql.Connect())
            {
                db.MySql.ExecuteNonQuery(db.Pattern.AddQuery(db.Pattern.Set(0, "81", "週パターン", "", "", "", "", "1", legacy, "2", "0", "", "0", ""))
                                       + db.Pattern.AddQuery(db.Pattern.Set(0, "82", "日付パターン", "", "", "", "", "3", bymonth, "2", "0", "", "0", "")), con);
                db.Pattern.PatternEdit(2, 1, con);
                // Sync reloads the cached patterns, so Get sees the converted rows.
                db.Pattern.Sync(con);
            }
            string[] d = db.Pattern.Get("81").D;
            // Sunday first after conversion: Sunday 3 moves from index 6 to 0, Monday 1 to index
            // 1, and Wednesday 2 to index 3.
            Assert.Equal(new[] { "3", "1", "", "2", "", "", "" }, d.Take(7));
            // With true each day is followed by its quantity; with false only the day names are
            // shown.
            Assert.Equal("毎週 日3,月1,水2", db.Pattern.intoroduceString(1, d, true));
            Assert.Equal("毎週 日,月,水", db.Pattern.intoroduceString(1, d, false));
            // Indexes 0, 2 and 6 of pattern 82 are read as days 1, 3 and 7 of the month.
            Assert.Equal("毎月 1日1,3日2,7日3", db.Pattern.intoroduceString(3, db.Pattern.Get("82").D, true));   // not a weekday pattern: untouched

            var w = Open(new wndPattern(0, 0, db));
            Press(w, "button1");
            Type(w, "Code", "83");
            Type(w, "Name", "隔週月曜");
            Type(w, "P", "2");
            Type(w, "D01", "1");
            Type(w, "D09", "2");
            Press(w, "button5");
            w.Close();
            // Pattern 2 shows both weeks in one text, split by a slash.
            Assert.Equal("隔週 月1/火2", db.Pattern.intoroduceString(2, db.Pattern.Get("83").D, true));
        }
    }
}
