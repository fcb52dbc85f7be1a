// 請求の取消
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MySql.Data.MySqlClient;

namespace telmerel
{
    /// <summary>
    /// Stored bills of the customers and closing dates given (F8); F3 取消 removes the chosen bill. Only a
    /// customer's last bill can be cancelled: the next bill carries its amount forward (S0).
    /// </summary>
    public class wndBillCancel : wndPaymentListBase
    {
        /// <summary>
        /// all holds every stored bill; list holds the filtered rows, and its indexes match the
        /// listView rows.
        /// </summary>
        List<_008_Calc.DBBILLINDEX> list = new List<_008_Calc.DBBILLINDEX>();
        List<_008_Calc.DBBILLINDEX> all = new List<_008_Calc.DBBILLINDEX>();

        public wndBillCancel(string tksCode, _020_db db) : base("請求の取消", "WNDBILLCANCEL", Color.Firebrick, db)
        {
            string d = v6.timeToDay();
            Field("txtTks1", "得意先", tksCode, 80);
            Field("txtTks2", "～", tksCode, 80);
            // The start date defaults to the first of the previous month: the end of last month,
            // cut to its year-month prefix, plus 01.
            Field("txtDate1", "請求締日", v6.dateSpan(d.Substring(0, 8) + "01", -1).Substring(0, 8) + "01", 110);
            Field("txtDate2", "～", d, 110);
            Column("ｺｰﾄﾞ", 8, true);
            Column("得意先名", 24, false);
            Column("請求締日", 10, false);
            Column("請求期間", 21, false);
            Column("今回請求額", 12, true);
            Key(3, "取消");
            Key(7, "得意先台帳");
            Key(8, "表示");
            Key(9, "閉じる");
        }

        protected override void Reload()
        {
            string t1 = Val("txtTks1"), t2 = Val("txtTks2"), d1 = Val("txtDate1"), d2 = Val("txtDate2");
            // The full index is reloaded each time so the later-bill check sees bills outside the
            // filter as well.
            using (MySqlConnection con = db.MySql.Connect()) all = db.Calc.BillDbList(true, con);
            // An empty date bound leaves that side open; dates are compared as strings with
            // ordinal comparison.
            list = all.Where(x => InRange(v6, x.TksCode, t1, t2)
                && (d1.Length == 0 || string.CompareOrdinal(x.Date2, d1) >= 0) && (d2.Length == 0 || string.CompareOrdinal(x.Date2, d2) <= 0)).ToList();
            ShowRows(list.Select(x => new[] { x.TksCode, x.Name, x.Date2, x.Date1 + "～" + x.Date2, v6.setNumStringTxt(v6.decimalValue(x.S5)) }).ToList(), list.Select(x => x.TksCode).ToList());
        }

        protected override void functionMenu(int index)
        {
            if (index != 3)
            {
                base.functionMenu(index);
                return;
            }
            if (listView1.SelectedIndices.Count == 0) return;
            // Only the first selected row is cancelled.
            _008_Calc.DBBILLINDEX b = list[listView1.SelectedIndices[0]];
            // Any stored bill of the same customer with a later closing date blocks the cancel,
            // even if that bill is not shown.
            if (all.Any(x => x.TksCode == b.TksCode && string.CompareOrdinal(x.Date2, b.Date2) > 0))
            {
                v6.sxMsgBoxCritical("後の請求書があるため取り消せません。後の請求書から取り消してください。", Text);
                return;
            }
            // Nothing is removed unless deleteCheck accepts the delete password.
            if (!v6.deleteCheck(db.DeletePassword, Text)) return;
            var r = db.MySql.Execute("削除中･･･", null, (o, con) => db.Calc.seikyu_remove(b, con), this);
            if (r.Status != _400_MySql.MySql.WNDSQLSTATUS.OK || !(bool)r.Obj) v6.sxMsgBoxCritical("取り消せませんでした。", Text);
            // The list reloads whether or not the removal succeeded.
            Reload();
        }
    }
}
