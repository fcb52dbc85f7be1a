// 配食契約の一括変更（共通部分）
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using K = telmerel._008_Calc.K_KEIYAKUTEMPTYPE;
using T = telmerel._008_Calc.KEIYAKUDATATYPE;

namespace telmerel
{
    /// <summary>
    /// The contract base lines of 商品 ("" = every item) not ended before txtDate1, of the customers and delivery
    /// courses given (F8); F5 実行 changes each of them (Apply) and stores the customers' contracts again.
    /// </summary>
    public abstract class wndContruct_Mass : wndPaymentListBase
    {
        /// <summary>listed base lines: customer code, base key</summary>
        List<string[]> keys = new List<string[]>();

        /// <summary>
        /// itemNeeded changes only the caption; the subclasses' Check decides whether an item is
        /// required.
        /// </summary>
        protected wndContruct_Mass(string title, string regName, string dateCaption, bool itemNeeded, _020_db db) : base(title, regName, Color.SeaGreen, db)
        {
            Field("txtItem", itemNeeded ? "対象商品" : "対象商品(空白:全て)", "", 80);
            Field("txtDate1", dateCaption, v6.timeToDay(), 110);
            Field("txtTks1", "得意先", "", 80);
            Field("txtTks2", "～", "", 80);
            Field("txtHCourse1", "配達コース", "", 50);
            Field("txtHCourse2", "～", "", 50);
            Column("ｺｰﾄﾞ", 8, true);
            Column("得意先名", 20, false);
            Column("ｺｰﾄﾞ", 8, true);
            Column("商品名", 20, false);
            Column("開始日", 10, false);
            Column("終了日", 10, false);
            Column("パターン", 30, false);
            Column("単価", 8, true);
            Key(1, "出力");
            Key(5, "実行");
            Key(6, "元に戻す");
            Key(7, "得意先台帳");
            Key(8, "表示");
            Key(9, "閉じる");
        }

        /// <summary>changes base line b of customer tks's lines l (date = txtDate1); runs off the UI thread (Check() reads the boxes)</summary>
        protected abstract void Apply(string tks, List<K>[] l, int b, string date);

        /// <summary>message when the boxes are not valid, else ""</summary>
        protected virtual string Check()
        {
            return !v6.isDate(Val("txtDate1")) ? "日付を正しく入力してください。" : "";
        }

        /// <summary>the base line b with the pattern (and price) in force on date: the last change line of it covering date</summary>
        protected K InForce(List<K>[] l, int b, string date)
        {
            // k is a struct copy, so the changes below never touch l.
            K k = l[0][b];
            // The matching change lines are DELIVERY_CHANGE or USER_INPUT lines of this base whose
            // date1 is not after the date and whose date2 is blank or not before it. They apply in
            // list order, so the last one sets the pattern, and the price comes only from lines
            // marked as price changes.
            foreach (K c in l[1].Where(x => x.refIndexStr == k.baseIndexStr && (x.type == T.DELIVERY_CHANGE || x.type == T.USER_INPUT)
                && string.CompareOrdinal(x.date1 ?? "", date) <= 0 && ((x.date2 ?? "").Length == 0 || string.CompareOrdinal(date, x.date2) <= 0)))
            {
                if (c.tankaChange) k.tanka = c.tanka;
                k.p = c.p;
                k.pd = c.pd;
                k.pCode = c.pCode;
            }
            return k;
        }

        protected override void Reload()
        {
            string item = Val("txtItem"), date = Val("txtDate1");
            List<string[]> r = new List<string[]>();
            keys = new List<string[]>();
            using (MySqlConnection con = db.MySql.Connect())
            {
                // The contract rows and bill index are read once and shared by every customer's
                // course lookup and Load below.
                List<_008_Calc.DBCONTRACT> contracts = db.Calc.ContractDbList(con);
                List<_008_Calc.DBBILLINDEX> index = db.Calc.BillDbList(con);
                HashSet<int> has = new HashSet<int>(contracts.Select(x => x.TksIndex));
                // Only customers that have contract rows and a code within txtTks1 to txtTks2 are
                // listed, ordered by getINDEXKETA of the code.
                foreach (_020_db_Tks.DATA t in db.Tks.List().Where(x => has.Contains(x.id) && InRange(v6, x.Code, Val("txtTks1"), Val("txtTks2"))).OrderBy(x => v6.getINDEXKETA(x.Code)))
                {
                    // The customer's delivery course on the date must be within the course range.
                    if (!InRange(v6, db.Tks.GetHaitatsuCourse(t.Code, date, _020_db_Tks.HMODE.UNCHECK, index, con), Val("txtHCourse1"), Val("txtHCourse2"))) continue;
                    // Base lines of the item (any item when blank) are kept. When the date is
                    // valid, lines that ended before it are dropped; an invalid date keeps them
                    // all.
                    foreach (K k in wndContruct.Load(db, t.Code, contracts, con)[0].Where(x => (item.Length == 0 || x.itemCode == item)
                        && (!v6.isDate(date) || (x.date2 ?? "").Length == 0 || string.CompareOrdinal(date, x.date2) <= 0)))
                    {
                        // Each row shows the customer code and short name, followed by Row's
                        // columns without 区分.
                        r.Add(new[] { t.Code, t.ShortName }.Concat(wndContruct.Row(db, k).Skip(1)).ToArray());
                        keys.Add(new[] { t.Code, k.baseIndexStr });
                    }
                }
            }
            ShowRows(r, keys.Select(x => x[0]).ToList());
        }

        protected override void functionMenu(int index)
        {
            if (index == 6)
            {
                // F6 goes straight to Undo, without Check.
                Undo();
                return;
            }
            if (index != 5)
            {
                base.functionMenu(index);
                return;
            }
            // Check also copies the subclass's boxes into fields, so Apply can use them inside
            // Execute.
            string err = Check(), date = Val("txtDate1");
            if (err.Length > 0)
            {
                v6.sxMsgBoxCritical(err, Text);
                return;
            }
            // Listing again makes keys match the current boxes and database rather than an older
            // list.
            Reload();
            if (keys.Count == 0)
            {
                v6.sxMsgBoxCritical("対象の契約がありません。", Text);
                return;
            }
            if (v6.sxMsgBox(keys.Count + " 件の契約を変更します", 17, Text) != DialogResult.OK) return;
            // run keeps this list for the callback; the Reload after it replaces keys.
            var run = keys;
            db.BackUpData.BackUp(this);   // the temporary backup F6 brings back
            var r = db.MySql.Execute("登録中･･･", null, (o, con) =>
            {
                List<_008_Calc.DBCONTRACT> contracts = db.Calc.ContractDbList(con);
                foreach (var g in run.GroupBy(x => x[0]))
                {
                    List<K>[] l = wndContruct.Load(db, g.Key, contracts, con);
                    // Each customer's lines are loaded once. Each listed key is turned into a base
                    // index before any Apply runs, and keys no longer found are skipped. The
                    // customer is then saved once, after all its changes.
                    foreach (int b in g.Select(x => l[0].FindIndex(y => y.baseIndexStr == x[1])).Where(b => b >= 0).ToList()) Apply(g.Key, l, b, date);
                    wndContruct.Save(db, g.Key, l, con);
                }
                return true;
            }, this);
            if (r.Status != _400_MySql.MySql.WNDSQLSTATUS.OK) v6.sxMsgBoxCritical("変更できませんでした。", Text);
            else v6.sxMsgBox(run.Count + " 件の契約を変更しました", 4, Text);
            Reload();
        }

        /// <summary>F6: the contracts as they were before the last 実行 (_002_BackUpData's temporary backup, kept until it is restored)</summary>
        void Undo()
        {
            // A blank time means no backup is kept.
            string t = db.BackUpData.BackUpDateTime();
            if (t.Length == 0)
            {
                v6.sxMsgBoxCritical("元に戻せる契約がありません。", Text);
                return;
            }
            if (v6.sxMsgBox(t + " の実行前の契約に戻します", 17, Text) != DialogResult.OK) return;
            if (!db.BackUpData.Restore(this)) v6.sxMsgBoxCritical("元に戻せませんでした。", Text);
            // The list is shown again whether or not the restore succeeded.
            Reload();
        }
    }
}
