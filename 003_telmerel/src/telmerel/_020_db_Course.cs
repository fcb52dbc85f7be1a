// コース台帳 (コース1～8、_020_db.Course[0..7] に1つずつ)
using System.Data;

namespace telmerel
{
    public class _020_db_Course : _020_db_MasterTable<_020_db_Course.DATA>
    {
        /// <summary>courseNo = slot 0..7; the table of slot n is CourseNN (NN = n + 1, like Tks.CourseCodeNN)</summary>
        public _020_db_Course(_020_db _db, int courseNo) : base(_db, "Course" + (courseNo + 1).ToString("00")) { }

        /// <summary>
        /// Fields in the order of Set (= the legacy columns _020_Mdb_V3.CourseImport passes).
        /// </summary>
        public class DATA
        {
            public int id { get; set; }
            public string Code { get; set; }
            public string Name { get; set; }
            public string Kana { get; set; }
            public string ShortName { get; set; }
            /// <summary>staff (担当者) of the course (GetStaff: DELINAVI default, collection staff on bills)</summary>
            public string StaffCode { get; set; }
            public string Youbi { get; set; }
            public string Memo1 { get; set; }
            public string Memo2 { get; set; }
            public string Memo3 { get; set; }
            public string Memo4 { get; set; }
            public string Default { get; set; }
            /// <summary>section (製造場所) the course is sent for, "" = every section (_020_db_Navi.InitSetting)</summary>
            public string Memo5 { get; set; }
            public string ADDCL { get; set; }
            public string ADDTIME { get; set; }
            public string EDITCL { get; set; }
            public string EDITTIME { get; set; }
            /// <summary>sort key of Code (not stored)</summary>
            public string CODEINDEX;
        }

        public DATA Set(int id, string Code, string Name, string Kana, string ShortName, string StaffCode, string Youbi, string Memo1, string Memo2, string Memo3, string Memo4,
            string Default, string Memo5, string ADDCL, string ADDTIME, string EDITCL, string EDITTIME)
        {
            return new DATA { id = id, Code = Code, Name = Name, Kana = Kana, ShortName = ShortName, StaffCode = StaffCode, Youbi = Youbi, Memo1 = Memo1, Memo2 = Memo2, Memo3 = Memo3, Memo4 = Memo4,
                Default = Default, Memo5 = Memo5, ADDCL = ADDCL, ADDTIME = ADDTIME, EDITCL = EDITCL, EDITTIME = EDITTIME, CODEINDEX = v6.getINDEXKETA(Code) };
        }

        public override DATA Set(DataRow r)
        {
            DATA d = base.Set(r);
            d.CODEINDEX = v6.getINDEXKETA(d.Code);
            return d;
        }

        public string GetStaff(string code) { return Get(code)?.StaffCode ?? ""; }
    }
}
