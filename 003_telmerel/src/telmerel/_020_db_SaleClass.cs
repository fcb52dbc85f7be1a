// 売上種別台帳
using MySql.Data.MySqlClient;

namespace telmerel
{
    /// <summary>
    /// Sale classes, stored on each slip as SaleClassCode; _020_db_Sale copies the header's code
    /// into every line it writes, so changing a slip's class rewrites all its lines.
    /// </summary>
    public class _020_db_SaleClass : _020_db_MasterTable<_020_db_SaleClass.DATA>
    {
        public _020_db_SaleClass(_020_db _db) : base(_db, "SaleClass") { }

        public class DATA
        {
            public int id { get; set; }
            public string Code { get; set; }
            public string Name { get; set; }
            /// <summary>
            /// "1" marks the class that _020_db_Sale.Init gives a blank slip: the first listed
            /// record with "1" wins, and when none has it the slip gets an empty code.
            /// </summary>
            public string Default { get; set; }
            public string ADDCL { get; set; }
            public string ADDTIME { get; set; }
            public string EDITCL { get; set; }
            public string EDITTIME { get; set; }
        }

        public DATA Set(int id, string Code, string Name, string Default, string ADDCL, string ADDTIME, string EDITCL, string EDITTIME)
        {
            return new DATA { id = id, Code = Code, Name = Name, Default = Default, ADDCL = ADDCL, ADDTIME = ADDTIME, EDITCL = EDITCL, EDITTIME = EDITTIME };
        }

        /// <summary>
        /// A new database starts with class 1 売上 (the conversion files its sales under "1").
        /// </summary>
        public void Initialize(MySqlConnection con)
        {
            // Both client fields take db.ClientNo and both time fields the current time, so the
            // seeded row reads as added and edited at once.
            Seed(con, Set(0, "1", "売上", "1", db.ClientNo.ToString(), v6.timeNow(), db.ClientNo.ToString(), v6.timeNow()));
        }
    }
}
