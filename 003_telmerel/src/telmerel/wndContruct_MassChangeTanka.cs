// 配食契約大量単価変更
using System.Collections.Generic;
using K = telmerel._008_Calc.K_KEIYAKUTEMPTYPE;

namespace telmerel
{
    /// <summary>
    /// The contracts of 対象商品 take 新単価 from 変更日: a contract starting on or after that day is changed
    /// itself, the others get a price change line (with the pattern in force on that day).
    /// </summary>
    public class wndContruct_MassChangeTanka : wndContruct_Mass
    {
        decimal tanka;

        public wndContruct_MassChangeTanka(_020_db db) : base("配食契約大量単価変更", "WNDCONTRUCT_MASSCHANGETANKA", "変更日", true, db)
        {
            Field("txtTanka", "新単価", "", 80);
        }

        protected override string Check()
        {
            tanka = v6.decimalValue(Val("txtTanka"));
            string e = base.Check();
            return e.Length > 0 ? e : !db.Item.EnabledCheck(Val("txtItem")) ? "対象商品を正しく入力してください。" : Val("txtTanka").Length == 0 ? "新単価を入力してください。" : "";
        }

        protected override void Apply(string tks, List<K>[] l, int b, string date)
        {
            K k = l[0][b];
            if (string.CompareOrdinal(date, k.date1 ?? "") <= 0)
            {
                k.tanka = tanka;
                l[0][b] = k;
                return;
            }
            K f = InForce(l, b, date);
            l[1].Add(wndContruct.Line(db, false, k.baseIndexStr, k.itemCode, tanka, true, date, k.date2, _008_Calc.KEIYAKUDATATYPE.DELIVERY_CHANGE, f.pCode, f.p, f.pd));
        }
    }
}
