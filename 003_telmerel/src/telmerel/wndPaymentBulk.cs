// 一括入金
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace telmerel
{
    /// <summary>
    /// Pays in one go the balances of the customers of a payment class (e.g. the bank debit results):
    /// F8 lists, for the customers in the ranges, the last bill closed by the closing date less the
    /// payments since (as _008_Calc's route sheet works it out), F5 stores one slip per customer on
    /// the payment date and records the run in PaymentLog (LogCheck warns when the same run was made).
    /// </summary>
    public class wndPaymentBulk : wndPaymentListBase
    {
        /// <summary>
        /// Every box starts filled, so F8, which runs when the window is shown, lists at once.
        /// </summary>
        public wndPaymentBulk(_020_db db) : base("一括入金", @"WNDPAYMENTBULK", Color.DarkSlateBlue, db)
        {
            string d = v6.timeToDay();
            Field("txtDate", "入金日", d, 110);
            // The first eight characters of today plus "01" give the first of this month, and
            // dateSpan(-1) steps back to the last day of the previous month. This assumes the date
            // text holds year and month in its first eight characters.
            Field("txtCloseDate", "請求締日", v6.dateSpan(d.Substring(0, 8) + "01", -1), 110);
            // An emptied class box lists customers of every payment class (see the filter in
            // Reload).
            Field("txtPaymentClassCode", "入金種別", db.PaymentClass.GetDefaultCode(), 50);
            Field("txtHCourse1", "配達コース", "", 50);
            Field("txtHCourse2", "～", "", 50);
            Field("txtSCourse1", "集金コース", "", 50);
            Field("txtSCourse2", "～", "", 50);
            Field("txtTks1", "得意先", "", 80);
            Field("txtTks2", "～", "", 80);
            Column("ｺｰﾄﾞ", 8, true);
            Column("得意先名", 24, false);
            Column("請求締日", 10, false);
            Column("請求額", 12, true);
            Column("入金済", 12, true);
            Column("入金額", 12, true);
            Key(5, "実行");
            Key(7, "得意先台帳");
            Key(8, "表示");
            Key(9, "閉じる");
        }

        protected override void Reload()
        {
            string close = Val("txtCloseDate"), cls = Val("txtPaymentClassCode");
            List<string[]> r = new List<string[]>();
            using (MySqlConnection con = db.MySql.Connect())
            {
                List<_008_Calc.DBBILLINDEX> index = db.Calc.BillDbList(con);
                // Keeps customers whose payment class matches, or all when the class box is empty,
                // and whose code lies in the numeric customer range. They are ordered by
                // getINDEXKETA of the code.
                foreach (_020_db_Tks.DATA t in db.Tks.List().Where(x => (cls.Length == 0 || x.PaymentCode == cls) && InRange(v6, x.Code, Val("txtTks1"), Val("txtTks2"))).OrderBy(x => v6.getINDEXKETA(x.Code)))
                {
                    // A customer with no bill closed by the closing date is skipped. The courses
                    // are judged as they stood at that bill's date.
                    string last = db.Calc.seikyu_getLastDate(t.Code, close, index, con);
                    if (last.Length == 0
                        || !InRange(v6, db.Tks.GetHaitatsuCourse(t.Code, last, _020_db_Tks.HMODE.UNCHECK, index, con), Val("txtHCourse1"), Val("txtHCourse2"))
                        || !InRange(v6, db.Tks.GetSyukinCourse(t.Code, last, _020_db_Tks.HMODE.UNCHECK, index, con), Val("txtSCourse1"), Val("txtSCourse2"))) continue;
                    decimal bill = db.Calc.seikyu_getSeikyugaku_x(t.Code, last, index, null, con);
                    // Payments count from the day after the bill's closing date, with an open end.
                    decimal paid = db.Payment.ListSub(t.Code, v6.dateSpan(last, 1), "", con).Sum(x => v6.decimalValue(x.Kingaku));
                    // Only customers with something left to pay are listed. Column 5, the balance,
                    // is the amount F5 stores.
                    if (bill - paid > 0) r.Add(new[] { t.Code, t.ShortName, last, v6.setNumStringTxt(bill), v6.setNumStringTxt(paid), v6.setNumStringTxt(bill - paid) });
                }
            }
            ShowRows(r, r.Select(x => x[0]).ToList());
        }

        protected override void functionMenu(int index)
        {
            // Every key except F5 goes to the base list handling.
            if (index != 5)
            {
                base.functionMenu(index);
                return;
            }
            string date = Val("txtDate"), close = Val("txtCloseDate"), cls = Val("txtPaymentClassCode");
            string h1 = Val("txtHCourse1"), h2 = Val("txtHCourse2"), s1 = Val("txtSCourse1"), s2 = Val("txtSCourse2"), t1 = Val("txtTks1"), t2 = Val("txtTks2");
            if (!v6.isDate(date) || !v6.isDate(close))
            {
                v6.sxMsgBoxCritical("入金日と請求締日を正しく入力してください。", Text);
                return;
            }
            // The list is read again with the current boxes, so the slips stored match the
            // conditions on screen, not the ones shown earlier.
            Reload();
            if (rows.Count == 0)
            {
                v6.sxMsgBoxCritical("入金する得意先がありません。", Text);
                return;
            }
            // LogCheck compares the run's date, closing date, class, delivery range and customer
            // range with the runs already recorded.
            if (db.Payment.LogCheck(date, close, cls, h1, h2, t1, t2, this)
                && v6.sxMsgBoxYesNo("この条件の一括入金は実行済みです。もう一度実行しますか？", Text) != DialogResult.OK) return;
            if (v6.sxMsgBox(rows.Count + " 件の入金を登録します", 17, Text) != DialogResult.OK) return;
            // Slip codes count up from NewCode, one per row.
            int code = v6.intValue(db.Payment.NewCode());
            // x[5] is the balance text, turned back into a number. When Add fails, nothing is
            // logged.
            if (!db.Payment.Add(rows.Select((x, i) => wndPayment.Slip(db, (code + i).ToString(), date, x[0], cls, v6.decimalValue(x[5]), "")).ToList(), this)) return;
            // Finds the first of slots 0 to 7 whose course type is SYUKIN; FirstOrDefault gives 0
            // when none is.
            int slot = Enumerable.Range(0, 8).FirstOrDefault(i => db.CourseBase.CourseTypeGet(i) == _020_db_CourseBase.TYPE.SYUKIN);
            db.Payment.LogAdd(date, close, cls, h1, h2, s1, s2, t1, t2, slot);
            v6.sxMsgBox(rows.Count + " 件の入金を登録しました", 4, Text);
            // When the payment date lies after the closing date, the new payments make each listed
            // balance zero, so those customers drop out of the list.
            Reload();
        }
    }
}
