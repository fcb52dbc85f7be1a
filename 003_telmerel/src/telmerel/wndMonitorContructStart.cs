// 契約開始一覧
using System.Drawing;

namespace telmerel
{
    /// <summary>
    /// The contract lines starting in the period, by customer in route order, of the customers of the
    /// course range.
    /// </summary>
    public class wndMonitorContructStart : wndMonitorListBase
    {
        public wndMonitorContructStart(int courseNo, _008_Calc.MONITORCONTRUCTSTARTCONDITIONS dSet, _020_db db) : base("契約開始一覧", "WNDMONITORCONTRUCTSTART", Color.SeaGreen, courseNo, db)
        {
            RangeFields(dSet, true);
            StandardKeys(true);
        }

        protected override void Reload()
        {
            if (DateOk("txtStartDate", "txtEndDate")) ShowEvents(Range<_008_Calc.MONITORCONTRUCTSTARTCONDITIONS>(courseNo), true, false);
        }
    }
}
