// 配達順路表の条件
namespace telmerel
{
    /// <summary>
    /// Conditions of wndMonitorDeliveryView: first day and number of days, maker / item class / item,
    /// and the delivery course range whose customers the sheet lists in route order (the record has
    /// no course fields, so the range is kept under H_RegKey COURSE1/COURSE2 for the next opening).
    /// With delivery navigation on, F5 端末送信 sends the first day's deliveries of the slot to the
    /// handheld terminals of its points (wndJyunroTerminalSendProgress; maker and item class as given).
    /// </summary>
    public class wndMontiorDelivery : wndMonitorBase
    {
        readonly int slot;

        public wndMontiorDelivery(int courseNo, _008_Calc.MONITORDELIVERYCONDITIONS dSet, _020_db db) : base("配達順路表", "WNDMONTIORDELIVERY", db)
        {
            // the view groups the customers by the last delivery course slot whatever it is given (wndMonitorDeliveryView.cs:261),
            // so the range and the route order are of that slot; courseNo (menu slot, or the view's slot from F8) is not needed
            slot = Slot(db, -1, true);
            Field("txtStartDate", "開始日", dSet.startDate, 110);
            Field("txtDays", "日数", dSet.days.ToString(), 40);
            Break();
            Field("txtCourse1", "コース", v6._getini(H_RegKey, "COURSE1"), 50);
            Field("txtCourse2", "～", v6._getini(H_RegKey, "COURSE2"), 50);
            Break();
            Field("txtMaker", "メーカー", dSet.makerCode, 50);
            Field("txtItemClass", "商品分類", dSet.itemClassCode, 50);
            Field("txtItem", "商品", dSet.itemCode, 70);
            if (db.DeliNavi.Enabled()) Key(5, "端末送信");
        }

        protected override void functionMenu(int index)
        {
            if (index == 5 && DateOk("txtStartDate"))
                new wndJyunroTerminalSendProgress("端末送信", db.CourseBase.NameGet(slot), Val("txtStartDate"), "", Val("txtMaker"), Val("txtItemClass"), slot, db.CourseBase.CourseTypeGet(slot), db).ShowDialog(this);
            else base.functionMenu(index);
        }

        protected override bool Run()
        {
            int days;
            if (!DateOk("txtStartDate") || !DaysOk("txtDays", out days)) return false;
            v6._putini(H_RegKey, "COURSE1", Val("txtCourse1"));
            v6._putini(H_RegKey, "COURSE2", Val("txtCourse2"));
            string[] tks = Customers(db, slot, Val("txtCourse1"), Val("txtCourse2")).ToArray();
            new wndMonitorDeliveryView(new _008_Calc.MONITORDELIVERYCONDITIONS
            {
                startDate = Val("txtStartDate"), days = days, makerCode = Val("txtMaker"), itemClassCode = Val("txtItemClass"), itemCode = Val("txtItem"),
                tksCode = tks, tksCodeSize = tks.Length
            }, db).Show();
            return true;
        }
    }
}
