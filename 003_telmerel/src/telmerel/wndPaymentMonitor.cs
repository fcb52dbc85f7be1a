// 入金データ（モニター）
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace telmerel
{
    /// <summary>
    /// The payment lines entered for the period (_020_db_Payment.Monitor). mode 1: the lines entered
    /// on the handheld terminals with their device (TerminalMonitor); the menu opens mode 0, whose F6
    /// opens mode 1 with its conditions when delivery navigation is on.
    /// </summary>
    public class wndPaymentMonitor : wndPaymentListBase
    {
        /// <summary>
        /// The mode is tested only as 1 or not 1. Mode 1 runs the terminal query and adds the
        /// device column. Any other value runs the plain monitor query.
        /// </summary>
        readonly int mode;

        /// <summary>
        /// The title and the second base argument both depend on the mode, so the two modes are
        /// stored under separate window names.
        /// </summary>
        public wndPaymentMonitor(_008_Calc.PAYMENTMONITORWHERE dSet, int mode, _020_db db) : base(mode == 1 ? "端末入金モニター" : "入金モニター", mode == 1 ? @"WNDPAYMENTMONITOR\TERMINAL" : @"WNDPAYMENTMONITOR", Color.SteelBlue, db)
        {
            this.mode = mode;
            WhereFields(dSet, false, false);
            Column("入金日", 10, false);
            Column("ｺｰﾄﾞ", 8, true);
            Column("得意先名", 20, false);
            Column("入金種別", 14, false);
            Column("入金額", 12, true);
            Column("摘要", 30, false);
            // The device column exists only in mode 1, so the rows Reload builds have 7 cells
            // there and 6 in mode 0.
            if (mode == 1) Column("端末", 16, false);
            Key(1, "出力");
            Key(7, "得意先台帳");
            // F6 is offered only in mode 0 while DeliNavi is enabled. functionMenu checks the same
            // condition again before it opens anything.
            if (mode == 0 && db.DeliNavi.Enabled()) Key(6, "端末入金");
            Key(8, "表示");
            Key(9, "閉じる");
        }

        protected override void functionMenu(int index)
        {
            // Opens a second monitor in mode 1 with the current conditions from Where(), so the
            // terminal view starts from the same filter. Every other key goes to the base class.
            if (index == 6 && mode == 0 && db.DeliNavi.Enabled()) new wndPaymentMonitor(Where(), 1, db).Show();
            else base.functionMenu(index);
        }

        protected override void Reload()
        {
            _008_Calc.PAYMENTMONITORWHERE w = Where();
            List<string[]> r;
            List<string> t;
            decimal sum;
            if (mode == 1)
            {
                // Both input dates are passed empty. The customer, the period and each
                // payment-kind flag are copied field by field from the current conditions.
                var d = db.Payment.TerminalMonitor(new _008_Calc.PAYMENTTERMINALMONITORCONDITIONS { tkscode = w.tksCode, date1 = w.date1, date2 = w.date2, inputdate1 = "", inputdate2 = "",
                    syukin = w.syukin, futo = w.futo, jisan = w.jisan, furikomi = w.furikomi, hikiotoshi = w.hikiotoshi, hoka = w.hoka }, this);
                // The cells follow the column order set in the constructor. The payment kind shows
                // its code and name joined by a space.
                r = d.Select(x => new[] { x.date, x.tksCode, x.tksName, x.paymentClassCode + " " + x.paymentClassName, v6.setNumStringTxt(x.nyukinKingaku), x.memo, x.devicename }).ToList();
                // t holds each row's customer code, index for index with r.
                t = d.Select(x => x.tksCode).ToList();
                sum = d.Sum(x => x.nyukinKingaku);
            }
            else
            {
                var d = db.Payment.Monitor(w, this);
                r = d.Select(x => new[] { x.date, x.tksCode, x.tksName, x.paymentClassCode + " " + x.paymentClassName, v6.setNumStringTxt(x.nyukinKingaku), x.memo }).ToList();
                t = d.Select(x => x.tksCode).ToList();
                sum = d.Sum(x => x.nyukinKingaku);
            }
            // The total row starts as 7 cells and is cut by Take to 6 in mode 0 so it matches the
            // column count. For example, in mode 0 the trailing "" is dropped.
            r.Add(new[] { "", "", "** 合計 **", "", v6.setNumStringTxt(sum), "", "" }.Take(mode == 1 ? 7 : 6).ToArray());
            // An empty code for the total row keeps t the same length as r.
            t.Add("");
            ShowRows(r, t);
        }
    }
}
