// 商品配食クロス集計
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace telmerel
{
    /// <summary>
    /// Quantity delivered in the period per item (rows) and delivery course (columns: the customers'
    /// course of the window's slot), with row and column totals; customers of the course range.
    /// </summary>
    public class wndMonitorItemCrossList : wndMonitorListBase
    {
        /// <summary>
        /// F7 is left out because every row of this list is added with customer "", so there would
        /// be no customer for F7 to open.
        /// </summary>
        public wndMonitorItemCrossList(int courseNo, _008_Calc.MONITORITEMCROSSLISTCONDITIONS dSet, _020_db db) : base("商品配食クロス集計", "WNDMONITORITEMCROSSLIST", Color.Teal, courseNo, db)
        {
            RangeFields(dSet, true);
            StandardKeys(false);
        }

        /// <summary>
        /// Sums each item's delivered quantity per course into q (item code → course code →
        /// quantity), then builds one column per course seen and one row per item.
        /// </summary>
        protected override void Reload()
        {
            if (!DateOk("txtStartDate", "txtEndDate")) return;
            _008_Calc.MONITORITEMCROSSLISTCONDITIONS c = Range<_008_Calc.MONITORITEMCROSSLISTCONDITIONS>(courseNo);
            Dictionary<string, Dictionary<string, decimal>> q = new Dictionary<string, Dictionary<string, decimal>>();
            Calendars(c.tksCode, c.startDate, c.endDate, (tks, m, n) =>
            {
                // A customer that is not found, or has no course in this slot, is counted under
                // the course "", which CourseName shows as [コース未設定].
                string course = db.Tks.Get(tks)?.CourseCode[courseNo] ?? "";
                for (int i = 0; i < n; i++)
                {
                    // Lines with no quantity, and items the conditions filter out, are skipped, so
                    // an item only gets a row if something was delivered.
                    if (m[i].totalCount() == 0 || !ItemOk(m[i].itemCode, c)) continue;
                    if (!q.ContainsKey(m[i].itemCode)) q[m[i].itemCode] = new Dictionary<string, decimal>();
                    // For a course not yet in the item's map, TryGetValue leaves v at 0, so the
                    // first line simply stores its own count.
                    q[m[i].itemCode].TryGetValue(course, out decimal v);
                    q[m[i].itemCode][course] = v + m[i].totalCount();
                }
            });
            // Only courses that some item actually used become columns, sorted ordinally on
            // v6.getINDEXKETA(code) followed by the code.
            List<string> courses = q.Values.SelectMany(x => x.Keys).Distinct().OrderBy(x => v6.getINDEXKETA(x) + x, StringComparer.Ordinal).ToList();
            Column("商品CD", 6, true);
            Column("商品名", 20, false);
            foreach (string k in courses) Column(CourseName(k), 10, true);
            Column("合計", 10, true);
            // Zero prints as a blank cell, and "0.##" drops trailing zeros: 12.50 shows as "12.5"
            // and 3 as "3".
            Func<IEnumerable<decimal>, string[]> cells = v => v.Select(x => x == 0 ? "" : x.ToString("0.##")).ToArray();
            foreach (var item in q.OrderBy(x => v6.getINDEXKETA(x.Key) + x.Key, StringComparer.Ordinal))
            {
                decimal[] v = courses.Select(k => item.Value.TryGetValue(k, out decimal x) ? x : 0).ToArray();
                // For example, an item with 3 in course A and nothing in course B gives the cells
                // "3", "" and a row total of "3".
                Add("", false, new[] { item.Key, db.Item.GetName(item.Key) }.Concat(cells(v.Concat(new[] { v.Sum() }))).ToArray());
            }
            // Column totals add the course's quantity over every item; the last cell, t.Sum(), is
            // the grand total and equals the sum of the row totals.
            decimal[] t = courses.Select(k => q.Values.Sum(x => x.TryGetValue(k, out decimal v) ? v : 0)).ToArray();
            Add("", true, new[] { "", "** 合計 **" }.Concat(cells(t.Concat(new[] { t.Sum() }))).ToArray());
        }
    }
}
