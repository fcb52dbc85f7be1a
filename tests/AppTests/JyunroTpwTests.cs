using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using _900VB6LIKEMODULES;
using telmerel;
using Xunit;
using static AppTests.Ui;

namespace AppTests
{
    // The TPW route sheet (配達順路表), opened directly (the menu opens it only with the TPW licence) on a
    // delivery course of customers seeded by SQL.
    public class JyunroTpwTests : IDisposable
    {
        const string KEY = @"SOFTWARE\MITEBEX\QDELI5\WNDJYUNRO_TPW";
        readonly _020_db db = TestDb.Db;
        readonly Dictionary<string, object> saved;
        readonly List<Form> opened = new List<Form>();

        public JyunroTpwTests()
        {
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(KEY))
            {
                saved = k.GetValueNames().ToDictionary(n => n, n => k.GetValue(n));
                foreach (string n in new[] { "CHK", "TXT1", "TXT2", "TXT3", "TXT4" }) k.SetValue(n, "");
                k.SetValue("WIDTH", "1200");     // room for 8 rows
                k.SetValue("HEIGHT", "900");
            }
            // the sheet lists the last delivery (配達) course slot
            string n2 = (Enumerable.Range(0, 8).Last(i => db.CourseBase.CourseTypeGet(i) == _020_db_CourseBase.TYPE.HAITATSU) + 1).ToString("00");
            TestDb.Seed("DELETE FROM Tks WHERE Code LIKE '61__'; DELETE FROM BillIndex WHERE TksCode LIKE '61__'; DELETE FROM PaymentSub WHERE TksCode LIKE '61__';" +
                "INSERT INTO Tks (Code,Name,CourseCode" + n2 + ",CourseNum" + n2 + ",HaitatsuMemo1,item1_1,itemname1_1,items1_1) VALUES " +
                "('6102','二番目','61','2','犬に注意','','',''),('6101','一番目','61','1','','','',''),('6103','三番目','61','3','','','','B-3'),('6109','別コース','62','1','','','','');");
        }

        public void Dispose()
        {
            opened.ForEach(f => f.Close());
            Registry.CurrentUser.DeleteSubKeyTree(KEY, false);
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(KEY)) foreach (var v in saved) k.SetValue(v.Key, v.Value);
        }

        wndJyunro_Tpw Open(string course)
        {
            var w = new wndJyunro_Tpw(course, db);
            opened.Add(w);
            w.Show();
            for (int i = 0; i < 5; i++) Application.DoEvents();
            return w;
        }

        static string[] Rows(wndJyunro_Tpw w)
        {
            int n = (int)typeof(wndJyunro_Tpw).GetField("DSize", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(w);
            return w.D.Take(n).Select(x => x.TksCode).ToArray();
        }

        // a control of display row r (row panel Panel(r+2)) or, with r -1, of the form
        static Control At(Form w, int r, string name) => r < 0 ? w.Controls[name] : w.Controls["Panel" + (r + 2)].Controls[name];

        [Fact]
        public void Opened_ShowsTheCourseCustomersInRouteOrder()
        {
            var w = Open("61");
            Assert.Equal(new[] { "6101", "6102", "6103" }, Rows(w));
            Assert.Equal("一番目", At(w, 0, "Label22").Text);       // customer name of row 0
            Assert.Equal("犬に注意", At(w, 1, "TextBox10").Text);    // memo 1 of row 1
            Assert.Equal("B-3", At(w, 2, "Label73").Text);          // 1st delivery bottle No of row 2
            Assert.Equal("", At(w, 3, "Label100").Text);            // customer name of row 3: past the data
            Assert.Equal("61", At(w, -1, "TextBox1").Text);
        }

        [Fact]
        public void F7_ReloadsWithTheFilter()
        {
            var w = Open("61");
            At(w, -1, "TextBox3").Text = "6102";
            At(w, -1, "TextBox4").Text = "6103";
            Assert.Equal("二番目", At(w, -1, "RefTxt3").Text);
            Key(w, Keys.F7);
            Assert.Equal(new[] { "6102", "6103" }, Rows(w));
            Assert.Equal("6103", db.v6._getini(KEY, "TXT4"));

            // no course range: every course, in course order
            At(w, -1, "TextBox1").Text = "";
            At(w, -1, "TextBox2").Text = "";
            At(w, -1, "TextBox3").Text = "6101";
            At(w, -1, "TextBox4").Text = "6109";
            Key(w, Keys.F7);
            Assert.Equal(new[] { "6101", "6102", "6103", "6109" }, Rows(w));
        }

        [Fact]
        public void F5_SavesTheEditedMemoAndBottleNo_IntoTks()
        {
            var w = Open("61");
            At(w, 0, "TextBox5").Text = "門の横";      // memo 1 of row 0
            At(w, 0, "TextBox41").Text = "A-12";     // 1st delivery bottle No of row 0
            Assert.Equal("A-12", At(w, 0, "Label28").Text);
            using (StandIn.OnWindow<wndSxMsgBox>(f => f.Close())) Key(w, Keys.F5);
            Assert.True(Find<Panel>(w, "cmdPanel").Visible);   // the buttons come back after the save

            List<_020_db_Tks.DATA> rows = db.Tks.List();   // the table as it is now
            Assert.Equal("門の横", rows.Single(x => x.Code == "6101").HaitatsuMemo1);
            Assert.Equal("A-12", rows.Single(x => x.Code == "6101").items1_1);
            Assert.Equal("犬に注意", rows.Single(x => x.Code == "6102").HaitatsuMemo1);
            Assert.Equal("門の横", db.Tks.Get("6101").HaitatsuMemo1);

            // a base item code longer than the table holds: the failure shows instead of 登録しました
            At(w, 0, "TextBox7").Text = "12345678901";
            var texts = new List<string>();
            using (AnswerOk(texts)) Key(w, Keys.F5);
            Assert.DoesNotContain("登録しました", Assert.Single(texts));
        }

        [Fact]
        public void BottleBox_TurnsATypedCallCodeIntoTheBottleName()
        {
            TestDb.Seed("DELETE FROM Bottle WHERE Code IN ('6191','6192'); INSERT INTO Bottle (Code,CallCode,Name,D1,D2,Enabled) VALUES ('6191','Q1','ガロン瓶','1','0','1'),('6192','Q2','小瓶','0','0','1');");
            var w = Open("61");
            At(w, 0, "TextBox41").Text = "Q1";       // 1st delivery bottle No of row 0
            At(w, 0, "TextBox47").Text = "Q2";       // 1st collection bottle No of row 0
            Assert.Equal("ガロン瓶-", w.D[0].HCount[0]);   // D1 set: a number follows the name
            Assert.Equal("小瓶", w.D[0].KCount[0]);
            At(w, 0, "TextBox38").Text = "Q1";       // an item box keeps what is typed
            Assert.Equal("Q1", w.D[0].HCode[0]);
        }

        [Fact]
        public void Keys_MoveThroughTheHeader_TheFields_AndTheRows()
        {
            var w = Open("61");
            FieldInfo st = typeof(wndJyunro_Tpw).GetField("St", BindingFlags.Instance | BindingFlags.NonPublic);
            st.SetValue(w, 4);
            Key(w, Keys.Down);
            Assert.Equal(5, st.GetValue(w));                  // row 0, memo 1
            Key(w, Keys.Down | Keys.Shift);
            Assert.Equal(5 + 15, st.GetValue(w));             // the same field of row 1
            Key(w, Keys.Right | Keys.Control);
            Assert.Equal(5 + 15 + 3, st.GetValue(w));         // right on the same line: 1st delivery item
            Key(w, Keys.Up);
            Assert.Equal(5 + 15 + 2, st.GetValue(w));         // previous field: the base item
            Key(w, Keys.Up | Keys.Shift);
            Assert.Equal(5 + 2, st.GetValue(w));
        }

        [Fact]
        public void MoneyBox_ShowsLastBill_Unpaid_AndLastPayment()
        {
            TestDb.Seed("INSERT INTO BillIndex (TksCode,Year,Month,Date1,Date2,S5) VALUES ('6101','2024','1','2024/01/01','2024/01/31','5000');" +
                "INSERT INTO PaymentSub (refid,Date,TksCode,Kingaku) VALUES (0,'2024/01/20','6101','9999'),(0,'2024/02/10','6101','3000');");
            var w = Open("61");
            ((CheckBox)At(w, -1, "CheckBox1")).Checked = true;
            Poll.Until(() => !At(w, -1, "label337").Visible, "the money boxes did not load", 10);
            Assert.False(At(w, -1, "label337").Visible);
            Assert.Equal("5,000", At(w, 0, "Label19").Text);
            Assert.Equal("2,000", At(w, 0, "Label20").Text);   // payments after the bill's closing only
            Assert.Equal("02/10", At(w, 0, "Label21").Text);
            Assert.Equal("1", db.v6._getini(KEY, "CHK"));

            ((CheckBox)At(w, -1, "CheckBox1")).Checked = false;
            Assert.Equal("", At(w, 0, "Label19").Text);
        }

        [Fact]
        public void F1_PrintChoices_DrawTheRouteSheetToAPreview()
        {
            var w = Open("61");
            foreach (Keys choice in new[] { Keys.F2, Keys.F5 })
            {
                List<int> ink = Preview<wndJyunro_Tpw_OutputSel>(w, choice);
                Assert.Single(ink);
                Assert.True(ink[0] > 0);
            }
        }
    }
}
