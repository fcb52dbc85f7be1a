// 商品開始別一覧
using System.Drawing;

namespace telmerel
{
    /// <summary>
    /// The contract lines starting in the period, by item (subtotal per item), of the customers of the
    /// course range.
    /// </summary>
    public class wndMonitorItemStart : wndMonitorListBase
    {
        public wndMonitorItemStart(int courseNo, _008_Calc.MONITORITEMSTARTCONDITIONS dSet, _020_db db) : base("商品開始別一覧", "WNDMONITORITEMSTART", Color.SeaGreen, courseNo, db)
        {
            RangeFields(dSet, true);
            StandardKeys(true);
        }

        protected override void Reload()
        {
            if (DateOk("txtStartDate", "txtEndDate")) ShowEvents(Range<_008_Calc.MONITORITEMSTARTCONDITIONS>(courseNo), true, true);
        }
    }
}
