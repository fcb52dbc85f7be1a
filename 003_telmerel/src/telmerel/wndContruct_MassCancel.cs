// 配食契約大量解除
using System.Collections.Generic;
using K = telmerel._008_Calc.K_KEIYAKUTEMPTYPE;

namespace telmerel
{
    /// <summary>Ends each contract listed from 解約日: a 解約 (STOP_START) line from that day on, which the bills print as 解約.</summary>
    public class wndContruct_MassCancel : wndContruct_Mass
    {
        public wndContruct_MassCancel(_020_db db) : base("配食契約大量解除", "WNDCONTRUCT_MASSCANCEL", "解約日", false, db) { }

        protected override void Apply(string tks, List<K>[] l, int b, string date)
        {
            K k = l[0][b];
            l[1].Add(wndContruct.Line(db, false, k.baseIndexStr, k.itemCode, k.tanka, false, date, "", _008_Calc.KEIYAKUDATATYPE.STOP_START, "", k.p, null));
        }
    }
}
