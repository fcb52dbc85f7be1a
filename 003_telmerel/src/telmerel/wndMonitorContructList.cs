// 商品配食一覧の条件
namespace telmerel
{
    /// <summary>
    /// Conditions of wndMonitorContructListView: period, course range (slot hCourseNo; its customers
    /// in route order are the ones listed), maker, item class and item range.
    /// </summary>
    public class wndMonitorContructList : wndMonitorBase
    {
        readonly int hCourseNo;

        public wndMonitorContructList(int hCourseNo, _008_Calc.MONITORCONTRUCTLISTCONDITIONS dSet, _020_db db) : base("商品配食一覧", "WNDMONITORCONTRUCTLIST", db)
        {
            this.hCourseNo = Slot(db, hCourseNo, false);
            RangeFields(dSet, true);
        }

        protected override bool Run()
        {
            if (!DateOk("txtStartDate", "txtEndDate")) return false;
            new wndMonitorContructListView(hCourseNo, Range<_008_Calc.MONITORCONTRUCTLISTCONDITIONS>(hCourseNo), db).Show();
            return true;
        }
    }
}
