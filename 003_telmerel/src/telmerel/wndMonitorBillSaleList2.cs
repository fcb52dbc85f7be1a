// 売上報告書2（得意先別の請求一覧）
using System;
using System.Drawing;
using System.Linq;

namespace telmerel
{
    /// <summary>
    /// The bills of the months per customer, in delivery course order, with the bill's amounts (前回請求額,
    /// 入金額, 繰越額, お買上額, 消費税, 今回請求額), a subtotal per month and the total: _008_Calc.BillSaleList
    /// per customer (meisai 1) grouped by delivery course (sort 2) within the course ranges.
    /// </summary>
    public class wndMonitorBillSaleList2 : wndMonitorListBase
    {
        /// <summary>
        /// Kept for the initial boxes and for sCourseNo, which Reload passes on unchanged.
        /// </summary>
        readonly _008_Calc.MONITORBILLSALELIST2CONDITIONS dSet;

        /// <summary>
        /// The delivery course slot comes from the saved record; Reload hands the base's courseNo
        /// to the calculation.
        /// </summary>
        public wndMonitorBillSaleList2(_008_Calc.MONITORBILLSALELIST2CONDITIONS dSet, _020_db db) : base("売上報告書2", "WNDMONITORBILLSALELIST2", Color.DarkOliveGreen, dSet.hCourseNo, db)
        {
            this.dSet = dSet;
            MonthFields(dSet.year1, dSet.month1, dSet.year2, dSet.month2);
            Break();
            Field("txtHCourse1", "配達コース", dSet.hCourse1, 50);
            Field("txtHCourse2", "～", dSet.hCourse2, 50);
            Field("txtSCourse1", "集金コース", dSet.sCourse1, 50);
            Field("txtSCourse2", "～", dSet.sCourse2, 50);
            StandardKeys(true);
        }

        protected override void Reload()
        {
            int ym1, ym2;
            // When the months are wrong, the table is not rebuilt.
            if (!MonthOk(out ym1, out ym2)) return;
            // The layout is fixed to form 2, sort 2 and meisai 1 with no staff range, so only the
            // month and course boxes change the result.
            _008_Calc.BILLSALELISTRESULT r = db.Calc.BillSaleList(ym1, ym2, new _008_Calc.MONITORBILLSALELISTCONDITIONS
            {
                year1 = (ym1 / 100).ToString("0000"), month1 = (ym1 % 100).ToString("00"), year2 = (ym2 / 100).ToString("0000"), month2 = (ym2 % 100).ToString("00"),
                hCourse1 = Val("txtHCourse1"), hCourse2 = Val("txtHCourse2"), sCourse1 = Val("txtSCourse1"), sCourse2 = Val("txtSCourse2"), staff1 = "", staff2 = "",
                form = 2, sort = 2, meisai = 1, hCourseNo = courseNo, sCourseNo = dSet.sCourseNo, tksCodeSize = 0
            }, null);
            Column("年月度", 10, false);
            Column("配達ｺｰｽ", 14, false);
            Column("ｺｰﾄﾞ", 6, true);
            Column("得意先名", 20, false);
            foreach (string c in new[] { "前回請求額", "入金額", "繰越額", "お買上額", "消費税", "今回請求額" }) Column(c, 10, true);
            // Turns the six amount cells of a row into decimals for the subtotals.
            Func<_008_Calc.BILLSALELISTDATA, decimal[]> amounts = x => new[] { x.s0, x.s1, x.s2, x.s3, x.s4, x.s5 }.Select(v => v6.decimalValue(v)).ToArray();
            decimal[] all = new decimal[6];
            // Only the first datasize entries are used; GroupBy keeps the order in which each
            // month first appears, so months follow the ordinal order of sortIndex and rows keep
            // it within a month.
            foreach (var month in r.data.Take(r.datasize).OrderBy(x => x.sortIndex, StringComparer.Ordinal).GroupBy(x => x.ym))
            {
                decimal[] sub = new decimal[6];
                foreach (var x in month)
                {
                    Add(x.code, false, new[] { x.ym, CourseName(x.course), x.code, x.name, x.s0, x.s1, x.s2, x.s3, x.s4, x.s5 });
                    decimal[] a = amounts(x);
                    for (int i = 0; i < 6; i++) sub[i] += a[i];
                }
                // Subtotal row of the month: its key, the number of customer rows and the six
                // sums.
                Add("", true, new[] { month.Key, "", "", "【 " + month.Count() + " 件】" }.Concat(sub.Select(v => v6.setNumStringTxt(v))).ToArray());
                for (int i = 0; i < 6; i++) all[i] += sub[i];
            }
            // The grand total adds the month subtotals.
            Add("", true, new[] { "", "", "", "** 合計 **" }.Concat(all.Select(v => v6.setNumStringTxt(v))).ToArray());
        }
    }
}
