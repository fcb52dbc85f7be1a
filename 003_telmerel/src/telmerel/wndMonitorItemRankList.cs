// 商品配食ランキングの条件
namespace telmerel
{
    /// <summary>
    /// Conditions of wndMonitorItemRankListView: period (days = its length), course range (slot
    /// hCourseNo; its customers are the ones counted), maker, item class, item range and order.
    /// </summary>
    public class wndMonitorItemRankList : wndMonitorBase
    {
        readonly int hCourseNo;

        public wndMonitorItemRankList(int hCourseNo, _008_Calc.MONITORITEMRANKLISTCONDITIONS dSet, _020_db db) : base("商品配食ランキング", "WNDMONITORITEMRANKLIST", db)
        {
            this.hCourseNo = Slot(db, hCourseNo, false);
            RangeFields(dSet, true);
            Break();
            Choice("cmbSort", "順位", dSet.sort, "1:商品コード順", "2:数量順", "3:金額順");
        }

        protected override bool Run()
        {
            if (!DateOk("txtStartDate", "txtEndDate")) return false;
            _008_Calc.MONITORITEMRANKLISTCONDITIONS d = Range<_008_Calc.MONITORITEMRANKLISTCONDITIONS>(hCourseNo);
            d.days = v6.dateDiff(d.startDate, d.endDate) + 1;
            d.sort = Sel("cmbSort");
            new wndMonitorItemRankListView(hCourseNo, d, db).Show();
            return true;
        }
    }
}
