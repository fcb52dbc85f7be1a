// コース検索
using System.Collections.Generic;

namespace telmerel
{
    public class wndCourseSearch : wndMasterSearch<_020_db_Course.DATA>
    {
        /// <summary>
        /// ("", true, courseno, db) from wndJyunro_Tpw: search text, (flag not used), slot 0-7 (outside it the list is empty); returns the course code.
        /// </summary>
        public wndCourseSearch(string searchStr, bool flag, int courseNo, _020_db db) : base("コース検索", "WNDCOURSESEARCH", searchStr, db)
        {
            Column("コード", d => d.Code, 80);
            Column("コース名", d => d.Name, 220);
            Column("略称", d => d.ShortName, 120);
            Start(() => courseNo >= 0 && courseNo < 8 ? db.Course[courseNo].List() : new List<_020_db_Course.DATA>(), d => d.Code);
        }
    }
}
