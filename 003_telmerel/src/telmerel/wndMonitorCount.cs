// 配食集計表
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace telmerel
{
    /// <summary>
    /// Quantities to deliver per item and day from the first day for the given days, for the customers
    /// of the course range (delivery calendar of _008_Calc.takuhaiCalender; items whose HonsuPrn is 2,
    /// like HaitatsuPrn for the route sheet, are left out). The customers delivered who have their
    /// birthday in those days make the birthday list. Output through wndMonitorCountOutputPrnSel
    /// (1-4 the table, 5-8 the birthday list, 10 the birthday list to the customer list) on the count
    /// table printer (PRINTER\COUNT).
    /// </summary>
    public class wndMonitorCount : wndMonitorListBase
    {
        /// <summary>
        /// Printer settings key handed to Print for both the table and the birthday list.
        /// </summary>
        const string PRNKEY = @"SOFTWARE\MITEBEX\QDELI5\PRINTER\COUNT";
        /// <summary>
        /// Column layout of the birthday list, used by outputs 5 to 8.
        /// </summary>
        readonly List<COLUMN> bCols = new List<COLUMN>
        {
            new COLUMN { Caption = "誕生日", Chars = 10, Right = false }, new COLUMN { Caption = "ｺｰﾄﾞ", Chars = 6, Right = true }, new COLUMN { Caption = "得意先名", Chars = 20, Right = false },
            new COLUMN { Caption = "年齢", Chars = 4, Right = true }, new COLUMN { Caption = "ｺｰｽ", Chars = 14, Right = false }, new COLUMN { Caption = "電話", Chars = 14, Right = false }
        };
        /// <summary>
        /// Rows of the birthday list, rebuilt by each Reload.
        /// </summary>
        readonly List<string[]> bRows = new List<string[]>();
        /// <summary>
        /// The customer code of each birthday row, passed on by output 10.
        /// </summary>
        readonly List<string> bTks = new List<string>();

        /// <summary>
        /// Builds its own boxes of a start date and a number of days instead of a period, and has
        /// no item range.
        /// </summary>
        public wndMonitorCount(int courseNo, _008_Calc.MONITORCOUNTCONDITIONS dSet, _020_db db) : base("配食集計表", "WNDMONITORCOUNT", Color.DarkGreen, courseNo, db)
        {
            Field("txtStartDate", "開始日", dSet.startDate, 110);
            Field("txtDays", "日数", dSet.days.ToString(), 40);
            Break();
            Field("txtCourse1", "コース", dSet.course1, 50);
            Field("txtCourse2", "～", dSet.course2, 50);
            Field("txtMaker", "メーカー", dSet.maker, 50);
            Field("txtItemClass", "商品分類", dSet.itemClass, 50);
            StandardKeys(false);
        }

        protected override void Reload()
        {
            // Cleared before the checks, so after a failed check the birthday outputs find
            // nothing.
            bRows.Clear();
            bTks.Clear();
            int days;
            if (!DateOk("txtStartDate") || !DaysOk("txtDays", out days)) return;
            string d1 = Val("txtStartDate");
            // One date string per day from the start; dates[days - 1] is the last day given to
            // Calendars.
            string[] dates = Enumerable.Range(0, days).Select(j => v6.dateSpan(d1, j)).ToArray();
            Dictionary<string, decimal[]> q = new Dictionary<string, decimal[]>();
            List<string> served = new List<string>();
            Calendars(Customers(Val("txtCourse1"), Val("txtCourse2")), d1, dates[days - 1], (tks, m, n) =>
            {
                bool any = false;
                for (int i = 0; i < n; i++)
                {
                    // Any item with a quantity marks the customer as served, even one left out
                    // below by HonsuPrn or by the maker and item class boxes.
                    any |= m[i].totalCount() != 0;
                    string code = m[i].itemCode;
                    if (m[i].totalCount() == 0 || v6.intValue(db.Item.Get(code)?.HonsuPrn) == 2 || !ItemOk(code, Val("txtMaker"), Val("txtItemClass"), "", "")) continue;
                    // The array is created only when an item first has a quantity, so only
                    // delivered items get a row.
                    if (!q.ContainsKey(code)) q[code] = new decimal[days];
                    for (int j = 0; j < days; j++) q[code][j] += Delivered(m[i], j);
                }
                if (any) served.Add(tks);
            });
            Column("商品CD", 6, true);
            Column("商品名", 20, false);
            foreach (string d in dates) Column(d.Substring(8, 2) + "(" + v6.getWeekDayStr(d) + ")", 6, true);
            Column("合計", 8, true);
            // Zero shows as an empty cell; other quantities show up to two decimals.
            Func<IEnumerable<decimal>, string[]> cells = v => v.Select(x => x == 0 ? "" : x.ToString("0.##")).ToArray();
            // Items are ordered ordinally by the padded code followed by the code itself.
            foreach (var item in q.OrderBy(x => v6.getINDEXKETA(x.Key) + x.Key, StringComparer.Ordinal))
            {
                Add("", false, new[] { item.Key, db.Item.GetName(item.Key) }.Concat(cells(item.Value.Concat(new[] { item.Value.Sum() }))).ToArray());
            }
            // Per-day totals over all items, with the grand total appended as the last cell.
            decimal[] t = Enumerable.Range(0, days).Select(j => q.Values.Sum(x => x[j])).ToArray();
            Add("", true, new[] { "", "** 合計 **" }.Concat(cells(t.Concat(new[] { t.Sum() }))).ToArray());

            // Dates form the outer loop, so the birthday list runs in date order and then in the
            // order the customers were served.
            foreach (string d in dates)
            {
                foreach (string tks in served)
                {
                    _020_db_Tks.DATA x = db.Tks.Get(tks);
                    // Month and day are compared as numbers with the MM and dd parts of the
                    // yyyy/MM/dd date; a code with no customer record is skipped.
                    if (x == null || v6.intValue(x.BirthMonth) != v6.intValue(d.Substring(5, 2)) || v6.intValue(x.BirthDay) != v6.intValue(d.Substring(8, 2))) continue;
                    // The age is the day's year less the birth year, so a customer born in year Y
                    // is shown as 80 on a day of year Y+80; with no birth year the cell stays
                    // empty.
                    int y = v6.intValue(x.BirthYear);
                    string k = x.CourseCode[courseNo];
                    bRows.Add(new[] { v6.dateShort5(d) + "(" + v6.getWeekDayStr(d) + ")", tks, x.Name, y > 0 ? (v6.intValue(d.Substring(0, 4)) - y).ToString() : "",
                        CourseName(k), x.Tel });
                    bTks.Add(tks);
                }
            }
        }

        protected override void prnSetting()
        {
            db.Md.prnSetting_Honsu();
        }

        protected override void Output()
        {
            // The output dialog opens over this window's bounds with this window's print settings.
            wndMonitorCountOutputPrnSel w = new wndMonitorCountOutputPrnSel(Left, Top, Width, Height, Text, Color.DarkGreen, new wndMonitorCountOutputPrnSel.prnSetting(prnSetting), db);
            if (w.ShowDialog(this) != DialogResult.OK) return;
            switch (w.result)
            {
                case 1:
                case 2:
                    // Results 2, 4, 6 and 8 pass true to Print or Export, and their odd partners
                    // pass false.
                    if (rows.Count > 0) Print(this, v6, prnSetting, w.result == 2, Text, PRNKEY, cols, rows, rowTotal);
                    break;
                case 3:
                case 4:
                    if (rows.Count > 0) Export(this, v6, w.result == 4, Text, cols, rows);
                    break;
                case 5:
                case 6:
                    // The birthday list has no total rows, so every row is flagged false.
                    if (bRows.Count > 0) Print(this, v6, prnSetting, w.result == 6, "誕生日リスト", PRNKEY, bCols, bRows, bRows.Select(x => false).ToList());
                    break;
                case 7:
                case 8:
                    if (bRows.Count > 0) Export(this, v6, w.result == 8, "誕生日リスト", bCols, bRows);
                    break;
                case 10:
                    // Duplicate codes are removed before the birthday customers are passed to
                    // M_TAKUHAI2.
                    if (bTks.Count > 0) db.Fn.functionExec(_000_qdeli.M_TAKUHAI2, -1, 1, bTks.Distinct().ToArray());
                    break;
            }
        }
    }
}
