using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using _900VB6LIKEMODULES;
using telmerel;
using Xunit;
using static AppTests.Ui;

namespace AppTests
{
    // Sales slips (wndSale2) and payments (wndPayment, its menus, the payment lists and the cancel window).
    public class SalesPaymentTests
    {
        readonly _020_db db = TestDb.Db;
        static bool seeded;

        public SalesPaymentTests()
        {
            if (seeded) return;
            seeded = true;
            // customers 7501 credit sale, 7502 cash sale (payment with the sale), 7503-7505 payments, 7506 lines typed in; item 7511 at 150 yen, 10 %
            TestDb.Seed("DELETE FROM Tks WHERE Code LIKE '75__'; DELETE FROM Item WHERE Code LIKE '75__'; DELETE FROM BillIndex WHERE TksCode LIKE '75__';" +
                "INSERT INTO Tks (Code,Name,ShortName,PaymentCode,UriTanka,Oroshi_Genkin,Oroshi_NouhinPrn,Oroshi_Payment,Oroshi_PaymentClassCode) VALUES " +
                "('7501','売上 一郎','一郎','1','1','2','2','2','1'),('7502','現金 二郎','二郎','1','1','1','2','1','3'),('7503','入金 三郎','三郎','1','1','2','2','2','1')," +
                "('7504','取消 四郎','四郎','1','1','2','2','2','1'),('7505','機能 五郎','五郎','1','1','2','2','2','1'),('7506','新行 六郎','六郎','1','1','2','2','2','1');" +
                "INSERT INTO Item (Code,Name,Tanka1,Tax,UnitCode) VALUES ('7511','テスト牛乳','150','2','1');" +
                "INSERT INTO BillIndex (TksCode,Year,Month,Date1,Date2,S5) VALUES ('7503','2026','10','2026/10/01','2026/10/31','5000');");
        }

        static void Line(Form w, params string[] colValue)
        {
            var g = Find<DataGridView>(w, "grid");
            int i = g.Rows.Add();
            for (int j = 0; j < colValue.Length; j += 2) g.Rows[i].Cells[colValue[j]].Value = colValue[j + 1];
        }

        List<_020_db_Payment.DATASUB> Payments(string tks)
        {
            using (var con = db.MySql.Connect()) return db.Payment.ListSub(tks, "", "", con);
        }

        [Fact]
        public void SaleEnteredInTheWindow_IsStored_Listed_AndCountedByTheItemReport()
        {
            var w = Open(new wndSale2(0, 0, "2026/11/05", "7501", db));
            Assert.Equal("2", Find<TextBox>(w, "txtGenkin").Text);   // 掛売, from the customer's wholesale setting
            Line(w, "ItemCode", "7511", "Suryo", "3");
            Press(w, "button5");

            using (var con = db.MySql.Connect())
            {
                _020_db_Sale.DATASUB l = Assert.Single(db.Sale.ListSub("7501", "2026/11/01", "2026/11/30", con));
                Assert.Equal(new[] { "7511", "テスト牛乳", "150", "3", "450", "2", "2026/11/05" }, new[] { l.ItemCode, l.ItemName, l.Tanka, l.Suryo, l.Kingaku, l.TaxMode, l.Date });
                _020_db_Sale.DATA slip = db.Sale.GetSub(l.refid, con);
                Assert.Equal("7501", slip.TksCode);
                Assert.Equal(slip.Code, Find<TextBox>(w, "txtCode").Text);
                Assert.Contains(db.Sale.GetSubList("2026/11/05", "2026/11/05", con), x => x.refid == slip.id);
                Assert.Empty(db.Payment.ListSub("7501", "", "", con));   // 掛売: no payment

                // the item-sale report counts it through _008_Calc.takuhaiCalender, as wndMonitorItemSaleListView calls it
                Assert.Contains(Contracts.Calendar("7501", "2026/11/05", "2026/11/05", db.Sale.GetSubList(con)), x => x.itemCode == "7511" && x.data[0] == 3);
            }
            w.Close();
        }

        [Fact]
        public void CashSale_StoresItsPaymentTiedToTheSale_WhichCannotBeCancelled()
        {
            var w = Open(new wndSale2(0, 0, "2026/11/06", "7502", db));
            Assert.Equal("1", Find<TextBox>(w, "txtGenkin").Text);
            Line(w, "ItemCode", "7511", "Suryo", "2");
            Press(w, "button5");
            w.Close();

            _020_db_Payment.DATASUB p = Assert.Single(Payments("7502"));
            Assert.Equal("330", p.Kingaku);   // 300 + 10 %
            Assert.Equal("3", p.PaymentClassCode);
            using (var con = db.MySql.Connect()) Assert.Equal(db.Sale.ListSub("7502", "", "", con)[0].refid, db.Payment.GetSaleIndex(p.refid));

            var c = Open(new wndPaymentCancel(db));
            Type(c, "txtDate1", "2026/11/01");
            Type(c, "txtDate2", "2026/11/30");
            Type(c, "txtTksCode", "7502");
            Press(c, "button8");
            Assert.Empty(Rows(c));
            c.Close();
        }

        [Fact]
        public void LinesTypedIntoTheNewRow_FillFromTheirCodes_AndFKeysWorkWhileEditing()
        {
            var w = Open(new wndSale2(0, 0, "2026/11/08", "7506", db));
            var g = Find<DataGridView>(w, "grid");
            Stroke(TypeCell(g, g.NewRowIndex, "ItemCode", "7511"), Keys.Enter);
            Assert.Equal("テスト牛乳", g.Rows[0].Cells["ItemName"].Value);
            Stroke(TypeCell(g, 0, "Suryo", "2"), Keys.F5);   // F5 with the quantity still being edited
            using (var con = db.MySql.Connect())
            {
                _020_db_Sale.DATASUB l = Assert.Single(db.Sale.ListSub("7506", "2026/11/08", "2026/11/08", con));
                Assert.Equal(new[] { "テスト牛乳", "150", "2", "300" }, new[] { l.ItemName, l.Tanka, l.Suryo, l.Kingaku });
            }

            // F2 in the new row: the item chosen in the search fills a new line
            g.Focus();
            g.CurrentCell = g.Rows[g.NewRowIndex].Cells["ItemCode"];
            using (StandIn.OnWindow<wndItemSearch>(f => { List(f).Items.Cast<ListViewItem>().First(i => i.Text == "7511").Selected = true; Find<Button>(f, "button1").PerformClick(); }))
                Key(w, Keys.F2);
            Assert.Equal(new[] { "7511", "テスト牛乳" }, new[] { g.Rows[1].Cells["ItemCode"].Value, g.Rows[1].Cells["ItemName"].Value });
            w.Close();

            var p = Open(new wndPayment(0, 0, "2026/11/08", "7506", db));
            g = Find<DataGridView>(p, "grid");
            Stroke(TypeCell(g, g.NewRowIndex, "PaymentClassCode", "1"), Keys.Enter);
            Assert.Equal("集金", g.Rows[0].Cells["PaymentClassName"].Value);
            p.Close();
        }

        [Fact]
        public void Sale_IsRefusedWithoutCustomerOrItem()
        {
            var w = Open(new wndSale2(0, 0, "2026/11/07", "", db));
            int messages = 0;
            Line(w, "ItemCode", "7511", "Suryo", "1");
            CloseMessage(() => messages++);
            Press(w, "button5");
            Type(w, "txtTksCode", "7505");
            Find<DataGridView>(w, "grid").Rows.Clear();
            CloseMessage(() => messages++);
            Press(w, "button5");
            Assert.Equal(2, messages);
            using (var con = db.MySql.Connect()) Assert.Empty(db.Sale.GetSubList("2026/11/07", "2026/11/07", con));
            w.Close();
        }

        [Fact]
        public void PaymentEnteredInTheWindow_LowersTheBalance_AndShowsInTheLists()
        {
            var w = Open(new wndPayment(0, 0, "2026/11/10", "7503", db));
            Assert.Equal(5000m, w.Balance);   // the October bill
            Line(w, "Kingaku", "3000", "Memo", "集金");
            Press(w, "button5");
            Assert.Equal(2000m, w.Balance);
            _020_db_Payment.DATASUB p = Assert.Single(Payments("7503"));
            Assert.Equal(new[] { "2026/11/10", "1", "3000", "集金" }, new[] { p.Date, p.PaymentClassCode, p.Kingaku, p.Memo });   // the customer's class
            Assert.Equal(Find<TextBox>(w, "txtCode").Text, p.Code);
            Func<string, string> index = table => TestDb.Sql("SELECT TKSINDEX FROM " + TestDb.Name + "." + table + " WHERE " + (table == "Payment" ? "id" : "refid") + "=@0", p.refid);
            Assert.Equal(index("Payment"), index("PaymentSub"));   // the line is filed under its slip
            // a line whose memo is longer than the table holds: the update is refused and the stored line stays
            int messages = 0;
            Line(w, "Kingaku", "100", "Memo", new string('長', 101));
            CloseMessage(() => messages++);
            Press(w, "button5");
            Assert.Equal(1, messages);
            Assert.Equal("3000", Assert.Single(Payments("7503")).Kingaku);
            w.Close();

            var where = db.Calc.paymentMonitorWhere();
            where.date1 = "2026/11/01";
            where.date2 = "2026/11/30";
            where.tksCode = "7503";
            var m = Open(new wndPaymentMonitor(where, 0, db));
            Assert.Contains(Rows(m), r => r[0] == "2026/11/10" && r[1] == "7503" && r[4] == "3,000");
            m.Close();

            var l = Open(new wndPaymentList(where, db));
            Assert.Contains(Rows(l), r => r[0].StartsWith("1 ") && r[5] == "5,000" && r[7] == "3,000" && r[8] == "2,000");
            l.Close();

            var cond = db.Calc.paymentClassListConditions();
            cond.date1 = "2026/11/01";
            cond.date2 = "2026/11/30";
            cond.paymentClassCode = "1";
            var k = Open(new wndPaymentClassList(cond, db));
            Assert.Contains(Rows(k), r => r[2] == "7503" && r[4] == "3,000");
            k.Close();
        }

        [Fact]
        public void Payment_IsRefusedWithoutCustomerOrAmount()
        {
            int before = Payments("").Count, messages = 0;
            var w = Open(new wndPayment(0, 0, "2026/11/11", "", db));
            Line(w, "Kingaku", "1000");
            CloseMessage(() => messages++);
            Press(w, "button5");
            Type(w, "txtTksCode", "7505");
            Find<DataGridView>(w, "grid").Rows[0].Cells["Kingaku"].Value = "0";
            CloseMessage(() => messages++);
            Press(w, "button5");
            string slips = TestDb.Sql("SELECT COUNT(*) FROM " + TestDb.Name + ".Payment");
            Find<DataGridView>(w, "grid").Rows[0].Cells["Kingaku"].Value = "1000";
            Find<DataGridView>(w, "grid").Rows[0].Cells["Memo"].Value = new string('長', 101);   // longer than the line's memo holds
            CloseMessage(() => messages++);
            Press(w, "button5");
            Assert.Equal(3, messages);
            Assert.Equal(before, Payments("").Count);
            Assert.Equal(slips, TestDb.Sql("SELECT COUNT(*) FROM " + TestDb.Name + ".Payment"));   // no slip without its line
            w.Close();
        }

        [Fact]
        public void CancelledPayment_ComesBackThroughTheCancelWindow_AndIsRemoved()
        {
            var w = Open(new wndPayment(0, 0, "2026/11/12", "7504", db));
            Line(w, "Kingaku", "1200");
            Press(w, "button5");
            w.Close();
            Assert.Single(Payments("7504"));

            var c = Open(new wndPaymentCancel(db));
            Type(c, "txtDate1", "2026/11/01");
            Type(c, "txtDate2", "2026/11/30");
            Type(c, "txtTksCode", "7504");
            Press(c, "button8");
            string[] r = Assert.Single(Rows(c));
            Assert.Equal(new[] { "", "2026/11/12", "7504", "1,200" }, new[] { r[0], r[1], r[2], r[6] });

            Press(c, "button2");   // mark all
            Password(db.DeletePassword);
            int messages = 0;
            using (CloseMessage(() => messages++)) Press(c, "button3");
            Assert.Empty(Payments("7504"));
            Assert.Empty(Rows(c));
            c.Close();
        }

        [Fact]
        public void ChoiceDialogs_AnswerWithTheChosenFunction()
        {
            var w = Open(new wndPayment(0, 0, "2026/11/13", "7505", db));
            Line(w, "Kingaku", "500");
            Press(w, "button5");
            string first = Find<TextBox>(w, "txtCode").Text;

            // 機能 F3: this slip copied into a new one
            Answer<wndPaymentFunctionSel>("button3");
            Press(w, "button1");
            Assert.NotEqual(first, Find<TextBox>(w, "txtCode").Text);
            Press(w, "button5");
            Assert.Equal(2, Payments("7505").Count(x => x.Kingaku == "500"));

            // 入力選択 F2: barcode entry with the slip's date
            Answer<wndPaymentInputSel>("button2");
            Press(w, "button3");
            wndPaymentBarcode b = Application.OpenForms.OfType<wndPaymentBarcode>().Single();
            Assert.Equal("2026/11/13", Find<TextBox>(b, "txtDate").Text);
            b.Close();

            // 入力選択 F9: nothing chosen, the slip stays
            string shown = Find<TextBox>(w, "txtCode").Text;
            Answer<wndPaymentInputSel>("button99");
            Press(w, "button3");
            Assert.Equal(shown, Find<TextBox>(w, "txtCode").Text);
            w.Close();
        }
    }
}
