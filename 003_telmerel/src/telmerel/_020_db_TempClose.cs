// 臨時休業 (期間・コース範囲の休配と振替配達日)
using System.Linq;

namespace telmerel
{
    public class _020_db_TempClose : _020_db_MasterTable<_020_db_TempClose.DATA>
    {
        public _020_db_TempClose(_020_db _db) : base(_db, "TempClose") { }

        /// <summary>
        /// Fields in the order of Set (= the legacy BaihaiIndex columns _020_Mdb_V3.TemporaryCloseImport passes).
        /// </summary>
        public class DATA
        {
            public int id { get; set; }
            /// <summary>number of the closing</summary>
            public string Code { get; set; }
            public string Memo { get; set; }
            /// <summary>closed from Date1 to Date2 (yyyy/MM/dd, both included)</summary>
            public string Date1 { get; set; }
            public string Date2 { get; set; }
            /// <summary>day the closed days' deliveries are made instead</summary>
            public string HDate { get; set; }
            /// <summary>delivery course code range ("" = open side)</summary>
            public string Course1 { get; set; }
            public string Course2 { get; set; }
            /// <summary>1 = deliver the closed days' items on HDate (倍配), 2 = only skip them</summary>
            public string Flag { get; set; }
            public string ADDCL { get; set; }
            public string ADDTIME { get; set; }
            public string EDITCL { get; set; }
            public string EDITTIME { get; set; }
        }

        public DATA Set(int id, string Code, string Memo, string Date1, string Date2, string HDate, string Course1, string Course2, string Flag,
            string ADDCL, string ADDTIME, string EDITCL, string EDITTIME)
        {
            return new DATA { id = id, Code = Code, Memo = Memo, Date1 = Date1, Date2 = Date2, HDate = HDate, Course1 = Course1, Course2 = Course2, Flag = Flag,
                ADDCL = ADDCL, ADDTIME = ADDTIME, EDITCL = EDITCL, EDITTIME = EDITTIME };
        }

        public override DATA Init()
        {
            DATA d = base.Init();
            d.Flag = "1";
            return d;
        }

        /// <summary>
        /// True when d closes date for the delivery course: Date1 &lt;= date &lt;= Date2, course within
        /// Course1-Course2 compared numerically, a blank bound leaves that side open.
        /// </summary>
        public static bool Covers(_900VB6LIKEMODULES._900_VB6Modules v6, string date1, string date2, string course1, string course2, string date, string course)
        {
            string c = v6.getINDEXKETA(course);
            return string.CompareOrdinal(date1, date) <= 0 && string.CompareOrdinal(date, date2) <= 0
                && (course1.Length == 0 || string.CompareOrdinal(v6.getINDEXKETA(course1), c) <= 0)
                && (course2.Length == 0 || string.CompareOrdinal(c, v6.getINDEXKETA(course2)) <= 0);
        }

        /// <summary>
        /// The closing that covers date for the delivery course, null if none (cached: Sync first).
        /// </summary>
        public DATA Find(string date, string course)
        {
            return List().FirstOrDefault(x => Covers(v6, x.Date1, x.Date2, x.Course1, x.Course2, date, course));
        }
    }
}
