// 入金入力（個別入金処理）
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace telmerel
{
    /// <summary>
    /// Payment slip entry through _020_db_Payment: date, customer, staff, remark and lines (payment
    /// class, amount, remark). F1 機能 (wndPaymentFunctionSel), F2 得意先検索, F3 入力選択
    /// (wndPaymentInputSel: a new slip here, or barcode entry), F4-F8 first / store / previous / next
    /// / last, F9 close. The information line shows the customer's balance: the last bill less the
    /// payments since its closing date (as _008_Calc's route sheet works it out).
    /// </summary>
    public class wndPayment : wndSlipBase
    {
        _020_db_Payment.DATA cur;
        string balance = "";

        /// <summary>the customer's balance as last shown</summary>
        public decimal Balance { get; private set; }

        // mode 1: open the slip with row id (as wndTks(1, id)); otherwise a new slip of date (empty: today) and customer tks.
        public wndPayment(int mode, int id, string date, string tks, _020_db db) : base("入金入力", "WNDPAYMENT", db)
        {
            Field("Code", "伝票番号", 8, 8, 100, null).ReadOnly = true;
            Field("Date", "入金日", 320, 8, 110, null);
            Field("TksCode", "得意先", 8, 40, 100, db.Tks.GetName);
            Field("StaffCode", "担当", 8, 72, 100, db.Staff.GetName);
            Field("Memo", "摘要", 8, 104, 500, null);
            Col("PaymentClassCode", "種別", 70, false, false);
            Col("PaymentClassName", "入金種別", 220, true, false);
            Col("Kingaku", "入金額", 140, false, true);
            Col("Memo", "摘要", 480, false, false);
            grid.CellValueChanged += wndGridEdit.Landed(grid, (s, e) =>
            {
                if (e.RowIndex < 0 || e.ColumnIndex != 0) ShowInfo();
                else grid.Rows[e.RowIndex].Cells[1].Value = db.PaymentClass.GetName(Cell(grid.Rows[e.RowIndex], "PaymentClassCode"));
            });
            box["TksCode"].Leave += (s, e) => ShowBalance();
            Body(140, 260, 1000, "機能", "検索", "入力選択", "先頭", "登録", "前へ", "次へ", "最後", "閉じる");
            Shown += (s, e) => ShowData((mode == 1 ? db.Payment.Get(id, this) : null) ?? db.Payment.Init(v6.srTrim(date).Length > 0 ? date : v6.timeToDay(), tks ?? "", this));
        }

        void ShowData(_020_db_Payment.DATA d)
        {
            cur = d;
            box["Code"].Text = d.Code;
            box["Date"].Text = d.Date;
            box["TksCode"].Text = d.TksCode;
            box["StaffCode"].Text = d.StaffCode;
            box["Memo"].Text = d.Memo;
            grid.Rows.Clear();
            foreach (_020_db_Payment.DATASUB s in d.sub) grid.Rows.Add(s.PaymentClassCode, db.PaymentClass.GetName(s.PaymentClassCode), s.Kingaku, s.Memo);
            Text = "入金入力" + (d.id == 0 ? "　(新規)" : "");
            ShowBalance();
            box["Date"].Focus();
        }

        void ShowBalance()
        {
            string tks = v6.srTrim(box["TksCode"].Text);
            balance = "";
            Balance = 0;
            if (db.Tks.EnabledCheck(tks))
            {
                using (MySqlConnection con = db.MySql.Connect())
                {
                    var index = db.Calc.BillDbList(con);
                    string last = db.Calc.seikyu_getLastDate(tks, index, con);
                    decimal bill = last.Length > 0 ? db.Calc.seikyu_getSeikyugaku_x(tks, last, index, null, con) : 0;
                    decimal paid = db.Payment.ListSub(tks, last.Length > 0 ? v6.dateSpan(last, 1) : "", "", con).Sum(x => v6.decimalValue(x.Kingaku));
                    Balance = bill - paid;
                    balance = "　前回請求 " + v6.dateShort8(last) + " " + v6.setNumStringTxt(bill) + "円　入金済 " + v6.setNumStringTxt(paid) + "円　残高 " + v6.setNumStringTxt(Balance) + "円";
                }
            }
            ShowInfo();
        }

        void ShowInfo()
        {
            lblInfo.Text = "入金額計 " + v6.setNumStringTxt(Lines().Sum(r => v6.decimalValue(Cell(r, "Kingaku")))) + "円" + balance;
        }

        /// <summary>
        /// A customer and a date are required; lines without an amount are dropped, and a slip
        /// without any amount is refused. An empty class is the customer's payment class.
        /// </summary>
        void Save()
        {
            string tks = v6.srTrim(box["TksCode"].Text), date = v6.srTrim(box["Date"].Text);
            if (!HeaderOk(tks, date, "入金日")) return;
            string defClass = ClassOf(db, tks);
            var sub = Lines().Where(r => v6.decimalValue(Cell(r, "Kingaku")) != 0).Select(r => db.Payment.SetSub(0, cur.id, cur.Code, date, tks, v6.srTrim(box["StaffCode"].Text),
                "", "", "", "", "", "", "", "", "", Cell(r, "PaymentClassCode").Length > 0 ? Cell(r, "PaymentClassCode") : defClass,
                v6.decimalValue(Cell(r, "Kingaku")).ToString(), Cell(r, "Memo"), cur.deviceid, cur.devicessid, v6.timeNow())).ToList();
            if (sub.Count == 0)
            {
                v6.sxMsgBoxCritical("入金額を入力してください。", Text);
                return;
            }
            cur.Date = date;
            cur.TksCode = tks;
            cur.StaffCode = v6.srTrim(box["StaffCode"].Text);
            cur.Memo = v6.srTrim(box["Memo"].Text);
            cur.sub = sub;
            cur.EDITCL = db.ClientNo.ToString();
            cur.EDITTIME = v6.timeNow();
            if (cur.id == 0)
            {
                _020_db_Payment.DATA r = db.Payment.Add(cur, this);
                if (r == null || r.id == 0)
                {
                    v6.sxMsgBoxCritical("登録できませんでした。", Text);
                    return;
                }
                cur = r;
            }
            else if (db.Payment.Put(cur, this) == null)
            {
                v6.sxMsgBoxCritical("登録できませんでした。", Text);
                return;
            }
            ShowData(db.Payment.Get(cur.id, this) ?? cur);
        }

        /// <summary>
        /// A slip of one line with the given code, for the windows that enter payments in numbers
        /// (barcode, bulk, cash sales); the customer's payment class when cls is empty.
        /// </summary>
        internal static _020_db_Payment.DATA Slip(_020_db db, string code, string date, string tks, string cls, decimal kingaku, string memo)
        {
            if (cls.Length == 0) cls = ClassOf(db, tks);
            _020_db_Payment.DATA d = db.Payment.Init(date, tks);
            d.Code = code;
            d.sub.Add(db.Payment.SetSub(0, 0, code, date, tks, "", "", "", "", "", "", "", "", "", "", cls, kingaku.ToString("0.##"), memo, 0, "", db.v6.timeNow()));
            return d;
        }

        /// <summary>the customer's payment class, else the default one</summary>
        internal static string ClassOf(_020_db db, string tks)
        {
            return db.PaymentClass.EnabledCheck(db.Tks.GetPaymentClass(tks)) ? db.Tks.GetPaymentClass(tks) : db.PaymentClass.GetDefaultCode();
        }

        void Move(_020_db_Payment.DATA d)
        {
            if (d != null) ShowData(d);
        }

        protected override void functionMenu(int index)
        {
            string tks = v6.srTrim(box["TksCode"].Text);
            switch (index)
            {
                case 1:
                    wndPaymentFunctionSel fs = new wndPaymentFunctionSel(Left, Top, Width, Height, db);
                    if (fs.ShowDialog(this) != DialogResult.OK) break;
                    if (fs.result == 1 && db.Tks.EnabledCheck(tks)) new wndTks(1, db.Tks.GetIndex(tks), "", "", "", db).Show();
                    if (fs.result == 2 && db.Tks.EnabledCheck(tks) && db.OpenContructWindow != null) db.OpenContructWindow(tks);
                    if (fs.result == 3)
                    {
                        // 複製: what is on the screen becomes a new slip (F5 stores it).
                        cur = db.Payment.Init(v6.srTrim(box["Date"].Text), tks, this);
                        box["Code"].Text = cur.Code;
                        Text = "入金入力　(新規)";
                    }
                    break;
                case 2:
                    wndTksSearch w = new wndTksSearch("", true, "", "", "", "", db);
                    if (w.ShowDialog(this) == DialogResult.OK)
                    {
                        box["TksCode"].Text = w.SelectedCode;
                        ShowBalance();
                    }
                    break;
                case 3:
                    Control b = Controls["button3"];
                    wndPaymentInputSel ws = new wndPaymentInputSel(Left + b.Left, Top + b.Top - 100, db);
                    if (ws.ShowDialog(this) != DialogResult.OK) break;
                    if (ws.result == 1) ShowData(db.Payment.Init(v6.srTrim(box["Date"].Text), "", this));
                    if (ws.result == 2) new wndPaymentBarcode(v6.srTrim(box["Date"].Text), tks, db).Show();
                    break;
                case 4: Move(db.Payment.MoveFirst(this)); break;
                case 5: Save(); break;
                case 6: Move(cur.id == 0 ? db.Payment.MoveLast(this) : db.Payment.MovePrevious(cur.id, this)); break;
                case 7: if (cur.id != 0) Move(db.Payment.MoveNext(cur.id, this)); break;
                case 8: Move(db.Payment.MoveLast(this)); break;
                case 9: Close(); break;
            }
        }
    }
}
