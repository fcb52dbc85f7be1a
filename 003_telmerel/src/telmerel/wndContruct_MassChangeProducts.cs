// 配食契約大量商品変更
using System.Collections.Generic;
using K = telmerel._008_Calc.K_KEIYAKUTEMPTYPE;

namespace telmerel
{
    /// <summary>
    /// The contracts of 対象商品 deliver 新商品 from 変更日 (新単価 "" = the customer's price of it): a contract
    /// starting on or after that day is changed itself; the others end the day before and a new contract of
    /// the new item starts on that day with the pattern in force then.
    /// </summary>
    public class wndContruct_MassChangeProducts : wndContruct_Mass
    {
        string item2 = "", tanka = "";

        public wndContruct_MassChangeProducts(_020_db db) : base("配食契約大量商品変更", "WNDCONTRUCT_MASSCHANGEPRODUCTS", "変更日", true, db)
        {
            Field("txtItem2", "新商品", "", 80);
            Field("txtTanka", "新単価(空白:得意先単価)", "", 80);
        }

        protected override string Check()
        {
            item2 = Val("txtItem2");
            tanka = Val("txtTanka");
            string e = base.Check();
            return e.Length > 0 ? e : !db.Item.EnabledCheck(Val("txtItem")) ? "対象商品を正しく入力してください。" : !db.Item.EnabledCheck(item2) ? "新商品を正しく入力してください。" : "";
        }

        protected override void Apply(string tks, List<K>[] l, int b, string date)
        {
            K k = l[0][b];
            decimal t = tanka.Length > 0 ? v6.decimalValue(tanka) : db.Item.GetTanka(item2, tks);
            if (string.CompareOrdinal(date, k.date1 ?? "") <= 0)
            {
                K n = wndContruct.Line(db, true, "", item2, t, false, k.date1, k.date2, k.type, k.pCode, k.p, k.pd);
                n.id = k.id;
                n.baseIndex = n.baseIndexStr = k.baseIndexStr;
                l[0][b] = n;
                return;
            }
            K f = InForce(l, b, date);
            l[0].Add(wndContruct.Line(db, true, "", item2, t, false, date, k.date2, k.type, f.pCode, f.p, f.pd));
            k.date2 = v6.dateSpan(date, -1);
            l[0][b] = k;
        }
    }
}
