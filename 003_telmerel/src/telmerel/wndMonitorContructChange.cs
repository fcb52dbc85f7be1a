// 契約増減一覧
using System;
using System.Drawing;
using System.Linq;

namespace telmerel
{
    /// <summary>
    /// Contract lines per item of the customers of the course range: in force on the first day (期首),
    /// started (開始) and stopped or ended (停止・終了) in the period, in force on the last day (期末)
    /// and the change. A line is in force from Date1 to Date2 unless a 停止 / 解約 line covers the day.
    /// </summary>
    public class wndMonitorContructChange : wndMonitorListBase
    {
        public wndMonitorContructChange(int courseNo, _008_Calc.MONITORCONTRUCTCHANGECONDITIONS dSet, _020_db db) : base("契約増減一覧", "WNDMONITORCONTRUCTCHANGE", Color.DarkCyan, courseNo, db)
        {
            RangeFields(dSet, true);
            StandardKeys(false);
        }

        protected override void Reload()
        {
            if (!DateOk("txtStartDate", "txtEndDate")) return;
            _008_Calc.MONITORCONTRUCTCHANGECONDITIONS c = Range<_008_Calc.MONITORCONTRUCTCHANGECONDITIONS>(courseNo);
            var rows = Contracts(c.tksCode.Take(c.tksCodeSize).ToList()).Where(x => ItemOk(x.Item2, c)).ToList();
            var stops = rows.Where(x => x.Item1.BaseIndexStr.Length == 0 && (x.Item1.TypeStr == "3" || x.Item1.TypeStr == "4")).ToLookup(x => x.Item1.TksIndex + "/" + x.Item1.RefIndexStr, x => x.Item1);
            Func<string, string, string, bool> within = (d, d1, d2) => (d1.Length == 0 || string.CompareOrdinal(d1, d) <= 0) && (d2.Length == 0 || string.CompareOrdinal(d, d2) <= 0);
            Func<_008_Calc.DBCONTRACT, string, bool> inForce = (b, d) => within(d, b.Date1, b.Date2) && !stops[b.TksIndex + "/" + b.BaseIndexStr].Any(s => within(d, s.Date1, s.Date2));
            var started = ContractEvents(c, true).ToLookup(x => x.itemCode);
            var stopped = ContractEvents(c, false).ToLookup(x => x.itemCode);
            Column("商品CD", 6, true);
            Column("商品名", 20, false);
            Column("期首", 8, true);
            Column("開始", 8, true);
            Column("停止・終了", 10, true);
            Column("期末", 8, true);
            Column("増減", 8, true);
            int[] sum = new int[5];
            foreach (var g in rows.Where(x => x.Item1.BaseIndexStr.Length > 0).GroupBy(x => x.Item2).OrderBy(x => v6.getINDEXKETA(x.Key), StringComparer.Ordinal))
            {
                int[] n = { g.Count(x => inForce(x.Item1, c.startDate)), started[g.Key].Count(), stopped[g.Key].Count(), g.Count(x => inForce(x.Item1, c.endDate)), 0 };
                n[4] = n[3] - n[0];
                if (n.All(x => x == 0)) continue;
                for (int i = 0; i < 5; i++) sum[i] += n[i];
                Add("", false, new[] { g.Key, db.Item.GetName(g.Key) }.Concat(n.Select(x => x.ToString())).ToArray());
            }
            Add("", true, new[] { "", "** 合計 **" }.Concat(sum.Select(x => x.ToString())).ToArray());
        }
    }
}
