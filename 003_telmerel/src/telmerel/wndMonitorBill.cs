// 未収一覧表
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MySql.Data.MySqlClient;

namespace telmerel
{
    /// <summary>
    /// Customers with an amount outstanding on the date: the amount billed by their last bill closed on
    /// or before it (_008_Calc.seikyu_getLastDate / seikyu_getSeikyugaku_x) less the payments after that
    /// closing up to the date, as the route sheet works out the balance (_008_Calc.PrintJyunro1). Courses
    /// are the ones on that bill; order 1 code, 2 delivery course, 3 collection course.
    /// </summary>
    public class wndMonitorBill : wndMonitorListBase
    {
        /// <summary>
        /// Unlike most of the shown list windows it passes -1 as the course slot, because the
        /// delivery and collection courses here are looked up per customer on the closing date of
        /// the bill.
        /// </summary>
        public wndMonitorBill(_008_Calc.MONITORBILLCONDITIONS dSet, _020_db db) : base("未収一覧表", "WNDMONITORBILL", Color.Firebrick, -1, db)
        {
            Field("txtDate", "基準日", dSet.date, 110);
            Field("txtTksCode", "得意先", dSet.tksCode, 80);
            Break();
            Field("txtHCourse1", "配達コース", dSet.hCourse1, 50);
            Field("txtHCourse2", "～", dSet.hCourse2, 50);
            Field("txtSCourse1", "集金コース", dSet.sCourse1, 50);
            Field("txtSCourse2", "～", dSet.sCourse2, 50);
            // Choice clamps the saved sort into the three items: a saved 0 selects 1:得意先コード順 and a
            // saved 5 selects 3:集金コース順.
            Choice("cmbSort", "順序", dSet.sort, "1:得意先コード順", "2:配達コース順", "3:集金コース順");
            StandardKeys(true);
        }

        protected override void Reload()
        {
            // With a single name DateOk checks only that the box holds a date; the period check
            // needs two names.
            if (!DateOk("txtDate")) return;
            string date = Val("txtDate"), tks1 = Val("txtTksCode");
            List<Tuple<string, string[]>> list = new List<Tuple<string, string[]>>();
            decimal[] all = new decimal[3];
            // An empty customer box takes every customer; otherwise only the one whose code equals
            // the trimmed box.
            List<_020_db_Tks.DATA> customers = db.Tks.List().Where(x => tks1.Length == 0 || x.Code == tks1).ToList();
            Progress(customers.Count);
            // One connection serves all per-customer lookups and is closed when the loop ends,
            // even after Step stops it early.
            using (MySqlConnection con = db.MySql.Connect())
            {
                List<_008_Calc.DBBILLINDEX> index = db.Calc.BillDbList(con);
                // Payments are fetched once for the customer box and the date, then grouped by
                // customer; customers with no payment get an empty group from the lookup.
                ILookup<string, _020_db_Payment.DATASUB> paid = db.Payment.ListSub(tks1, "", date, con).ToLookup(x => x.TksCode);
                foreach (_020_db_Tks.DATA t in customers)
                {
                    if (Step()) break;
                    // An empty closing date means no bill was closed on or before the date, so the
                    // customer gets no row.
                    string last = db.Calc.seikyu_getLastDate(t.Code, date, index, con);
                    if (last.Length == 0) continue;
                    string h = db.Tks.GetHaitatsuCourse(t.Code, last, _020_db_Tks.HMODE.UNCHECK, index, con), s = db.Tks.GetSyukinCourse(t.Code, last, _020_db_Tks.HMODE.UNCHECK, index, con);
                    if (!wndPaymentListBase.InRange(v6, h, Val("txtHCourse1"), Val("txtHCourse2")) || !wndPaymentListBase.InRange(v6, s, Val("txtSCourse1"), Val("txtSCourse2"))) continue;
                    // Only payments dated strictly after the closing count, because payments up to
                    // the closing are already in that bill; the ordinal compare relies on the
                    // fixed yyyy/MM/dd form.
                    var after = paid[t.Code].Where(x => string.CompareOrdinal(x.Date, last) > 0).ToList();
                    decimal[] v = { db.Calc.seikyu_getSeikyugaku_x(t.Code, last, index, null, con), after.Sum(x => v6.decimalValue(x.Kingaku)), 0 };
                    // Example: 12,000 billed and payments of 3,000 and 2,000 after the closing
                    // leave 7,000 outstanding.
                    v[2] = v[0] - v[1];
                    // Only a zero balance is dropped; an overpaid customer stays with a negative
                    // amount.
                    if (v[2] == 0) continue;
                    for (int i = 0; i < 3; i++) all[i] += v[i];
                    // Sort 2 and 3 prefix the course code and its route number; sort 1 has no
                    // prefix, so the customer code alone orders the rows and also breaks ties for
                    // the other sorts.
                    string key = Sel("cmbSort") == 2 ? v6.getINDEXKETA(h) + v6.getINDEXKETA(db.Tks.GetHaitatsuCourseCount(t.Code, last, _020_db_Tks.HMODE.UNCHECK, index, con))
                        : Sel("cmbSort") == 3 ? v6.getINDEXKETA(s) + v6.getINDEXKETA(db.Tks.GetSyukinCourseCount(t.Code, last, _020_db_Tks.HMODE.UNCHECK, index, con)) : "";
                    list.Add(Tuple.Create(key + v6.getINDEXKETA(t.Code), new[] { t.Code, t.Name, h, s, last, v6.setNumStringTxt(v[0]), v6.setNumStringTxt(v[1]), v6.setNumStringTxt(v[2]),
                        after.Select(x => x.Date).DefaultIfEmpty("").Max() }));
                }
            }
            Column("ｺｰﾄﾞ", 6, true);
            Column("得意先名", 20, false);
            Column("配達ｺｰｽ", 6, true);
            Column("集金ｺｰｽ", 6, true);
            Column("締日", 10, false);
            Column("請求額", 10, true);
            Column("入金額", 10, true);
            Column("未収額", 10, true);
            Column("最終入金日", 10, false);
            // Rows are added only after the loop, in ordinal order of the built key.
            foreach (var x in list.OrderBy(x => x.Item1, StringComparer.Ordinal)) Add(x.Item2[0], false, x.Item2);
            // The total row sums only the customers that were listed, and its count is the number
            // of those rows.
            Add("", true, "", "** 合計 " + list.Count + " 件 **", "", "", "", v6.setNumStringTxt(all[0]), v6.setNumStringTxt(all[1]), v6.setNumStringTxt(all[2]), "");
        }
    }
}
