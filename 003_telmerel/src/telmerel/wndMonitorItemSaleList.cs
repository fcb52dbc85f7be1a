// 配食集計・製造用紙の条件
using System.Linq;

namespace telmerel
{
    /// <summary>
    /// Conditions of wndMonitorItemSaleListView: period, delivery course range, maker, item class,
    /// item range, per item or per customer (meisai). The view reads every customer itself; tksCode
    /// holds them all, as its customer-list output sizes its array by tksCodeSize.
    /// </summary>
    public class wndMonitorItemSaleList : wndMonitorBase
    {
        readonly int hCourseNo;
        readonly _008_Calc.MONITORITEMSALELISTCONDITIONS dSet;

        public wndMonitorItemSaleList(int hCourseNo, _008_Calc.MONITORITEMSALELISTCONDITIONS dSet, _020_db db) : base("配食集計・製造用紙", "WNDMONITORITEMSALELIST", db)
        {
            this.hCourseNo = Slot(db, hCourseNo, false);
            this.dSet = dSet;
            RangeFields(dSet.startDate, dSet.endDate, dSet.course1, dSet.course2, true, dSet.maker, dSet.itemClass, dSet.item1, dSet.item2);
            Break();
            Choice("cmbMeisai", "集計", dSet.meisai, "1:得意先明細", "2:商品別");
        }

        protected override bool Run()
        {
            if (!DateOk("txtStartDate", "txtEndDate")) return false;
            _008_Calc.MONITORITEMSALELISTCONDITIONS d = dSet;
            d.startDate = Val("txtStartDate");
            d.endDate = Val("txtEndDate");
            d.days = v6.dateDiff(d.startDate, d.endDate) + 1;
            d.course1 = Val("txtCourse1");
            d.course2 = Val("txtCourse2");
            d.maker = Val("txtMaker");
            d.itemClass = Val("txtItemClass");
            d.item1 = Val("txtItem1");
            d.item2 = Val("txtItem2");
            d.meisai = Sel("cmbMeisai");
            d.tksCode = db.Tks.List().Select(x => x.Code).ToArray();
            d.tksCodeSize = d.tksCode.Length;
            new wndMonitorItemSaleListView(hCourseNo, d, db).Show();
            return true;
        }
    }
}
