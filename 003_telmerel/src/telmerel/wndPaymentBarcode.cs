// バーコード入金
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _900VB6LIKEMODULES;

namespace telmerel
{
    /// <summary>
    /// Payments read from the barcode the bills carry (_501_PrnBill, BERCODEPAYMENTINPUT): 13 digits
    /// "2" + customer index (5, db.Tks.GetIndex) + amount (6) + JAN check digit. Enter in the barcode
    /// box lists the payment, F3 drops the selected one, F5 stores each as a slip of the date with
    /// the customer's payment class.
    /// </summary>
    public class wndPaymentBarcode : wndPaymentListBase
    {
        /// <summary>
        /// Checks the check digit of each barcode in Read; the 13th digit must equal what ChkDigit
        /// works out from the code.
        /// </summary>
        readonly _520_Jan jan = new _520_Jan();
        /// <summary>
        /// Barcodes read so far, in reading order. Reload builds row i from codes[i], so F3 can
        /// remove the selected row by index. Read refuses a barcode already in the list, so each
        /// one appears once.
        /// </summary>
        readonly List<string> codes = new List<string>();

        // tks: the menu passes ""; not used
        public wndPaymentBarcode(string date, string tks, _020_db db) : base("バーコード入金", @"WNDPAYMENTBARCODE", Color.DarkCyan, db)
        {
            // A date that fails isDate, including an empty one, falls back to today.
            Field("txtDate", "入金日", v6.isDate(date) ? date : v6.timeToDay(), 110);
            // Enter in the barcode box reads the code. The base form also swallows the Enter key
            // press, so it does not reach the box as a character.
            Field("txtBarcode", "バーコード", "", 200).KeyDown += (s, e) => { if (e.KeyCode == Keys.Return) Read(); };
            Column("ｺｰﾄﾞ", 8, true);
            Column("得意先名", 24, false);
            Column("入金種別", 14, false);
            Column("入金額", 12, true);
            Column("バーコード", 14, false);
            Key(3, "行削除");
            Key(5, "登録");
            Key(9, "閉じる");
            // Focus starts in the barcode box so the first scan lands there.
            Shown += (s, e) => panel1.Controls["txtBarcode"].Focus();
        }

        protected override void Reload()
        {
            List<string[]> r = new List<string[]>();
            foreach (string c in codes)
            {
                // Digits 1 to 5 are the customer index. For example, "2" + "00123" + "004500" +
                // check digit gives id 123 and amount digits "004500".
                int id = v6.intValue(c.Substring(1, 5));
                // Read has already checked that a customer with this id exists. The class is
                // looked up here rather than stored; F5 passes an empty class to Slip, which falls
                // back to the same ClassOf lookup.
                string tks = db.Tks.List().First(x => x.id == id).Code, cls = wndPayment.ClassOf(db, tks);
                r.Add(new[] { tks, db.Tks.GetShortName(tks), cls + " " + db.PaymentClass.GetName(cls), v6.setNumStringTxt(c.Substring(6, 6)), c });
            }
            // Row keys are customer codes, so F7 opens the selected row's customer.
            ShowRows(r, r.Select(x => x[0]).ToList());
        }

        void Read()
        {
            TextBox t = (TextBox)panel1.Controls["txtBarcode"];
            string c = v6.srTrim(t.Text);
            // The box is cleared before validation, so the next scan starts empty even when this
            // one is refused.
            t.Text = "";
            string err = null;
            // The checks run in order, so ChkDigit is reached only for a 13-digit, all-numeric
            // code that starts with "2".
            if (c.Length != 13 || c[0] != '2' || c.Any(x => x < '0' || x > '9') || jan.ChkDigit(c) != c.Substring(12)) err = "バーコードが正しくありません。";
            else if (!db.Tks.List().Any(x => x.id == v6.intValue(c.Substring(1, 5)))) err = "得意先が見つかりません。";
            else if (codes.Contains(c)) err = "このバーコードは読み取り済みです。";
            if (err != null)
            {
                v6.sxMsgBoxCritical(err, Text);
                return;
            }
            // A code is stored only after every check passes.
            codes.Add(c);
            Reload();
        }

        protected override void functionMenu(int index)
        {
            switch (index)
            {
                case 3:
                    if (listView1.SelectedIndices.Count == 0) break;
                    // The selected list index equals the index in codes, because rows follow codes
                    // one for one.
                    codes.RemoveAt(listView1.SelectedIndices[0]);
                    Reload();
                    break;
                case 5:
                    string date = Val("txtDate");
                    if (!v6.isDate(date))
                    {
                        v6.sxMsgBoxCritical("入金日を正しく入力してください。", Text);
                        break;
                    }
                    if (codes.Count == 0) break;
                    // Each slip gets its own number counting up from NewCode; with NewCode "1050"
                    // and three rows, the codes are 1050, 1051 and 1052.
                    int code = v6.intValue(db.Payment.NewCode());
                    // x[0] is the customer code and x[4] the barcode, whose digits 6 to 11 give
                    // the amount. The list is cleared only when Add succeeds, so a failed store
                    // keeps the readings for another try.
                    if (db.Payment.Add(rows.Select((x, i) => wndPayment.Slip(db, (code + i).ToString(), date, x[0], "", v6.decimalValue(x[4].Substring(6, 6)), "")).ToList(), this))
                    {
                        v6.sxMsgBox(codes.Count + " 件の入金を登録しました", 4, Text);
                        codes.Clear();
                        Reload();
                    }
                    break;
                default:
                    // F7, F8 and F9 fall through to the base list handling.
                    base.functionMenu(index);
                    break;
            }
        }
    }
}
