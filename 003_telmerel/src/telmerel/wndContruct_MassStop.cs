// 配食契約大量停止
using System.Collections.Generic;
using K = telmerel._008_Calc.K_KEIYAKUTEMPTYPE;

namespace telmerel
{
    /// <summary>Adds a 休止 (STOP) line over 休止開始日～休止終了日 ("" = open) to each contract listed.</summary>
    public class wndContruct_MassStop : wndContruct_Mass
    {
        /// <summary>
        /// Check copies this from the box so Apply does not read the form.
        /// </summary>
        string date2 = "";

        public wndContruct_MassStop(_020_db db) : base("配食契約大量停止", "WNDCONTRUCT_MASSSTOP", "休止開始日", false, db)
        {
            Field("txtDate2", "休止終了日", "", 110);
        }

        protected override string Check()
        {
            date2 = Val("txtDate2");
            string e = base.Check();
            // A blank end date is accepted and leaves the stop open. Otherwise it must be a valid
            // date and, compared as a string, not earlier than 休止開始日.
            return e.Length > 0 || date2.Length == 0 || (v6.isDate(date2) && string.CompareOrdinal(date2, Val("txtDate1")) >= 0) ? e : "休止終了日を正しく入力してください。";
        }

        protected override void Apply(string tks, List<K>[] l, int b, string date)
        {
            K k = l[0][b];
            // The stop keeps the base's price and kind but has no pattern code or quantities.
            l[1].Add(wndContruct.Line(db, false, k.baseIndexStr, k.itemCode, k.tanka, false, date, date2, _008_Calc.KEIYAKUDATATYPE.STOP, "", k.p, null));
        }
    }
}
