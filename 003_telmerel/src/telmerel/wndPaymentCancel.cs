// 入金の取消
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace telmerel
{
    /// <summary>
    /// Payment lines that may still be taken back (_020_db_Payment.GetCancelList: after the customer's
    /// last bill, not entered with a sale); Space / double-click marks a line, F2 marks all or none,
    /// F3 deletes the marked lines behind the delete password (CancelRemove).
    /// </summary>
    public class wndPaymentCancel : wndPaymentListBase
    {
        /// <summary>
        /// Lines as returned by GetCancelList for the last F8.
        /// </summary>
        List<_020_db_Payment.CANCELDType> list = new List<_020_db_Payment.CANCELDType>();
        /// <summary>
        /// mark[i] belongs to list[i]; both lists always have the same length, and every Reload
        /// resets all marks to false.
        /// </summary>
        List<bool> mark = new List<bool>();

        public wndPaymentCancel(_020_db db) : base("入金の取消", @"WNDPAYMENTCANCEL", Color.Firebrick, db)
        {
            string d = v6.timeToDay();
            // The period defaults to the first of this month through today.
            Field("txtDate1", "日付", d.Substring(0, 8) + "01", 110);
            Field("txtDate2", "～", d, 110);
            Field("txtTksCode", "得意先", "", 80);
            Field("txtHCourse1", "配達コース", "", 50);
            Field("txtHCourse2", "～", "", 50);
            Field("txtSCourse1", "集金コース", "", 50);
            Field("txtSCourse2", "～", "", 50);
            // The starting value 1 selects index 0. Reload sends SelectedIndex + 1, so the modes
            // are 1 to 3 in the order listed.
            Choice("cmbHikiotoshi", "口座振替", 1, "1:すべて", "2:口座振替のみ", "3:口座振替以外");
            Choice("cmbOroshi", "卸", 1, "1:すべて", "2:卸以外", "3:卸のみ");
            Column("取消", 4, false);
            Column("入金日", 10, false);
            Column("ｺｰﾄﾞ", 8, true);
            Column("得意先名", 20, false);
            Column("卸", 4, false);
            Column("入金種別", 14, false);
            Column("入金額", 12, true);
            Key(2, "全選択");
            Key(3, "取消");
            Key(8, "表示");
            Key(9, "閉じる");
            listView1.DoubleClick += (s, e) => Toggle();
            listView1.KeyDown += (s, e) => { if (e.KeyCode == Keys.Space) Toggle(); };
        }

        protected override void Reload()
        {
            // GetCancelList runs through db.MySql.Execute with the boxes packed into an anonymous
            // parameter object.
            var r = db.MySql.Execute("取得中･･･", new
            {
                date1 = Val("txtDate1"), date2 = Val("txtDate2"), sTks1 = Val("txtTksCode"), hCourse1 = Val("txtHCourse1"), hCourse2 = Val("txtHCourse2"),
                sCourse1 = Val("txtSCourse1"), sCourse2 = Val("txtSCourse2"),
                hikiotoshimode = ((ComboBox)panel1.Controls["cmbHikiotoshi"]).SelectedIndex + 1, oroshimode = ((ComboBox)panel1.Controls["cmbOroshi"]).SelectedIndex + 1
            }, db.Payment.GetCancelList, this);
            // Any status but OK, or a null result, gives an empty list, so mark and the rows stay
            // the same length.
            list = r.Status == _400_MySql.MySql.WNDSQLSTATUS.OK && r.Obj != null ? (List<_020_db_Payment.CANCELDType>)r.Obj : new List<_020_db_Payment.CANCELDType>();
            mark = list.Select(x => false).ToList();
            ShowList(null);
        }

        void ShowList(int? top)
        {
            // Row i shows ○ when list[i] is marked.
            ShowRows(list.Select((x, i) => new[] { mark[i] ? "○" : "", x.date, x.tksCode, x.tksName, x.oroshiStr, x.paymentClassCode + " " + x.paymentClassName, v6.setNumStringTxt(x.kingaku) }).ToList(),
                list.Select(x => x.tksCode).ToList());
            // The toggled row is selected again, so further Space presses act on the same line.
            if (top.HasValue && top.Value < list.Count) listView1.SelectedIndices.Add(top.Value);
        }

        void Toggle()
        {
            // Does nothing when no row is selected.
            if (listView1.SelectedIndices.Count == 0) return;
            int i = listView1.SelectedIndices[0];
            mark[i] = !mark[i];
            ShowList(i);
        }

        protected override void functionMenu(int index)
        {
            switch (index)
            {
                case 2:
                    // If any line is unmarked, all are marked; otherwise all are cleared. With
                    // three lines and one marked, F2 marks all three, and a second F2 clears them.
                    bool all = mark.Any(x => !x);
                    mark = mark.Select(x => all).ToList();
                    ShowList(null);
                    break;
                case 3:
                    // Collects the lines whose mark is set, matched by index.
                    List<_020_db_Payment.CANCELDType> sel = list.Where((x, i) => mark[i]).ToList();
                    if (sel.Count == 0)
                    {
                        v6.sxMsgBoxCritical("取消す入金を選択してください。", Text);
                        break;
                    }
                    // The delete password is asked only after at least one line is marked.
                    if (!v6.deleteCheck(db.DeletePassword, Text)) break;
                    // The message shows the count that CancelRemove returns.
                    int n = db.Payment.CancelRemove(sel, this);
                    v6.sxMsgBox(n + " 件の入金を取消しました", 4, Text);
                    // Reading again drops the removed lines and clears the marks.
                    Reload();
                    break;
                default:
                    base.functionMenu(index);
                    break;
            }
        }
    }
}
