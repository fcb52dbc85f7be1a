// 配食実績表・宅配実績表
using System;
using System.Drawing;
using System.Linq;

namespace telmerel
{
    /// <summary>
    /// Delivery record of the period per customer of the course range (route order): delivery days,
    /// quantity and amount, a subtotal per course and the total. The record's title names the window;
    /// takuhai false (配食実績表) counts the contract deliveries, true (宅配実績表) the sales slip lines
    /// (the calendar's RINJI lines).
    /// </summary>
    public class wndMontiorExtDelivery : wndMonitorListBase
    {
        readonly bool takuhai;

        public wndMontiorExtDelivery(int courseNo, _008_Calc.MONITOREXTDELIVERYCONDITIONS dSet, _020_db db)
            : base(dSet.title, dSet.takuhai ? @"WNDMONTIOREXTDELIVERY\TAKUHAI" : "WNDMONTIOREXTDELIVERY", Color.SaddleBrown, courseNo, db)
        {
            takuhai = dSet.takuhai;
            RangeFields(dSet.startDate, dSet.endDate, dSet.course1, dSet.course2, false, "", "", "", "");
            StandardKeys(true);
        }

        protected override void Reload()
        {
            if (!DateOk("txtStartDate", "txtEndDate")) return;
            // Only calendar lines of this mode are counted below, so the same customer can show
            // different figures in the two reports.
            _008_Calc.KEIYAKUDATAMODE mode = takuhai ? _008_Calc.KEIYAKUDATAMODE.RINJI : _008_Calc.KEIYAKUDATAMODE.BASE;
            Column("ｺｰｽ", 14, false);
            Column("ｺｰﾄﾞ", 6, true);
            Column("得意先名", 20, false);
            Column("日数", 4, true);
            Column("数量", 8, true);
            Column("金額", 10, true);
            // A null course means no customer has been listed yet, so the first customer's call to
            // subtotal adds no row.
            string course = null;
            // Index 0 is the customer count, 1 the delivery days, 2 the quantity and 3 the amount;
            // sub restarts for each course while all runs through the whole list.
            decimal[] sub = new decimal[4], all = new decimal[4];
            Action subtotal = () =>
            {
                if (course != null) Add("", true, "", "", CourseName(course) + " " + sub[0] + " 件", sub[1].ToString(), sub[2].ToString("0.##"), v6.setNumStringTxt(sub[3]));
                // Replacing the array, even when no row was added, starts the next course's
                // subtotal at zero.
                sub = new decimal[4];
            };
            Calendars(Customers(Val("txtCourse1"), Val("txtCourse2")), Val("txtStartDate"), Val("txtEndDate"), (tks, m, n) =>
            {
                // Only the first n entries of m are used as lines.
                var lines = m.Take(n).Where(x => x.mode == mode).ToList();
                decimal q = lines.Sum(x => x.totalCount());
                // A customer with no quantity in this mode is neither listed nor counted in any
                // total.
                if (q == 0) return;
                // The day count is the number of day indexes on which any line has a delivery. For
                // example, one line delivered on days 0 and 2 and another on day 2 give 2 days.
                // lines[0] exists here because q is not zero.
                decimal[] v = { 1, Enumerable.Range(0, lines[0].dateCount).Count(j => lines.Any(x => Delivered(x, j) != 0)), q, lines.Sum(x => x.kingaku()) };
                // An unknown customer, or one without a course in this slot, is grouped under the
                // empty course code.
                string k = db.Tks.Get(tks)?.CourseCode[courseNo] ?? "";
                // A subtotal is added whenever the code changes, so a course that comes back later
                // in the customer order gets a second subtotal row.
                if (!k.Equals(course)) subtotal();
                course = k;
                Add(tks, false, CourseName(k), tks, db.Tks.GetName(tks), v[1].ToString(), v[2].ToString("0.##"), v6.setNumStringTxt(v[3]));
                for (int i = 0; i < 4; i++)
                {
                    sub[i] += v[i];
                    all[i] += v[i];
                }
            });
            // This closes the last course; with no customer listed, course is still null and only
            // the zero total follows.
            subtotal();
            Add("", true, "", "", "** 合計 " + all[0] + " 件 **", all[1].ToString(), all[2].ToString("0.##"), v6.setNumStringTxt(all[3]));
        }
    }
}
