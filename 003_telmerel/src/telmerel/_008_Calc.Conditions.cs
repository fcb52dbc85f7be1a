// 帳票・モニターの条件（既定値）
namespace telmerel
{
    public partial class _008_Calc
    {
        // Condition records. Dates "yyyy/MM/dd" ("" = open), codes "" = all, tksCode[0..tksCodeSize-1]
        // = the customers a view lists (chosen by the condition window). MONITORBILLSALELISTCONDITIONS
        // and MONITORITEMSALELISTCONDITIONS are structs: their views copy them with "d = dSet" and
        // change the copy; wndMonitorContructListView starts its MONITORCONTRUCTLISTCONDITIONS at null.
        public enum MONITORSALETYPE { MONITOR }

        /// <summary>
        /// Builds the default filter records that the report and monitor views start from. Each
        /// *_conditions method takes a date string in "yyyy/MM/dd" form, or reads v6.timeToDay, and
        /// fills a new record. Per-day sheets start on that date, contract lists take that single
        /// day, and period reports span the date's calendar month through monthStart and monthEnd.
        /// Text filters are set to "" and customer lists to an empty array with size 0, so nothing
        /// is narrowed until a view changes the record. The range subclasses share one field set,
        /// which the generic range helper fills; the bill-sale lists also read course slots and the
        /// customer count from db.
        /// </summary>
        public class MONITORDELIVERYCONDITIONS { public string startDate, makerCode, itemClassCode, itemCode; public int days, tksCodeSize; public string[] tksCode; }
        public class MONITORCOUNTCONDITIONS { public string startDate, course1, course2, maker, itemClass; public int days, tksCodeSize; public string[] tksCode; }
        /// <summary>form 1 = narrow layout without the balance columns; sort 1 month, 2 delivery course, 3 collection course, 4 staff; meisai 1 = per customer</summary>
        public struct MONITORBILLSALELISTCONDITIONS
        {
            public string year1, month1, year2, month2, hCourse1, hCourse2, sCourse1, sCourse2, staff1, staff2;
            /// <summary>
            /// hCourseNo and sCourseNo hold the course slot indexes found by courseSlot.
            /// tksCodeSize is only a count, because this struct has no tksCode array.
            /// </summary>
            public int form, sort, meisai, hCourseNo, sCourseNo, tksCodeSize;
        }
        public struct MONITORBILLSALELIST2CONDITIONS
        {
            public string year1, month1, year2, month2, hCourse1, hCourse2, sCourse1, sCourse2;
            public int hCourseNo, sCourseNo;
        }
        /// <summary>
        /// This is the shared field set for the range reports below. range&lt;T&gt; fills every
        /// field here, so a subclass that adds fields, as MONITORITEMRANKLISTCONDITIONS does, must
        /// set those fields itself.
        /// </summary>
        public class MONITORRANGECONDITIONS { public string startDate, endDate, course1, course2, maker, itemClass, item1, item2; public int tksCodeSize; public string[] tksCode; }
        /// <summary>
        /// These empty subclasses give each report its own condition type while reusing the same
        /// fields and the same range&lt;T&gt; defaults.
        /// </summary>
        public class MONITORITEMTKSLISTCONDITIONS : MONITORRANGECONDITIONS { }
        public class MONITORCONTRUCTLISTCONDITIONS : MONITORRANGECONDITIONS { }
        public class MONITORITEMCROSSLISTCONDITIONS : MONITORRANGECONDITIONS { }
        public class MONITORCONTRUCTCHANGECONDITIONS : MONITORRANGECONDITIONS { }
        public class MONITORITEMSTOPCONDITIONS : MONITORRANGECONDITIONS { }
        public class MONITORITEMSTARTCONDITIONS : MONITORRANGECONDITIONS { }
        public class MONITORCONTRUCTSTOPCONDITIONS : MONITORRANGECONDITIONS { }
        public class MONITORCONTRUCTSTARTCONDITIONS : MONITORRANGECONDITIONS { }
        /// <summary>sort 1 item code, 2 quantity, 3 amount</summary>
        public class MONITORITEMRANKLISTCONDITIONS : MONITORRANGECONDITIONS { public int days, sort; }
        /// <summary>meisai 1 = per customer, else per item</summary>
        public struct MONITORITEMSALELISTCONDITIONS
        {
            public string startDate, endDate, course1, course2, maker, itemClass, item1, item2;
            public int days, meisai, tksCodeSize;
            public string[] tksCode;
        }
        /// <summary>takuhai false 配食実績表, true 宅配実績表; title = the window title</summary>
        public class MONITOREXTDELIVERYCONDITIONS { public string startDate, endDate, course1, course2, title; public bool takuhai; }
        public class MONITORSALECONDITIONS { public MONITORSALETYPE type; public string date1, date2, tksCode; }
        /// <summary>
        /// sort starts at 1 in monitorBill_Conditions; the other values are chosen by the bill
        /// view.
        /// </summary>
        public class MONITORBILLCONDITIONS { public string date, tksCode, hCourse1, hCourse2, sCourse1, sCourse2; public int sort; }
        public class MONITORCALENDERCONDITIONS { public string startDate, endDate, course1, course2; }
        public class PAYMENTCLASSLISTCONDITIONS { public string date1, date2, paymentClassCode, hCourse1, hCourse2, sCourse1, sCourse2; }
        /// <summary>payment kinds by PaymentClass bank setting: 1 syukin, 2 futo, 3 jisan, 4 furikomi, 5 hikiotoshi, other hoka; sort 2 / 3 = by delivery / collection course</summary>
        public class PAYMENTMONITORWHERE
        {
            public string tksCode, hCourse1, hCourse2, sCourse1, sCourse2, date1, date2;
            public bool syukin, futo, jisan, furikomi, hikiotoshi, hoka;
            public int sort;
        }
        public class PAYMENTTERMINALMONITORCONDITIONS
        {
            public string tkscode, date1, date2, inputdate1, inputdate2;
            public int deviceid;
            public bool syukin, futo, jisan, furikomi, hikiotoshi, hoka;
        }

        /// <summary>
        /// Keeps "yyyy/MM/" and replaces the day, so day 17 of a month becomes day 01 of the same
        /// month. Input shorter than 8 characters makes Substring throw.
        /// </summary>
        string monthStart(string date) { return date.Substring(0, 8) + "01"; }
        /// <summary>
        /// From the 1st, an offset of 31 through v6.dateSpan lands inside the next month, since no
        /// month has more than 31 days. Taking that month's start and then an offset of -1 gives
        /// the last day of the original month, whatever its length. For a 28-day month, the 1st
        /// plus 31 reaches the 4th of the next month, then the 1st, then back one day to the 28th.
        /// </summary>
        string monthEnd(string date) { return v6.dateSpan(monthStart(v6.dateSpan(monthStart(date), 31)), -1); }

        // First course slot of the type (0 when none is of that type).
        int courseSlot(_020_db_CourseBase.TYPE t)
        {
            // Checks the eight slots in order and returns the first slot whose type matches.
            for (int i = 0; i < 8; i++) if (db.CourseBase.CourseTypeGet(i) == t) return i;
            // A result of 0 can mean either "slot 0 matches" or "no slot matches"; callers cannot
            // tell these apart.
            return 0;
        }

        /// <summary>
        /// The new() constraint lets one helper build any range subclass. All text filters are ""
        /// (every value) and the customer list is an empty array, so tksCode.Length and tksCodeSize
        /// agree at 0.
        /// </summary>
        T range<T>(string date1, string date2) where T : MONITORRANGECONDITIONS, new()
        {
            return new T { startDate = date1, endDate = date2, course1 = "", course2 = "", maker = "", itemClass = "", item1 = "", item2 = "", tksCodeSize = 0, tksCode = new string[0] };
        }

        // Per-day sheets start on date (配達順路表 a week, 製造用紙 one day); lists of contracts in
        // force take date..date; period reports take date's month.
        public MONITORDELIVERYCONDITIONS monitorDelivery_conditions(string date)
        {
            // Starts on the given date and covers 7 days. The maker, class, item and customer
            // filters start unset.
            return new MONITORDELIVERYCONDITIONS { startDate = date, days = 7, makerCode = "", itemClassCode = "", itemCode = "", tksCodeSize = 0, tksCode = new string[0] };
        }

        public MONITORCOUNTCONDITIONS monitorCount_conditions(string date)
        {
            return new MONITORCOUNTCONDITIONS { startDate = date, days = 7, course1 = "", course2 = "", maker = "", itemClass = "", tksCodeSize = 0, tksCode = new string[0] };
        }

        /// <summary>tksCodeSize = the number of customers (the view sizes its customer-list output by it)</summary>
        public MONITORBILLSALELISTCONDITIONS monitorBillSaleList_conditions(string date)
        {
            // Characters 0-3 and 5-6 of "yyyy/MM/dd" give the year and month, so both ends of the
            // range are the date's own month. form 2 is the wide layout, sort 1 orders by month,
            // and meisai 2 is not per customer. tksCodeSize counts every customer in
            // db.Tks.List(), so this call reads the database.
            return new MONITORBILLSALELISTCONDITIONS
            {
                year1 = date.Substring(0, 4), month1 = date.Substring(5, 2), year2 = date.Substring(0, 4), month2 = date.Substring(5, 2),
                hCourse1 = "", hCourse2 = "", sCourse1 = "", sCourse2 = "", staff1 = "", staff2 = "",
                form = 2, sort = 1, meisai = 2,
                hCourseNo = courseSlot(_020_db_CourseBase.TYPE.HAITATSU), sCourseNo = courseSlot(_020_db_CourseBase.TYPE.SYUKIN),
                tksCodeSize = db.Tks.List().Count
            };
        }

        public MONITORBILLSALELIST2CONDITIONS monitorBillSaleList2_conditions(string date)
        {
            return new MONITORBILLSALELIST2CONDITIONS
            {
                year1 = date.Substring(0, 4), month1 = date.Substring(5, 2), year2 = date.Substring(0, 4), month2 = date.Substring(5, 2),
                hCourse1 = "", hCourse2 = "", sCourse1 = "", sCourse2 = "",
                hCourseNo = courseSlot(_020_db_CourseBase.TYPE.HAITATSU), sCourseNo = courseSlot(_020_db_CourseBase.TYPE.SYUKIN)
            };
        }

        /// <summary>
        /// A whole-month period: from the 1st of the date's month to its last day.
        /// </summary>
        public MONITORITEMTKSLISTCONDITIONS monitorItemTksList_conditions(string date) { return range<MONITORITEMTKSLISTCONDITIONS>(monthStart(date), monthEnd(date)); }
        /// <summary>
        /// Start and end are the same day, so the list shows the contracts in force on that date.
        /// </summary>
        public MONITORCONTRUCTLISTCONDITIONS monitorContructList_conditions(string date) { return range<MONITORCONTRUCTLISTCONDITIONS>(date, date); }
        public MONITORITEMCROSSLISTCONDITIONS monitorItemCrossList_conditions(string date) { return range<MONITORITEMCROSSLISTCONDITIONS>(monthStart(date), monthEnd(date)); }
        public MONITORCONTRUCTCHANGECONDITIONS monitorContructChange_conditions(string date) { return range<MONITORCONTRUCTCHANGECONDITIONS>(monthStart(date), monthEnd(date)); }
        public MONITORITEMSTOPCONDITIONS monitorItemStop_conditions(string date) { return range<MONITORITEMSTOPCONDITIONS>(monthStart(date), monthEnd(date)); }
        public MONITORITEMSTARTCONDITIONS monitorItemStart_conditions(string date) { return range<MONITORITEMSTARTCONDITIONS>(monthStart(date), monthEnd(date)); }
        public MONITORCONTRUCTSTOPCONDITIONS monitorContructStop_conditions(string date) { return range<MONITORCONTRUCTSTOPCONDITIONS>(monthStart(date), monthEnd(date)); }
        public MONITORCONTRUCTSTARTCONDITIONS monitorContructStart_conditions(string date) { return range<MONITORCONTRUCTSTARTCONDITIONS>(monthStart(date), monthEnd(date)); }

        public MONITORITEMRANKLISTCONDITIONS monitorItemRankList_conditions(string date)
        {
            MONITORITEMRANKLISTCONDITIONS c = range<MONITORITEMRANKLISTCONDITIONS>(monthStart(date), monthEnd(date));
            // Counts the days inclusively: a 30-day month spans the 1st to the 30th, v6.dateDiff
            // gives 29, and adding 1 gives 30.
            c.days = v6.dateDiff(c.startDate, c.endDate) + 1;
            c.sort = 1;
            return c;
        }

        public MONITORITEMSALELISTCONDITIONS monitorItemSaleList_conditions(string date)
        {
            // Covers the single given day (days = 1), with meisai 2 listing per item and not per
            // customer.
            return new MONITORITEMSALELISTCONDITIONS
            {
                startDate = date, endDate = date, days = 1, course1 = "", course2 = "", maker = "", itemClass = "", item1 = "", item2 = "",
                meisai = 2, tksCodeSize = 0, tksCode = new string[0]
            };
        }

        public MONITOREXTDELIVERYCONDITIONS monitorExtDelivery_conditions(string date, bool takuhai, string title)
        {
            // The month of date is the range; takuhai and title are passed through unchanged from
            // the caller.
            return new MONITOREXTDELIVERYCONDITIONS { startDate = monthStart(date), endDate = monthEnd(date), course1 = "", course2 = "", takuhai = takuhai, title = title };
        }

        public MONITORSALECONDITIONS monitorSale_conditions(MONITORSALETYPE type)
        {
            // date1 and date2 both come from v6.timeToDay, so the range is a single day.
            return new MONITORSALECONDITIONS { type = type, date1 = v6.timeToDay(), date2 = v6.timeToDay(), tksCode = "" };
        }

        public MONITORBILLCONDITIONS monitorBill_Conditions()
        {
            // The bill monitor takes a single date; no customer or course range is set, and sort
            // starts at 1.
            return new MONITORBILLCONDITIONS { date = v6.timeToDay(), tksCode = "", hCourse1 = "", hCourse2 = "", sCourse1 = "", sCourse2 = "", sort = 1 };
        }

        public MONITORCALENDERCONDITIONS monitorCalenderConditions()
        {
            // The date is read once so that both ends of the range come from the same month.
            string d = v6.timeToDay();
            return new MONITORCALENDERCONDITIONS { startDate = monthStart(d), endDate = monthEnd(d), course1 = "", course2 = "" };
        }

        public PAYMENTCLASSLISTCONDITIONS paymentClassListConditions()
        {
            string d = v6.timeToDay();
            // paymentClassCode "" leaves the payment class unfiltered, like the course fields.
            return new PAYMENTCLASSLISTCONDITIONS { date1 = monthStart(d), date2 = monthEnd(d), paymentClassCode = "", hCourse1 = "", hCourse2 = "", sCourse1 = "", sCourse2 = "" };
        }

        /// <summary>this month, every payment kind, every customer and course</summary>
        public PAYMENTMONITORWHERE paymentMonitorWhere()
        {
            string d = v6.timeToDay();
            // All six payment-kind flags start true, so every payment kind is included until the
            // view clears some of them.
            return new PAYMENTMONITORWHERE
            {
                tksCode = "", hCourse1 = "", hCourse2 = "", sCourse1 = "", sCourse2 = "", date1 = monthStart(d), date2 = monthEnd(d),
                syukin = true, futo = true, jisan = true, furikomi = true, hikiotoshi = true, hoka = true, sort = 1
            };
        }
    }
}
