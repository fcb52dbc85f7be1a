// 各種入金種別一覧表
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using _900VB6LIKEMODULES;
using MySql.Data.MySqlClient;

namespace telmerel
{
    /// <summary>
    /// The payment lines of the period by payment class (_020_db_Payment.Monitor(tks, date1, date2,
    /// class)) with a subtotal per class; the course ranges keep the customers whose delivery /
    /// collection course lies in them (compared as numbers, as the payment lists do).
    /// </summary>
    public class wndPaymentClassList : wndPaymentListBase
    {
        /// <summary>
        /// Every box starts from the conditions passed in dSet.
        /// </summary>
        public wndPaymentClassList(_008_Calc.PAYMENTCLASSLISTCONDITIONS dSet, _020_db db) : base("各種入金種別一覧表", @"WNDPAYMENTCLASSLIST", Color.DarkOliveGreen, db)
        {
            Field("txtDate1", "日付", dSet.date1, 110);
            Field("txtDate2", "～", dSet.date2, 110);
            Field("txtPaymentClassCode", "入金種別", dSet.paymentClassCode, 50);
            Field("txtHCourse1", "配達コース", dSet.hCourse1, 50);
            Field("txtHCourse2", "～", dSet.hCourse2, 50);
            Field("txtSCourse1", "集金コース", dSet.sCourse1, 50);
            Field("txtSCourse2", "～", dSet.sCourse2, 50);
            Column("入金種別", 14, false);
            Column("入金日", 10, false);
            Column("ｺｰﾄﾞ", 8, true);
            Column("得意先名", 20, false);
            Column("入金額", 12, true);
            Column("摘要", 30, false);
            Key(1, "出力");
            Key(7, "得意先台帳");
            Key(8, "表示");
            Key(9, "閉じる");
        }

        protected override void Reload()
        {
            string h1 = Val("txtHCourse1"), h2 = Val("txtHCourse2"), s1 = Val("txtSCourse1"), s2 = Val("txtSCourse2");
            // An empty customer code is passed, so payments of all customers in the period and
            // class are read.
            List<_020_db_Payment.DATASUB> d = db.Payment.Monitor("", Val("txtDate1"), Val("txtDate2"), Val("txtPaymentClassCode"), this);
            // A database connection is opened only when at least one course bound is filled.
            if ((h1 + h2 + s1 + s2).Length > 0)
            {
                using (MySqlConnection con = db.MySql.Connect())
                {
                    List<_008_Calc.DBBILLINDEX> index = db.Calc.BillDbList(con);
                    // Each payment is judged by the customer's courses as they stood on that
                    // payment's date.
                    d = d.Where(x => InRange(v6, db.Tks.GetHaitatsuCourse(x.TksCode, x.Date, _020_db_Tks.HMODE.UNCHECK, index, con), h1, h2)
                        && InRange(v6, db.Tks.GetSyukinCourse(x.TksCode, x.Date, _020_db_Tks.HMODE.UNCHECK, index, con), s1, s2)).ToList();
                }
            }
            List<string[]> r = new List<string[]>();
            List<string> t = new List<string>();
            // Groups are ordered by getINDEXKETA of the class code followed by the code itself,
            // compared ordinally.
            foreach (var g in d.GroupBy(x => x.PaymentClassCode).OrderBy(x => v6.getINDEXKETA(x.Key) + x.Key, System.StringComparer.Ordinal))
            {
                string name = g.Key + " " + db.PaymentClass.GetName(g.Key);
                foreach (var x in g)
                {
                    r.Add(new[] { name, x.Date, x.TksCode, db.Tks.GetShortName(x.TksCode), v6.setNumStringTxt(x.Kingaku), x.Memo });
                    // t stays parallel to r, so F7 finds the customer of the selected row.
                    t.Add(x.TksCode);
                }
                r.Add(new[] { name, "", "", "** 小計 " + g.Count() + " 件 **", v6.setNumStringTxt(g.Sum(x => v6.decimalValue(x.Kingaku))), "" });
                // Subtotal and total rows carry "", so F7 does nothing on them.
                t.Add("");
            }
            // The grand total is always added; with no lines, the list holds only this row with 0
            // 件.
            r.Add(new[] { "", "", "", "** 合計 " + d.Count + " 件 **", v6.setNumStringTxt(d.Sum(x => v6.decimalValue(x.Kingaku))), "" });
            t.Add("");
            ShowRows(r, t);
        }
    }
}
