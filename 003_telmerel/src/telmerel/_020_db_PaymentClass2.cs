// 入金種別2台帳
using MySql.Data.MySqlClient;

namespace telmerel
{
    /// <summary>
    /// Ledger with the same code, name and default layout as the other master tables; unlike
    /// _020_db_PaymentClass it has no settlement kind and no wholesale default.
    /// </summary>
    public class _020_db_PaymentClass2 : _020_db_MasterTable<_020_db_PaymentClass2.DATA>
    {
        public _020_db_PaymentClass2(_020_db _db) : base(_db, "PaymentClass2") { }

        public class DATA
        {
            public int id { get; set; }
            public string Code { get; set; }
            public string Name { get; set; }
            public string Default { get; set; }
            public string ADDCL { get; set; }
            public string ADDTIME { get; set; }
            public string EDITCL { get; set; }
            public string EDITTIME { get; set; }
        }

        /// <summary>
        /// Builds a record from values given in the order of DATA's properties; Initialize passes
        /// id 0.
        /// </summary>
        public DATA Set(int id, string Code, string Name, string Default, string ADDCL, string ADDTIME, string EDITCL, string EDITTIME)
        {
            return new DATA { id = id, Code = Code, Name = Name, Default = Default, ADDCL = ADDCL, ADDTIME = ADDTIME, EDITCL = EDITCL, EDITTIME = EDITTIME };
        }

        /// <summary>
        /// Seeds a single class, code "1" 現金, marked as the default ("1"); ADDCL and EDITCL get
        /// this client's number, ADDTIME and EDITTIME the current time.
        /// </summary>
        public void Initialize(MySqlConnection con)
        {
            Seed(con, Set(0, "1", "現金", "1", db.ClientNo.ToString(), v6.timeNow(), db.ClientNo.ToString(), v6.timeNow()));
        }
    }
}
