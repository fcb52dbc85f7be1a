// 契約停止一覧
using System.Drawing;

namespace telmerel
{
    /// <summary>
    /// The contract lines stopped (停止 / 解約 lines) or ending (終了) in the period, by customer in route order,
    /// of the customers of the course range.
    /// </summary>
    public class wndMonitorContructStop : wndMonitorListBase
    {
        public wndMonitorContructStop(int courseNo, _008_Calc.MONITORCONTRUCTSTOPCONDITIONS dSet, _020_db db) : base("契約停止一覧", "WNDMONITORCONTRUCTSTOP", Color.IndianRed, courseNo, db)
        {
            RangeFields(dSet, true);
            StandardKeys(true);
        }

        protected override void Reload()
        {
            if (DateOk("txtStartDate", "txtEndDate")) ShowEvents(Range<_008_Calc.MONITORCONTRUCTSTOPCONDITIONS>(courseNo), false, false);
        }
    }
}
