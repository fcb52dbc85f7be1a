// 得意先曜日台帳
namespace telmerel
{
    /// <summary>
    /// The TksYoubi table holds only code, name and stamp columns; this class adds no seeding or
    /// default lookup of its own.
    /// </summary>
    public class _020_db_TksYoubi : _020_db_MasterTable<_020_db_TksYoubi.DATA>
    {
        public _020_db_TksYoubi(_020_db _db) : base(_db, "TksYoubi") { }

        public class DATA
        {
            public int id { get; set; }
            public string Code { get; set; }
            public string Name { get; set; }
            public string ADDCL { get; set; }
            public string ADDTIME { get; set; }
            public string EDITCL { get; set; }
            public string EDITTIME { get; set; }
        }

        /// <summary>
        /// Copies its arguments into a new DATA in order without touching the database.
        /// </summary>
        public DATA Set(int id, string Code, string Name, string ADDCL, string ADDTIME, string EDITCL, string EDITTIME)
        {
            return new DATA { id = id, Code = Code, Name = Name, ADDCL = ADDCL, ADDTIME = ADDTIME, EDITCL = EDITCL, EDITTIME = EDITTIME };
        }
    }
}
