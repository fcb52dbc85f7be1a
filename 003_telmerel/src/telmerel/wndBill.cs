// 請求書発行
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using S = telmerel._008_Calc.K_SEIKYUDATATYPE;

namespace telmerel
{
    /// <summary>
    /// Monthly bills of the customers closing on 請求締日 (date2; "" = the end of last month): F8 lists
    /// them, the stored bill (作成済) or the one _008_Calc would make (未作成); F5 作成 stores the new ones;
    /// F1 印刷 prints the stored ones through db.PrnBill (PRINTER\BILL; FormatMaxLine bills a sheet; wholesale customers
    /// through db.PrintSKS) and,
    /// when flag (L_F_SEIKYU, the 封筒 choice of wndBillSelect1), their envelopes (PRINTER\FUTO).
    /// tksCode: the customer the caller fixes ("" = all).
    /// </summary>
    public class wndBill : wndPaymentListBase
    {
        /// <summary>
        /// Set once at construction. It adds （封筒） to the title and makes Print also print
        /// envelopes.
        /// </summary>
        readonly bool flag;
        /// <summary>
        /// bills and stored are parallel: stored[i] tells whether bills[i] came from the stored
        /// bill index. Reload rebuilds both together, and PrintStored and F5 rely on the indexes
        /// matching.
        /// </summary>
        List<S> bills = new List<S>();
        List<bool> stored = new List<bool>();

        public wndBill(string tksCode, string date2, bool flag, _020_db db) : this("請求書発行", "WNDBILL", Color.SteelBlue, tksCode, date2, flag, db) { }

        /// <summary>
        /// Lets a derived window reuse the conditions, columns and keys with its own title,
        /// registry name and colour.
        /// </summary>
        protected wndBill(string title, string regName, Color col, string tksCode, string date2, bool _flag, _020_db db) : base(_flag ? title + "（封筒）" : title, regName, col, db)
        {
            flag = _flag;
            // Without a valid date2, the default keeps the current year-month prefix, appends 01,
            // and steps back one day to give the end of last month.
            Field("txtDate2", "請求締日", v6.isDate(date2) ? date2 : v6.dateSpan(v6.timeToDay().Substring(0, 8) + "01", -1), 110);
            Field("txtTks1", "得意先", tksCode, 80);
            Field("txtTks2", "～", tksCode, 80);
            Field("txtHCourse1", "配達コース", "", 50);
            Field("txtHCourse2", "～", "", 50);
            Field("txtSCourse1", "集金コース", "", 50);
            Field("txtSCourse2", "～", "", 50);
            Column("ｺｰﾄﾞ", 8, true);
            Column("得意先名", 20, false);
            Column("請求期間", 21, false);
            Column("前回請求額", 10, true);
            Column("入金額", 10, true);
            Column("繰越額", 10, true);
            Column("お買上額", 10, true);
            Column("消費税", 9, true);
            Column("今回請求額", 10, true);
            Column("状態", 6, false);
            Key(1, "印刷");
            Key(5, "作成");
            Key(7, "得意先台帳");
            Key(8, "表示");
            Key(9, "閉じる");
        }

        protected override void Reload()
        {
            string d2 = Val("txtDate2");
            // Both lists are reset before the date check, so an invalid closing date shows an
            // empty list.
            bills = new List<S>();
            stored = new List<bool>();
            if (v6.isDate(d2))
            {
                using (MySqlConnection con = db.MySql.Connect())
                {
                    // The stored bill index is read once per reload and shared by the course
                    // lookups, the stored-bill search and seikyu_makeData.
                    List<_008_Calc.DBBILLINDEX> index = db.Calc.BillDbList(true, con);
                    foreach (_020_db_Tks.DATA t in db.Tks.List().Where(x => InRange(v6, x.Code, Val("txtTks1"), Val("txtTks2"))).OrderBy(x => v6.getINDEXKETA(x.Code)))
                    {
                        // A customer is skipped when either the delivery course or the collection
                        // course on the closing date falls outside its range.
                        if (!InRange(v6, db.Tks.GetHaitatsuCourse(t.Code, d2, _020_db_Tks.HMODE.UNCHECK, index, con), Val("txtHCourse1"), Val("txtHCourse2"))
                            || !InRange(v6, db.Tks.GetSyukinCourse(t.Code, d2, _020_db_Tks.HMODE.UNCHECK, index, con), Val("txtSCourse1"), Val("txtSCourse2"))) continue;
                        // Matches a stored bill only when its closing date is exactly d2; if
                        // several match, the last one in the index is used.
                        _008_Calc.DBBILLINDEX b = index.LastOrDefault(x => x.TksCode == t.Code && x.Date2 == d2);
                        S sd = new S();
                        // A stored bill is read back; otherwise one is computed, and a customer
                        // for whom seikyu_makeData returns false gets no row.
                        if (b != null) sd = db.Calc.seikyu_getData(b, con);
                        else if (!db.Calc.seikyu_makeData(t.Code, d2, index, ref sd, con)) continue;
                        bills.Add(sd);
                        stored.Add(b != null);
                    }
                }
            }
            // Row keys are the customer codes, in the same order as bills.
            ShowRows(bills.Select((x, i) => new[] { x.tksCode, x.tksName, x.date1 + "～" + x.date2, v6.setNumStringTxt(x.s0), v6.setNumStringTxt(x.s1), v6.setNumStringTxt(x.s2),
                v6.setNumStringTxt(x.s3), x.s4, v6.setNumStringTxt(x.s5), stored[i] ? "作成済" : "未作成" }).ToList(), bills.Select(x => x.tksCode).ToList());
        }

        /// <summary>prints (preview: previews) the stored bills listed</summary>
        protected virtual void Print(List<S> list, bool preview)
        {
            // customers of a wholesale class (Tks.Oroshi) get the wholesale bill (_018_PrintSKS, their SKS setting)
            List<S> oroshi = list.Where(x => db.Tks.Oroshi(x.tksCode)).ToList();
            // Wholesale bills go one by one to PrintSKS on one connection and are removed from the
            // list; if nothing is left, neither bills nor envelopes are printed here.
            if (oroshi.Count > 0)
            {
                using (MySqlConnection con = db.MySql.Connect()) foreach (S sd in oroshi) db.PrintSKS.PrintSKS(sd, db.Md, con);
                list = list.Except(oroshi).ToList();
                if (list.Count == 0) return;
            }
            // Initialise, queue each bill, then flush: prnBillFree sends the queued bills out.
            db.PrnBill.prnBillinitialize();
            foreach (S sd in list) db.PrnBill.prnBill(sd, true, true);
            db.PrnBill.prnBillFree(true, true);
            // Envelopes print only for the 封筒 variant, for the same non-wholesale bills.
            if (!flag) return;
            db.PrnBill.prnFutoinitialize();
            foreach (S sd in list) db.PrnBill.prnFuto(sd, true);
        }

        protected void PrintStored(bool preview)
        {
            // Only the rows marked 作成済 are printed, using the index shared with stored.
            List<S> list = bills.Where((x, i) => stored[i]).ToList();
            if (list.Count == 0) v6.sxMsgBoxCritical("作成済の請求書がありません。", Text);
            else if (preview || v6.sxMsgBox(list.Count + " 件の請求書を印刷します", 17, Text) == DialogResult.OK) Print(list, preview);
        }

        protected override void functionMenu(int index)
        {
            switch (index)
            {
                case 1:
                    PrintStored(false);
                    break;
                case 5:
                    // F5 takes the rows marked 未作成, which Reload computed but did not store.
                    List<S> make = bills.Where((x, i) => !stored[i]).ToList();
                    if (make.Count == 0)
                    {
                        v6.sxMsgBoxCritical("作成する請求書がありません。", Text);
                        break;
                    }
                    if (v6.sxMsgBox(make.Count + " 件の請求書を作成します", 17, Text) != DialogResult.OK) break;
                    // All stops at the first bill whose seikyu_save returns false, so later bills
                    // in the list are not saved in that run.
                    var r = db.MySql.Execute("登録中･･･", null, (o, con) => make.All(x => db.Calc.seikyu_save(x, con)), this);
                    // On failure the list is still reloaded, so the 状態 column shows which bills
                    // were stored.
                    if (r.Status != _400_MySql.MySql.WNDSQLSTATUS.OK || !(bool)r.Obj) v6.sxMsgBoxCritical("作成できませんでした。", Text);
                    Reload();
                    break;
                // Other keys, including F7 得意先台帳, F8 表示 and F9 閉じる, are handled by the base
                // window.
                default:
                    base.functionMenu(index);
                    break;
            }
        }
    }
}
