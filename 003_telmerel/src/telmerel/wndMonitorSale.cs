// 売上伝票一覧
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MySql.Data.MySqlClient;

namespace telmerel
{
    /// <summary>
    /// The sales slips of the period (of one customer, or all): one row per slip with its first item,
    /// quantity and amount, and the total. F5 opens the slip in the sales slip window (mode 1 = the slip
    /// of the row id, as wndSale2 reads it).
    /// </summary>
    public class wndMonitorSale : wndMonitorListBase
    {
        readonly List<int> rowSlip = new List<int>();

        public wndMonitorSale(_008_Calc.MONITORSALECONDITIONS dSet, _020_db db) : base("売上伝票一覧", "WNDMONITORSALE", Color.SteelBlue, -1, db)
        {
            Field("txtDate1", "日付", dSet.date1, 110);
            Field("txtDate2", "～", dSet.date2, 110);
            Field("txtTksCode", "得意先", dSet.tksCode, 80);
            Key(1, "出力");
            Key(5, "伝票");
            Key(7, "得意先台帳");
            Key(8, "表示");
            Key(9, "閉じる");
        }

        protected override void Reload()
        {
            rowSlip.Clear();
            if (!DateOk("txtDate1", "txtDate2")) return;
            List<_020_db_Sale.DATASUB> lines;
            using (MySqlConnection con = db.MySql.Connect()) lines = db.Sale.ListSub(Val("txtTksCode"), Val("txtDate1"), Val("txtDate2"), con);
            Column("日付", 10, false);
            Column("伝票No", 8, true);
            Column("ｺｰﾄﾞ", 6, true);
            Column("得意先名", 20, false);
            Column("明細", 24, false);
            Column("数量", 8, true);
            Column("金額", 10, true);
            decimal q = 0, k = 0;
            foreach (var s in lines.GroupBy(x => x.refid))
            {
                _020_db_Sale.DATASUB f = s.First();
                decimal sq = s.Sum(x => v6.decimalValue(x.Suryo)), sk = s.Sum(x => v6.decimalValue(x.Kingaku));
                Add(f.TksCode, false, f.Date, f.Code, f.TksCode, db.Tks.GetName(f.TksCode), f.ItemName + (s.Count() > 1 ? " 他" + (s.Count() - 1) + "件" : ""), sq.ToString("0.##"), v6.setNumStringTxt(sk));
                rowSlip.Add(f.refid);
                q += sq;
                k += sk;
            }
            Add("", true, "", "", "", "** 合計 " + rowSlip.Count + " 件 **", "", q.ToString("0.##"), v6.setNumStringTxt(k));
            rowSlip.Add(0);
        }

        protected override void functionMenu(int index)
        {
            if (index == 5 && listView1.SelectedIndices.Count > 0 && rowSlip[listView1.SelectedIndices[0]] > 0) db.Md.wndSaleOpen(1, rowSlip[listView1.SelectedIndices[0]], "", "");
            else base.functionMenu(index);
        }
    }
}
