// 入金・振分処理
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace telmerel
{
    /// <summary>
    /// Payments of the period sorted into groups by _020_db_Payment.PaymentList2_1: per payment class
    /// of the customers (集計 1), per class and delivery course (2) or collection course (3), each with
    /// the bills of its customers and the payments made; a group's customer is the one of its first
    /// payment (F7).
    /// </summary>
    public class wndPaymentList : wndPaymentListBase
    {
        public wndPaymentList(_008_Calc.PAYMENTMONITORWHERE dSet, _020_db db) : base("入金・振分処理", @"WNDPAYMENTLIST", Color.SeaGreen, db)
        {
            WhereFields(dSet, true, true);
            Column("入金種別", 14, false);
            Column("配達ｺｰｽ", 8, true);
            Column("集金ｺｰｽ", 8, true);
            Column("得意先", 16, false);
            Column("請求件数", 8, true);
            Column("請求額", 12, true);
            Column("入金件数", 8, true);
            Column("入金額", 12, true);
            Column("差額", 12, true);
            Column("摘要", 30, false);
            Key(1, "出力");
            Key(7, "得意先台帳");
            Key(8, "表示");
            Key(9, "閉じる");
        }

        protected override void Reload()
        {
            _008_Calc.PAYMENTMONITORWHERE w = Where();
            int s = w.sort == 2 ? 1 : w.sort == 3 ? 2 : 0;
            List<_020_db_Payment.PaymentListDType> data = db.Payment.PaymentList2_1(w, this).data.OrderBy(x => x.sortIndex[s], System.StringComparer.Ordinal).ToList();
            List<string[]> r = data.Select(x => new[] { x.paymentClassCode + " " + x.paymentClassName, x.hCourse, x.sCourse, x.tksName, x.ssub.Count.ToString(),
                v6.setNumStringTxt(x.seikyukingaku()), x.nsub.Count.ToString(), v6.setNumStringTxt(x.nyukinKingaku()), v6.setNumStringTxt(x.sagaku()), x.memo() }).ToList();
            List<string> t = data.Select(x => x.tksCode).ToList();
            r.Add(new[] { "** 合計 **", "", "", "", data.Sum(x => x.ssub.Count).ToString(), v6.setNumStringTxt(data.Sum(x => x.seikyukingaku())), data.Sum(x => x.nsub.Count).ToString(),
                v6.setNumStringTxt(data.Sum(x => x.nyukinKingaku())), v6.setNumStringTxt(data.Sum(x => x.sagaku())), "" });
            t.Add("");
            ShowRows(r, t);
        }
    }
}
