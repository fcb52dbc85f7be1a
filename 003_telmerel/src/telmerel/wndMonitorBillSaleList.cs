// 売上報告書の条件
namespace telmerel
{
    /// <summary>
    /// Conditions of wndMonitorBillSaleListView: bill months, layout (form), grouping (sort), per
    /// customer (meisai) and the delivery course / collection course / staff ranges.
    /// </summary>
    public class wndMonitorBillSaleList : wndMonitorBase
    {
        /// <summary>
        /// Run starts from this record, so the members no box sets (such as the course slots) reach
        /// the view as they came.
        /// </summary>
        readonly _008_Calc.MONITORBILLSALELISTCONDITIONS dSet;

        /// <summary>
        /// No keys are added here, so the base gives this window F7 表示 and F9 閉じる.
        /// </summary>
        public wndMonitorBillSaleList(_008_Calc.MONITORBILLSALELISTCONDITIONS dSet, _020_db db) : base("売上報告書", "WNDMONITORBILLSALELIST", db)
        {
            this.dSet = dSet;
            MonthFields(dSet.year1, dSet.month1, dSet.year2, dSet.month2);
            Break();
            Choice("cmbForm", "書式", dSet.form, "1:縦", "2:横（残高付き）");
            Choice("cmbSort", "集計", dSet.sort, "1:月別", "2:配達コース別", "3:集金コース別", "4:担当者別");
            Choice("cmbMeisai", "明細", dSet.meisai, "1:得意先明細", "2:集計のみ");
            Break();
            Field("txtHCourse1", "配達コース", dSet.hCourse1, 50);
            Field("txtHCourse2", "～", dSet.hCourse2, 50);
            Field("txtSCourse1", "集金コース", dSet.sCourse1, 50);
            Field("txtSCourse2", "～", dSet.sCourse2, 50);
            Break();
            Field("txtStaff1", "担当者", dSet.staff1, 50);
            Field("txtStaff2", "～", dSet.staff2, 50);
        }

        protected override bool Run()
        {
            int ym1, ym2;
            if (!MonthOk(out ym1, out ym2)) return false;
            _008_Calc.MONITORBILLSALELISTCONDITIONS d = dSet;
            // MonthOk returns year*100+month, so /100 and %100 split the value back, padded to
            // four and two digits; a month typed as 3 comes back as "03".
            d.year1 = (ym1 / 100).ToString("0000");
            d.month1 = (ym1 % 100).ToString("00");
            d.year2 = (ym2 / 100).ToString("0000");
            d.month2 = (ym2 % 100).ToString("00");
            d.form = Sel("cmbForm");
            d.sort = Sel("cmbSort");
            d.meisai = Sel("cmbMeisai");
            d.hCourse1 = Val("txtHCourse1");
            d.hCourse2 = Val("txtHCourse2");
            d.sCourse1 = Val("txtSCourse1");
            d.sCourse2 = Val("txtSCourse2");
            d.staff1 = Val("txtStaff1");
            d.staff2 = Val("txtStaff2");
            // The count is the number of all customers, not only those of the course ranges.
            d.tksCodeSize = db.Tks.List().Count;
            // The view opens without a dialog, and returning true lets functionMenu close this
            // window.
            new wndMonitorBillSaleListView(d, db).Show();
            return true;
        }
    }
}
