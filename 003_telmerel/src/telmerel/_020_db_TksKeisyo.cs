// 敬称台帳
using System.Linq;
using MySql.Data.MySqlClient;

namespace telmerel
{
    /// <summary>
    /// Keeps the TksKeisyo rows as DATA; Cache, Seed, db and v6 are not declared here and come
    /// through the base class.
    /// </summary>
    public class _020_db_TksKeisyo : _020_db_MasterTable<_020_db_TksKeisyo.DATA>
    {
        public _020_db_TksKeisyo(_020_db _db) : base(_db, "TksKeisyo") { }

        public class DATA
        {
            public int id { get; set; }
            public string Code { get; set; }
            public string Name { get; set; }
            public string Kana { get; set; }
            /// <summary>"1" = default record, "2" = the others</summary>
            public string Default { get; set; }
            public string ADDCL { get; set; }
            public string ADDTIME { get; set; }
            public string EDITCL { get; set; }
            public string EDITTIME { get; set; }
        }

        /// <summary>
        /// Only builds a record from its arguments, in the same order; nothing is written until the
        /// record is passed on, as Initialize does with Seed.
        /// </summary>
        public DATA Set(int id, string Code, string Name, string Kana, string Default, string ADDCL, string ADDTIME, string EDITCL, string EDITTIME)
        {
            return new DATA { id = id, Code = Code, Name = Name, Kana = Kana, Default = Default, ADDCL = ADDCL, ADDTIME = ADDTIME, EDITCL = EDITCL, EDITTIME = EDITTIME };
        }

        /// <summary>
        /// A new database starts with 様 as default (as COMMON/KEISYO).
        /// </summary>
        public void Initialize(MySqlConnection con)
        {
            // Default "1" is what lets GetDefault pick this row; the client number and the current
            // time fill both the added and the edited stamps.
            Seed(con, Set(0, "1", "様", "", "1", db.ClientNo.ToString(), v6.timeNow(), db.ClientNo.ToString(), v6.timeNow()));
        }

        /// <summary>
        /// Default honorific; without one, the shop setting COMMON/KEISYO.
        /// </summary>
        public string GetDefault()
        {
            // Among cached rows whose Default reads as 1, the lowest id wins: if ids 3 and 5 are
            // both marked, id 3's Name is returned. If no row is marked, or the chosen row's Name
            // is null, the system value is used instead.
            return Cache().Where(x => v6.intValue(x.Default) == 1).OrderBy(x => x.id).FirstOrDefault()?.Name ?? db.Sys.GetValue(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "KEISYO");
        }
    }
}
