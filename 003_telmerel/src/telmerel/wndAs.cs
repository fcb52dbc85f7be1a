// 継続率集計（楽々アトカウくん）
using System;
using System.Drawing;
using System.Linq;

namespace telmerel
{
    /// <summary>
    /// Customer continuation rate: the customers whose contract began (KDate) in the period, by month,
    /// and how many of them still had a contract on the base date (契約中, or cancelled after it) or had
    /// cancelled by then. The print heading carries the company of md.asCompany (PRINTER\AS or the shop).
    /// mode / id: the menu passes 0, 0 (as to the masters); nothing reads them.
    /// </summary>
    public class wndAs : wndMonitorListBase
    {
        public wndAs(int mode, int id, _020_db db) : base("継続率集計", "WNDAS", Color.Purple, -1, db)
        {
            string d = v6.timeToDay();
            int ym = v6.intValue(d.Substring(0, 4)) * 12 + v6.intValue(d.Substring(5, 2)) - 12;
            Field("txtDate1", "契約日", (ym / 12).ToString("0000") + "/" + (ym % 12 + 1).ToString("00") + "/01", 110);
            Field("txtDate2", "～", d, 110);
            Field("txtBaseDate", "基準日", d, 110);
            StandardKeys(false);
            prnTitle = Text + "  " + db.Md.asCompany().name;
        }

        protected override void Reload()
        {
            if (!DateOk("txtDate1", "txtDate2") || !DateOk("txtBaseDate")) return;
            string d1 = Val("txtDate1"), d2 = Val("txtDate2"), b = Val("txtBaseDate");
            Column("契約年月", 8, false);
            Column("新規件数", 8, true);
            Column("継続件数", 8, true);
            Column("解約件数", 8, true);
            Column("継続率(%)", 10, true);
            Func<_020_db_Tks.DATA, bool> going = x => v6.intValue(x.KFlag) == 1 || (v6.isDate(x.KaiyakuDate) && string.CompareOrdinal(x.KaiyakuDate, b) > 0);
            int[] all = new int[2];
            Func<string, int, int, string[]> cells = (k, n, g) => new[] { k, n.ToString(), g.ToString(), (n - g).ToString(), n == 0 ? "" : (g * 100m / n).ToString("0.0") };
            foreach (var m in db.Tks.List().Where(x => v6.isDate(x.KDate) && string.CompareOrdinal(x.KDate, d1) >= 0 && string.CompareOrdinal(x.KDate, d2) <= 0 && string.CompareOrdinal(x.KDate, b) <= 0)
                .GroupBy(x => x.KDate.Substring(0, 7)).OrderBy(x => x.Key, StringComparer.Ordinal))
            {
                int n = m.Count(), g = m.Count(going);
                Add("", false, cells(m.Key, n, g));
                all[0] += n;
                all[1] += g;
            }
            Add("", true, cells("合計", all[0], all[1]));
        }
    }
}
