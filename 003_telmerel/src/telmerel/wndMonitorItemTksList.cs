// 商品配食集計表
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace telmerel
{
    /// <summary>
    /// What each item delivered to each customer of the course range in the period (delivery calendar of
    /// _008_Calc.takuhaiCalender): delivery days, quantity and amount per item and customer (route order),
    /// a subtotal per item and the total.
    /// </summary>
    public class wndMonitorItemTksList : wndMonitorListBase
    {
        /// <summary>
        /// F7 is offered because each detail row carries its customer code.
        /// </summary>
        public wndMonitorItemTksList(int courseNo, _008_Calc.MONITORITEMTKSLISTCONDITIONS dSet, _020_db db) : base("商品配食集計表", "WNDMONITORITEMTKSLIST", Color.OliveDrab, courseNo, db)
        {
            RangeFields(dSet, true);
            StandardKeys(true);
        }

        protected override void Reload()
        {
            if (!DateOk("txtStartDate", "txtEndDate")) return;
            _008_Calc.MONITORITEMTKSLISTCONDITIONS c = Range<_008_Calc.MONITORITEMTKSLISTCONDITIONS>(courseNo);
            // codes keeps c.tksCode's order, and later sorts each item's customers into that
            // order.
            List<string> codes = c.tksCode.ToList();
            // item → customer → delivery days, quantity, amount
            Dictionary<string, Dictionary<string, Tuple<HashSet<int>, decimal[]>>> sums = new Dictionary<string, Dictionary<string, Tuple<HashSet<int>, decimal[]>>>();
            Calendars(codes, c.startDate, c.endDate, (tks, m, n) =>
            {
                for (int i = 0; i < n; i++)
                {
                    // Zero-quantity lines and items the conditions reject are skipped, so no empty
                    // item or customer rows appear.
                    if (m[i].totalCount() == 0 || !ItemOk(m[i].itemCode, c)) continue;
                    string key = m[i].itemCode;
                    if (!sums.ContainsKey(key)) sums[key] = new Dictionary<string, Tuple<HashSet<int>, decimal[]>>();
                    // Item1 holds the day indexes with a delivery; Item2[0] is the quantity and
                    // Item2[1] the amount.
                    if (!sums[key].ContainsKey(tks)) sums[key][tks] = Tuple.Create(new HashSet<int>(), new decimal[2]);
                    var s = sums[key][tks];
                    // A HashSet counts a day once even when several lines of the same item and
                    // customer deliver on it; for example, two lines both delivering on day 3 add
                    // one day, not two.
                    for (int j = 0; j < m[i].dateCount; j++) if (Delivered(m[i], j) != 0) s.Item1.Add(j);
                    s.Item2[0] += m[i].totalCount();
                    s.Item2[1] += m[i].kingaku();
                }
            });
            Column("商品CD", 6, true);
            Column("商品名", 20, false);
            Column("ｺｰﾄﾞ", 6, true);
            Column("得意先名", 20, false);
            Column("日数", 4, true);
            Column("数量", 8, true);
            Column("金額", 10, true);
            decimal[] all = new decimal[3];
            foreach (var item in sums.OrderBy(x => v6.getINDEXKETA(x.Key) + x.Key, StringComparer.Ordinal))
            {
                string code = item.Key, name = db.Item.GetName(code);
                decimal[] sub = new decimal[3];
                // Customers are listed in their position in c.tksCode; every tks key comes from
                // codes, because Calendars only reports those.
                foreach (var t in item.Value.OrderBy(x => codes.IndexOf(x.Key)))
                {
                    // The day count is turned into a decimal so it can be added into sub and all
                    // along with quantity and amount.
                    decimal[] v = { t.Value.Item1.Count, t.Value.Item2[0], t.Value.Item2[1] };
                    Add(t.Key, false, code, name, t.Key, db.Tks.GetName(t.Key), v[0].ToString(), v[1].ToString("0.##"), v6.setNumStringTxt(v[2]));
                    for (int i = 0; i < 3; i++) sub[i] += v[i];
                }
                // The subtotal row shows how many customers received the item; its days figure is
                // the sum of each customer's days, so one date delivered to two customers counts
                // twice.
                Add("", true, "", "[" + code + "]" + db.Item.GetShortName(code), "", "【 " + item.Value.Count + " 件】", sub[0].ToString(), sub[1].ToString("0.##"), v6.setNumStringTxt(sub[2]));
                for (int i = 0; i < 3; i++) all[i] += sub[i];
            }
            Add("", true, "", "** 合計 **", "", "", all[0].ToString(), all[1].ToString("0.##"), v6.setNumStringTxt(all[2]));
        }
    }
}
