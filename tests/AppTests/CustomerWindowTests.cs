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
    // Customer ledger, customer search, customer points and the small customer masters, driven through their windows.
    public class CustomerWindowTests
    {
        readonly _020_db db = TestDb.Db;

        // the Tks table as the program reads it
        List<_020_db_Tks.DATA> TksRows()
        {
            using (var con = db.MySql.Connect()) return db.Tks.ListSub(null, con);
        }

        [Fact]
        public void Ledger_StoresNewCustomer_AndItsChanges()
        {
            var w = Open(new wndTks(0, 0, "", "", "", db));
            Type(w, "txtCode", "9001");
            Type(w, "txtName", "株式会社 山田商店");
            Type(w, "txtKana", "ﾔﾏﾀﾞｼｮｳﾃﾝ");
            Type(w, "txtTel", "03-1234-5678");
            Type(w, "txtCourseCode#1", "7");
            Type(w, "txtCourseNum#1", "12");
            Press(w, "button5");

            _020_db_Tks.DATA d = TksRows().Single(x => x.Code == "9001");
            Assert.Equal("0312345678", d.TelNumOnly);
            Assert.Equal("5678", d.TelUnder4);
            Assert.Equal("山田商店", d.ShortName);   // made from the name when left empty
            Assert.Equal("00000007" + "00000012", d.COURSESORTINDEX[1]);
            Assert.Equal(d.id, db.Tks.GetIndex("9001"));
            Assert.Equal("株式会社 山田商店", db.Tks.GetName("9001"));

            Type(w, "txtAddr1", "東京都千代田区");
            Press(w, "button5");
            Assert.Equal("東京都千代田区", TksRows().Single(x => x.Code == "9001").Addr1);
            Assert.Equal(1, TksRows().Count(x => x.Code == "9001"));
            w.Close();

            // the ledger the report views open with F7
            var w2 = Open(new wndTks(1, db.Tks.GetIndex("9001"), "", "", "", db));
            Assert.Equal("東京都千代田区", Find<TextBox>(w2, "txtAddr1").Text);
            w2.Close();
        }

        [Fact]
        public void Ledger_RefusesEmptyAndDuplicateCode()
        {
            var w = Open(new wndTks(0, 0, "", "", "", db));
            Type(w, "txtCode", "9011");
            Type(w, "txtName", "一人目");
            Press(w, "button5");
            int before = TksRows().Count, messages = 0;

            Press(w, "button1");
            Type(w, "txtCode", "");
            CloseMessage(() => messages++);
            Press(w, "button5");
            Type(w, "txtCode", "9011");
            Type(w, "txtName", "二人目");
            CloseMessage(() => messages++);
            Press(w, "button5");

            Assert.Equal(2, messages);
            Assert.Equal(before, TksRows().Count);
            Assert.Equal("一人目", TksRows().Single(x => x.Code == "9011").Name);
            w.Close();
        }

        [Fact]
        public void Ledger_DeletesOnlyBehindThePassword()
        {
            var w = Open(new wndTks(0, 0, "", "", "", db));
            Type(w, "txtCode", "9021");
            Press(w, "button5");

            Answer<wndDeleteChk>("button2");
            Press(w, "button3");
            Assert.Contains(TksRows(), x => x.Code == "9021");

            Password(db.DeletePassword);
            Press(w, "button3");
            Assert.DoesNotContain(TksRows(), x => x.Code == "9021");
            Assert.Equal("", Find<TextBox>(w, "txtName").Text);   // a new customer is shown
            w.Close();
        }

        [Fact]
        public void Search_ReturnsTheChosenCode_WithinTheCourseRange()
        {
            var w = Open(new wndTks(0, 0, "", "", "", db));
            foreach (var c in new[] { new[] { "9031", "ｻｶﾞｼｲﾁ", "3" }, new[] { "9032", "ｻｶﾞｼﾆ", "8" } })
            {
                Press(w, "button1");
                Type(w, "txtCode", c[0]);
                Type(w, "txtKana", c[1]);
                Type(w, "txtCourseCode#0", c[2]);
                Press(w, "button5");
            }
            w.Close();

            var s = new wndTksSearch("ｻｶﾞｼﾆ", true, "", "", "", "", db);
            Answer<wndTksSearch>("button1");
            Assert.Equal(DialogResult.OK, s.ShowDialog());
            Assert.Equal("9032", s.SelectedCode);

            var r = new wndTksSearch("ｻｶﾞｼ", true, "1", "5", "", "", db);
            int listed = -1;
            StandIn.OnWindow<wndTksSearch>(f => { listed = f.Controls.OfType<ListView>().First().Items.Count; ((Button)f.Controls.Find("button1", true)[0]).PerformClick(); });
            Assert.Equal(DialogResult.OK, r.ShowDialog());
            Assert.Equal(1, listed);
            Assert.Equal("9031", r.SelectedCode);
        }

        [Fact]
        public void Points_StoresCustomerPointAndConditions()
        {
            var t = Open(new wndTks(0, 0, "", "", "", db));
            Type(t, "txtCode", "9041");
            Type(t, "txtPointMode", "2");
            Press(t, "button5");
            t.Close();

            const string COMMON = @"SOFTWARE\MITEBEX\QDELI5\COMMON";
            string keep = db.v6._getini(COMMON, "POINT");
            db.v6._putini(COMMON, "POINT", "2");   // the shop's points are off
            try
            {
                var w = Open(new wndTksPoint(db));
                var list = List(w);
                list.Items.Cast<ListViewItem>().Single(i => i.Text == "9041").Selected = true;
                Application.DoEvents();
                Find<CheckBox>(w, "checkBox1").Checked = true;
                Type(w, "textBoxPoint", "150");
                Type(w, "textBox5", "300");   // 加算 金額
                Press(w, "button5");
                w.Close();
                Assert.Equal("2", db.v6._getini(COMMON, "POINT"));   // the save keeps them off
            }
            finally
            {
                db.v6._putini(COMMON, "POINT", keep);
            }

            _020_db_Tks.DATA d = TksRows().Single(x => x.Code == "9041");
            Assert.Equal("2", d.PointMode);   // する (1 would follow the shop setting)
            Assert.Equal("150", d.Point);
            Assert.Equal("300", db.Point.getConditions().addKingaku);
        }

        // The small masters share wndMasterTable: the customer class window for them all.
        [Fact]
        public void Master_AddsListsAndDeletesBehindPassword()
        {
            List<string> Codes()
            {
                using (var con = db.MySql.Connect()) return db.TksClass.ListSub(null, con).Select(x => x.Code).ToList();
            }
            Form w = Open(new wndTksClass(0, 0, db));
            ListView list = List(w);
            Type(w, "Code", "91");
            Type(w, "Name", "TksClassテスト");
            Press(w, "button5");
            Assert.Contains("91", Codes());
            Assert.Contains(list.Items.Cast<ListViewItem>(), i => i.Text == "91");

            int messages = 0;
            Press(w, "button1");
            Type(w, "Code", "91");
            CloseMessage(() => messages++);
            Press(w, "button5");
            Type(w, "Code", "");
            CloseMessage(() => messages++);
            Press(w, "button5");
            Assert.Equal(2, messages);
            Assert.Single(Codes(), c => c == "91");

            list.Items.Cast<ListViewItem>().Single(i => i.Text == "91").Selected = true;
            Application.DoEvents();
            Answer<wndDeleteChk>("button2");
            Press(w, "button3");
            Assert.Contains("91", Codes());
            list.Items.Cast<ListViewItem>().Single(i => i.Text == "91").Selected = true;
            Application.DoEvents();
            Password(db.DeletePassword);
            Press(w, "button3");
            Assert.DoesNotContain("91", Codes());
            w.Close();
        }

        [Fact]
        public void Masters_SeedDefaultsOnlyIntoEmptyTables()
        {
            using (var con = db.MySql.Connect())
            {
                db.TksKeisyo.Initialize(con);
                db.TksClass.Initialize(con);
                Assert.Equal(1, db.TksKeisyo.ListSub(null, con).Count(x => x.Name == "様"));
                Assert.Equal(1, db.TksClass.ListSub(null, con).Count(x => x.Name == "一般"));
            }
            Assert.Equal("様", db.TksKeisyo.GetDefault());
            Assert.Equal("一般", db.TksClass.GetShortNameAsDefaultEmpty(db.TksClass.GetDefaultCode()));
            Assert.Equal("", db.TksClass.GetShortNameAsDefaultEmpty("no such class"));
            // a new customer takes the defaults
            _020_db_Tks.DATA d = db.Tks.Init(null);
            Assert.Equal("様", d.Keisyo);
            Assert.Equal(db.TksClass.GetDefaultCode(), d.TksClassCode1);
        }
    }
}
