// カレンダー型売上推移表
using System.Drawing;
using System.Linq;

namespace telmerel
{
    /// <summary>
    /// Sales of each day of the period laid out as a calendar, one row per week (Sunday to Saturday) with
    /// the week's total: the amounts the customers of the course range were delivered (contracts and
    /// sales slips, through _008_Calc.takuhaiCalender).
    /// </summary>
    public class wndMonitorCalender : wndMonitorListBase
    {
        /// <summary>
        /// No course slot is given (-1), and RangeFields below omits the item boxes.
        /// </summary>
        public wndMonitorCalender(_008_Calc.MONITORCALENDERCONDITIONS dSet, _020_db db) : base("カレンダー型売上推移表", "WNDMONITORCALENDER", Color.DarkSlateBlue, -1, db)
        {
            RangeFields(dSet.startDate, dSet.endDate, dSet.course1, dSet.course2, false, "", "", "", "");
            StandardKeys(false);
        }

        protected override void Reload()
        {
            if (!DateOk("txtStartDate", "txtEndDate")) return;
            string d1 = Val("txtStartDate"), d2 = Val("txtEndDate");
            // There is one slot per day with the last day included, so a period of seven days has
            // seven entries.
            decimal[] day = new decimal[v6.dateDiff(d1, d2) + 1];
            Calendars(Customers(Val("txtCourse1"), Val("txtCourse2")), d1, d2, (tks, m, n) =>
            {
                for (int i = 0; i < n; i++)
                {
                    // Day j counts from the start date; the delivered quantity times the unit
                    // price adds to that day's sales.
                    for (int j = 0; j < m[i].dateCount; j++) day[j] += Delivered(m[i], j) * m[i].tanka;
                }
            });
            Column("週", 12, false);
            foreach (string w in new[] { "日", "月", "火", "水", "木", "金", "土" }) Column(w, 12, true);
            Column("週計", 12, true);
            // A negative start puts the first row on the weekday before the start date: if the
            // start date's weekday number is 3, cells -3 to -1 are left blank.
            int first = -v6.getWeekDayNumber(d1);
            decimal[] col = new decimal[8];
            for (int s = first; s < day.Length; s += 7)
            {
                string[] r = new string[9];
                decimal week = 0;
                for (int w = 0; w < 7; w++)
                {
                    int j = s + w;
                    // Cells before the start or after the end stay empty and add nothing to the
                    // week or column totals.
                    r[w + 1] = j < 0 || j >= day.Length ? "" : v6.dateSpan(d1, j).Substring(8, 2) + "日 " + v6.setNumStringTxt(day[j]);
                    if (j < 0 || j >= day.Length) continue;
                    week += day[j];
                    col[w] += day[j];
                }
                // The row label is the date of the row's first cell, which for the first row can
                // lie before the period.
                r[0] = v6.dateShort5(v6.dateSpan(d1, s)) + "～";
                r[8] = v6.setNumStringTxt(week);
                // The last total column sums the week totals, so it equals the sum of the seven
                // day columns.
                col[7] += week;
                Add("", false, r);
            }
            Add("", true, new[] { "** 合計 **" }.Concat(col.Select(x => v6.setNumStringTxt(x))).ToArray());
        }
    }
}
