// 得意先リスト
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace telmerel
{
    /// <summary>
    /// Customer (DM) list: initializeMode 1 lists exactly tksList (the views' "得意先リストへ"), else the
    /// customers meeting the conditions. F8 条件 sets new conditions (INIT_RESTART), F5 追加 adds the
    /// customers meeting more conditions (ADD), F6 絞込 keeps those of the list meeting them (SQUEEZE).
    /// Space marks a row; F2 prints address labels (md.prn_label) and F3 postcards (md.prn_hagaki) of the
    /// marked rows, or of all when none is marked. Rows are md.tksDType_GetData in the order chosen
    /// (its sortIndex).
    /// </summary>
    public class wndTksDMListView : wndMonitorListBase
    {
        /// <summary>
        /// Keeps a list of customer codes and shows it sorted. Reload turns codes into data through
        /// db.Md.tksDType_GetData, ordered by the chosen sort key. Apply runs Match with the
        /// current where over every customer and merges the hits into the list by flag. Marks live
        /// in marked by code, so they survive reloads and re-sorting.
        /// </summary>
        _010_Module.TKSDMLISTWHERE where;
        /// <summary>
        /// Customer codes in list order; Reload leaves out those whose data has an id below 0.
        /// </summary>
        List<string> codes;
        List<_010_Module.TKSLISTDType> data = new List<_010_Module.TKSLISTDType>();
        readonly HashSet<string> marked = new HashSet<string>();

        public wndTksDMListView(_010_Module.TKSDMLISTWHERE where, _010_Module.intTKSDMLISTFlags flags, int initializeMode, string[] tksList, _020_db db)
            : base("得意先リスト", @"WNDTKSDMLIST\VIEW", Color.Chocolate, -1, db)
        {
            this.where = where;
            // Given codes are kept once each, with blanks dropped and null treated as none.
            // Otherwise the list is Apply on an empty list, which is empty for SQUEEZE.
            codes = initializeMode == 1 ? (tksList ?? new string[0]).Where(x => !string.IsNullOrEmpty(x)).Distinct().ToList() : Apply(flags, new List<string>());
            Choice("cmbSort", "並び順", 2, "1:登録順", "2:コード順", "3:カナ順", "4:郵便番号順", "5:誕生日順", "6:配達コース順", "7:集金コース順", "8:紹介者順", "9:契約日順", "10:契約状態順")
                .SelectedIndexChanged += (s, e) => Fill();
            Key(1, "出力");
            Key(2, "ラベル印刷");
            Key(3, "ハガキ印刷");
            Key(5, "追加");
            Key(6, "絞込");
            Key(7, "得意先台帳");
            Key(8, "条件");
            Key(9, "閉じる");
            listView1.KeyDown += (s, e) =>
            {
                if (e.KeyCode != Keys.Space || listView1.SelectedIndices.Count == 0) return;
                int i = listView1.SelectedIndices[0];
                // Guards against a selected index beyond data.
                if (i >= data.Count) return;
                data[i].selection = !data[i].selection;
                // The mark is kept by code in marked as well as in the row, so Reload can restore
                // it. Only the first cell changes, then the list is redrawn.
                if (!data[i].selection) marked.Remove(data[i].code);
                else marked.Add(data[i].code);
                rows[i][0] = data[i].selection ? "○" : "";
                listView1.Invalidate();
            };
        }

        /// <summary>the list after conditions with the flag: ADD list + matches, SQUEEZE list ∩ matches, else the matches</summary>
        List<string> Apply(_010_Module.intTKSDMLISTFlags flags, List<string> list)
        {
            // Hits keep db.Tks.List order. For example, with list [A, B, C] and hits [C, D], ADD
            // gives [A, B, C, D], SQUEEZE gives [C], and any other flag gives [C, D].
            List<string> hit = db.Tks.List().Where(x => Match(db.Md.tksDType_GetData(x.Code))).Select(x => x.Code).ToList();
            if (flags == _010_Module.intTKSDMLISTFlags.ADD) return list.Concat(hit.Where(x => !list.Contains(x))).ToList();
            if (flags == _010_Module.intTKSDMLISTFlags.SQUEEZE) return list.Where(hit.Contains).ToList();
            return hit;
        }

        /// <summary>
        /// Ranges (code, age, birth month: numbers; kana, dates: text; "" = open), codes equal, memo
        /// contained in the memo / delivery memos, DM 2 only those sent DM, 3 only those not, kFlag 1
        /// under contract (KFlag 1), 2 cancelled.
        /// </summary>
        bool Match(_010_Module.TKSLISTDType o)
        {
            _010_Module.TKSDMLISTWHERE w = where;
            // With both bounds blank, every value passes, even a blank one. A set bound needs a
            // non-blank value compared by intValue: with code1 "100" and code2 "", "150" passes
            // and "" fails.
            Func<string, string, string, bool> num = (v, a, b) => (v6.srTrim(a).Length == 0 && v6.srTrim(b).Length == 0)
                || (v6.srTrim(v).Length > 0 && (v6.srTrim(a).Length == 0 || v6.intValue(v) >= v6.intValue(a)) && (v6.srTrim(b).Length == 0 || v6.intValue(v) <= v6.intValue(b)));
            // The comparison is ordinal, and the upper bound also admits values that start with
            // it: kana2 "カ" admits "カワ", which sorts after "カ".
            Func<string, string, string, bool> text = (v, a, b) => (v6.srTrim(a).Length == 0 || string.CompareOrdinal(v, a) >= 0)
                && (v6.srTrim(b).Length == 0 || string.CompareOrdinal(v, b) <= 0 || v.StartsWith(b));
            Func<string, string, bool> eq = (v, a) => v6.srTrim(a).Length == 0 || v6.srTrim(a) == v6.srTrim(v);
            // dm 2 keeps customers whose DMResign is not 2, dm 3 keeps only those with 2, and any
            // other value keeps all.
            int dm = v6.intValue(w.dmResignMode);
            // kFlag only asks whether the customer's KFlag is 1: condition "1" keeps KFlag 1, and
            // "2" keeps every other value. A date range set on either side excludes customers with
            // no such date.
            return o.id >= 0 && num(o.code, w.code1, w.code2) && text(o.kana, w.kana1, w.kana2) && eq(o.sex, w.sex)
                && num(o.yearsOld, w.yearsOld1, w.yearsOld2) && num(o.birthMonth, w.birthMonth1, w.birthMonth2)
                && (v6.srTrim(w.kFlag).Length == 0 || (v6.intValue(o.KFlag) == 1) == (v6.intValue(w.kFlag) == 1))
                && (dm == 2 ? v6.intValue(o.DMResign) != 2 : dm != 3 || v6.intValue(o.DMResign) == 2)
                && (v6.srTrim(w.keiyakuDate1 + w.keiyakuDate2).Length == 0 || (o.keiyakuDate.Length > 0 && text(o.keiyakuDate, w.keiyakuDate1, w.keiyakuDate2)))
                && (v6.srTrim(w.kaiyakuDate1 + w.kaiyakuDate2).Length == 0 || (o.kaiyakuDate.Length > 0 && text(o.kaiyakuDate, w.kaiyakuDate1, w.kaiyakuDate2)))
                && (v6.srTrim(w.tksClass).Length == 0 || new[] { o.tksClass1, o.tksClass2, o.tksClass3 }.Contains(v6.srTrim(w.tksClass)))
                && eq(o.staff, w.staff) && eq(o.deliveryClass, w.delivery) && eq(o.paymentClass, w.payment) && eq(o.shimebi, w.closeDay)
                && eq(o.uriTanka, w.uriTanka) && eq(o.uriTankaCode, w.uriTankaCode) && eq(o.IntroduceSection, w.IntroduceSection) && eq(o.intoroduce, w.intoroduce)
                && eq(o.HCourse, w.hCourse) && eq(o.SCourse, w.sCourse)
                && (v6.srTrim(w.memoStr).Length == 0 || new[] { o.bikou, o.HaitatsuMemo1, o.HaitatsuMemo2, o.HaitatsuMemo3 }.Any(x => (x ?? "").Contains(v6.srTrim(w.memoStr))));
        }

        protected override void Reload()
        {
            int sort = Sel("cmbSort") - 1;
            // The sort key is sortIndex[position - 1], compared ordinally; rows whose data has an
            // id below 0 are left out.
            data = codes.Select(x => db.Md.tksDType_GetData(x)).Where(x => x.id >= 0).OrderBy(x => x.sortIndex[sort], StringComparer.Ordinal).ToList();
            Column("選択", 4, false);
            Column("ｺｰﾄﾞ", 6, true);
            Column("得意先名", 20, false);
            Column("カナ", 14, false);
            Column("〒", 8, false);
            Column("住所", 36, false);
            Column("電話", 14, false);
            Column("年齢", 4, true);
            Column("配達ｺｰｽ", 10, false);
            Column("集金ｺｰｽ", 10, false);
            Column("契約日", 10, false);
            Column("状態", 6, false);
            Column("DM", 8, false);
            foreach (_010_Module.TKSLISTDType o in data)
            {
                // Marks come back from marked, because data is rebuilt on every reload.
                o.selection = marked.Contains(o.code);
                Add(o.code, false, o.selection ? "○" : "", o.code, o.name, o.kana, o.postCode, o.addr1 + o.addr2, o.tel, o.yearsOld, "[" + o.HCourse + "]" + o.HCourseName,
                    "[" + o.SCourse + "]" + o.SCourseName, o.keiyakuDate, o.KFlagStr, o.DMResignStr);
            }
        }

        protected override void functionMenu(int index)
        {
            // With nothing marked, all rows print, and an empty list prints nothing.
            List<_010_Module.TKSLISTDType> prn = data.Where(x => x.selection).ToList();
            if (prn.Count == 0) prn = data;
            switch (index)
            {
                case 2:
                    if (prn.Count > 0) db.Md.prn_label(prn, prn.Count);
                    break;
                case 3:
                    if (prn.Count > 0) db.Md.prn_hagaki(prn, prn.Count);
                    break;
                case 5:
                case 6:
                case 8:
                    _010_Module.intTKSDMLISTFlags f = index == 5 ? _010_Module.intTKSDMLISTFlags.ADD : index == 6 ? _010_Module.intTKSDMLISTFlags.SQUEEZE : _010_Module.intTKSDMLISTFlags.INIT_RESTART;
                    // F8 edits the current conditions, while F5 and F6 start from
                    // db.Md.tksdmListWhere().
                    wndTksDMList w = new wndTksDMList(index == 8 ? where : db.Md.tksdmListWhere(), f, db);
                    if (w.ShowDialog(this) != DialogResult.OK) break;
                    where = w.Where;
                    codes = Apply(f, codes);
                    Fill();
                    break;
                // Every other key, including F1, F7 and F9, goes to the base class.
                default:
                    base.functionMenu(index);
                    break;
            }
        }
    }
}
