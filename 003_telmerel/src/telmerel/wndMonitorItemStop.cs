// 商品停止別一覧
using System.Drawing;

namespace telmerel
{
    /// <summary>
    /// The contract lines stopped (停止 / 解約 lines) or ending (終了) in the period, by item (subtotal per
    /// item), of the customers of the course range.
    /// </summary>
    public class wndMonitorItemStop : wndMonitorListBase
    {
        public wndMonitorItemStop(int courseNo, _008_Calc.MONITORITEMSTOPCONDITIONS dSet, _020_db db) : base("商品停止別一覧", "WNDMONITORITEMSTOP", Color.IndianRed, courseNo, db)
        {
            RangeFields(dSet, true);
            StandardKeys(true);
        }

        protected override void Reload()
        {
            if (DateOk("txtStartDate", "txtEndDate")) ShowEvents(Range<_008_Calc.MONITORITEMSTOPCONDITIONS>(courseNo), false, true);
        }
    }
}
