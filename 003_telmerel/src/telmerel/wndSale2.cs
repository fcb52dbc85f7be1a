// 売上伝票入力
using System;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace telmerel
{
    /// <summary>
    /// Sales slip entry through _020_db_Sale. A customer fills in its wholesale settings (現金/掛売
    /// Oroshi_Genkin, slip printing Oroshi_NouhinPrn) and staff; an item fills in name, unit, the
    /// customer's price (Item.GetTanka) and tax mode; amount = quantity × price. F5 stores the slip,
    /// prints its delivery slip when 納品書 is 1 (_017_PrintNHS, AUTO) and, for a new 現金 slip of a
    /// customer whose Oroshi_Payment is 1, stores the cash payment with Oroshi_PaymentClassCode tied
    /// to the sale (Payment.PutSaleId). F1 prints the stored slip, F2 searches the customer (the item
    /// in the lines), F3 drops a line, F4 new slip, F6 slip printer settings, F9 close.
    /// </summary>
    public class wndSale2 : wndSlipBase
    {
        _020_db_Sale.DATA cur;
        bool loading = false;

        // mode 1: open the slip with row id (callers pass 0, 0 = a new slip of date (empty: today) and customer tks).
        public wndSale2(int mode, int id, string date, string tks, _020_db db) : this("売上伝票入力", "WNDSALE2", mode, id, date, tks, db) { }

        protected wndSale2(string title, string regName, int mode, int id, string date, string tks, _020_db db) : base(title, regName, db)
        {
            Field("Code", "伝票番号", 8, 8, 100, null).ReadOnly = true;
            Field("Date", "売上日", 320, 8, 110, null);
            Field("HaccyuDate", "受注日", 640, 8, 110, null);
            Field("TksCode", "得意先", 8, 40, 100, db.Tks.GetName).TextChanged += (s, e) => TksDefaults();
            Field("StaffCode", "担当", 8, 72, 100, db.Staff.GetName);
            Field("SaleClassCode", "売上種別", 520, 72, 60, db.SaleClass.GetName);
            Field("Genkin", "取引区分", 8, 104, 40, x => x == "1" ? "現金" : x == "2" ? "掛売" : "(1:現金 2:掛売)");
            Field("PrintOut", "納品書", 520, 104, 40, x => x == "1" ? "発行する" : x == "2" ? "発行しない" : "(1:する 2:しない)");
            Field("Delivery", "直送先", 8, 136, 300, null);
            Field("Memo2", "備考", 520, 136, 390, null);
            Col("ItemCode", "コード", 90, false, false);
            Col("ItemName", "商品名", 260, false, false);
            Col("I", "入数", 60, false, true);
            Col("C", "ケース", 60, false, true);
            Col("Suryo", "数量", 80, false, true);
            Col("Unit", "単位", 60, false, false);
            Col("Tanka", "単価", 100, false, true);
            Col("Kingaku", "金額", 120, true, true);
            Col("TaxMode", "税", 40, false, true);
            grid.CellValueChanged += wndGridEdit.Landed(grid, LineChanged);
            Body(170, 300, 1000, "納品書", "検索", "行削除", "新規", "登録", "プリンタ設定", "", "", "閉じる");
            Shown += (s, e) => ShowData((mode == 1 ? db.Sale.Get(id, this) : null) ?? NewSlip(v6.srTrim(date).Length > 0 ? date : v6.timeToDay(), tks ?? ""));
        }

        _020_db_Sale.DATA NewSlip(string date, string tks)
        {
            _020_db_Sale.DATA d = db.Sale.Init(date, tks);
            _020_db_Tks.DATA t = db.Tks.Get(tks);
            if (t != null)
            {
                d.Genkin = t.Oroshi_Genkin;
                d.PrintOut = t.Oroshi_NouhinPrn;
                d.StaffCode = t.StaffCode;
            }
            return d;
        }

        void TksDefaults()
        {
            if (loading || cur == null || cur.id != 0) return;
            _020_db_Sale.DATA d = NewSlip(cur.Date, v6.srTrim(box["TksCode"].Text));
            box["Genkin"].Text = d.Genkin;
            box["PrintOut"].Text = d.PrintOut;
            if (d.StaffCode.Length > 0) box["StaffCode"].Text = d.StaffCode;
        }

        void ShowData(_020_db_Sale.DATA d)
        {
            loading = true;
            cur = d;
            foreach (string f in box.Keys) box[f].Text = (string)typeof(_020_db_Sale.DATA).GetField(f).GetValue(d);
            grid.Rows.Clear();
            foreach (_020_db_Sale.DATASUB s in d.sub) grid.Rows.Add(s.ItemCode, s.ItemName, s.I, s.C, s.Suryo, s.Unit, s.Tanka, s.Kingaku, s.TaxMode);
            loading = false;
            Text = Text.Split('　')[0] + (d.id == 0 ? "　(新規)" : "");
            ShowInfo();
            box["Date"].Focus();
        }

        void LineChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (loading || e.RowIndex < 0) return;
            DataGridViewRow r = grid.Rows[e.RowIndex];
            string col = grid.Columns[e.ColumnIndex].Name, code = Cell(r, "ItemCode");
            loading = true;
            if (col == "ItemCode" && db.Item.EnabledCheck(code))
            {
                r.Cells["ItemName"].Value = db.Item.GetName(code);
                r.Cells["Unit"].Value = db.Item.GetUnit(code);
                r.Cells["Tanka"].Value = db.Item.GetTanka(code, v6.srTrim(box["TksCode"].Text)).ToString("0.##");
                r.Cells["TaxMode"].Value = db.Item.GetTaxMode(code).ToString();
            }
            if (col == "ItemCode" || col == "Suryo" || col == "Tanka") r.Cells["Kingaku"].Value = (v6.decimalValue(Cell(r, "Suryo")) * v6.decimalValue(Cell(r, "Tanka"))).ToString("0.##");
            loading = false;
            ShowInfo();
        }

        /// <summary>
        /// Amount of the lines and the tax added on it (tax modes 1 / 2 at Tax1 / Tax2 % of the sale
        /// date), rounded once per slip by the customer's TaxHasu (2 up, 3 half up, else down).
        /// </summary>
        decimal[] Total()
        {
            string date = v6.srTrim(box["Date"].Text);
            int hasu = db.Tks.GetTaxHasu(v6.srTrim(box["TksCode"].Text));
            Func<decimal, decimal> round = c => hasu == 2 ? Math.Ceiling(c) : hasu == 3 ? Math.Round(c, 0, MidpointRounding.AwayFromZero) : Math.Floor(c);
            Func<int, decimal> sum = m => Lines().Where(r => v6.intValue(Cell(r, "TaxMode")) == m).Sum(r => v6.decimalValue(Cell(r, "Kingaku")));
            decimal total = Lines().Sum(r => v6.decimalValue(Cell(r, "Kingaku")));
            decimal tax = round(sum(1) * db.Tax.Tax1(date) / 100) + round(sum(2) * db.Tax.Tax2(date) / 100);
            return new[] { total, tax, total + tax };
        }

        void ShowInfo()
        {
            decimal[] t = Total();
            lblInfo.Text = "金額計 " + v6.setNumStringTxt(t[0]) + "円　消費税 " + v6.setNumStringTxt(t[1]) + "円　合計 " + v6.setNumStringTxt(t[2]) + "円";
        }

        /// <summary>
        /// A customer, a date and at least one item are required; lines without an item are dropped.
        /// </summary>
        void Save()
        {
            string tks = v6.srTrim(box["TksCode"].Text), date = v6.srTrim(box["Date"].Text);
            if (!HeaderOk(tks, date, "売上日")) return;
            var sub = Lines().Where(r => Cell(r, "ItemCode").Length > 0).Select(r => new _020_db_Sale.DATASUB
            {
                ItemCode = Cell(r, "ItemCode"), ItemName = Cell(r, "ItemName"), I = Cell(r, "I"), C = Cell(r, "C"), Suryo = Cell(r, "Suryo"), Unit = Cell(r, "Unit"),
                Tanka = Cell(r, "Tanka"), Kingaku = Cell(r, "Kingaku"), TaxMode = Cell(r, "TaxMode"), SenpoItemCode = "", SenpoUriTanka = "", SenpoUriKingaku = ""
            }).ToList();
            if (sub.Count == 0)
            {
                v6.sxMsgBoxCritical("商品を入力してください。", Text);
                return;
            }
            bool isNew = cur.id == 0;
            foreach (string f in box.Keys.Where(x => x != "Code")) typeof(_020_db_Sale.DATA).GetField(f).SetValue(cur, v6.srTrim(box[f].Text));
            cur.sub = sub;
            cur.EDITCL = db.ClientNo.ToString();
            cur.EDITTIME = v6.timeNow();
            _020_db_Sale.DATA d = db.Sale.Put(cur, this);
            if (d == null)
            {
                v6.sxMsgBoxCritical("登録できませんでした。", Text);
                return;
            }
            _020_db_Tks.DATA t = db.Tks.Get(tks);
            if (isNew && d.Genkin == "1" && t.Oroshi_Payment == "1")
            {
                _020_db_Payment.DATA p = db.Payment.Add(wndPayment.Slip(db, db.Payment.NewCode(), date, tks, t.Oroshi_PaymentClassCode, Total()[2], ""), this);
                using (MySqlConnection con = db.MySql.Connect()) db.Payment.PutSaleId(p.id, d.id, con);
            }
            if (d.PrintOut == "1") Print(d.id, _017_PrintNHS.NOUHINHAKKOMODE.AUTO);
            ShowData(d);
        }

        void Print(int id, _017_PrintNHS.NOUHINHAKKOMODE mode)
        {
            using (MySqlConnection con = db.MySql.Connect())
            {
                db.PrintNHS.PrintNHS(id, mode, db.Md, con);
                db.PrintNHS.PrintFlush();
            }
        }

        protected override void functionMenu(int index)
        {
            switch (index)
            {
                case 1:
                    if (cur.id == 0)
                    {
                        v6.sxMsgBoxCritical("伝票を登録してから印刷してください。", Text);
                        break;
                    }
                    // a slip asked for by hand prints even when 納品書 is 2: the customer's receipt mode, else with receipt
                    _017_PrintNHS.NOUHINHAKKOMODE m = db.Tks.Get(cur.TksCode)?.nouhinhakkomode ?? _017_PrintNHS.NOUHINHAKKOMODE.AUTO;
                    Print(cur.id, m == _017_PrintNHS.NOUHINHAKKOMODE.JYURYOUNASHI ? m : _017_PrintNHS.NOUHINHAKKOMODE.JYURYOUARI);
                    break;
                case 2:
                    if (grid.ContainsFocus && grid.CurrentRow != null)
                    {
                        wndItemSearch wi = new wndItemSearch("", true, false, wndItemSearch.SEARCHMODE.OTHER, db);
                        if (wi.ShowDialog(this) != DialogResult.OK) break;
                        int r = grid.CurrentRow.IsNewRow ? grid.Rows.Add() : grid.CurrentCell.RowIndex;
                        grid.Rows[r].Cells["ItemCode"].Value = wi.SelectedCode;
                        break;
                    }
                    wndTksSearch wt = new wndTksSearch("", true, "", "", "", "", db);
                    if (wt.ShowDialog(this) == DialogResult.OK) box["TksCode"].Text = wt.SelectedCode;
                    break;
                case 3:
                    if (grid.CurrentRow != null && !grid.CurrentRow.IsNewRow) grid.Rows.Remove(grid.CurrentRow);
                    ShowInfo();
                    break;
                case 4: ShowData(NewSlip(v6.srTrim(box["Date"].Text), "")); break;
                case 5: Save(); break;
                case 6: db.Md.prnSetting_invoice(Left, Top); break;
                case 9: Close(); break;
            }
        }
    }
}
