// 得意先分類台帳
using System.Linq;
using MySql.Data.MySqlClient;

namespace telmerel
{
    /// <summary>
    /// Table wrapper for "TksClass" rows built on the base master-table class. This class adds only
    /// the seed row and default-code lookup, plus shortcuts.
    /// </summary>
    public class _020_db_TksClass : _020_db_MasterTable<_020_db_TksClass.DATA>
    {
        public _020_db_TksClass(_020_db _db) : base(_db, "TksClass") { }

        public class DATA
        {
            public int id { get; set; }
            public string Code { get; set; }
            public string Name { get; set; }
            public string Kana { get; set; }
            public string ShortName { get; set; }
            public string DefKeisyo { get; set; }
            public string Seikyu { get; set; }
            /// <summary>"1" = default record, "2" = the others</summary>
            public string Default { get; set; }
            public string ADDCL { get; set; }
            public string ADDTIME { get; set; }
            public string EDITCL { get; set; }
            public string EDITTIME { get; set; }
        }

        /// <summary>
        /// Only copies its arguments into a new DATA. Nothing is validated.
        /// </summary>
        public DATA Set(int id, string Code, string Name, string Kana, string ShortName, string DefKeisyo, string Seikyu, string Default, string ADDCL, string ADDTIME, string EDITCL, string EDITTIME)
        {
            return new DATA { id = id, Code = Code, Name = Name, Kana = Kana, ShortName = ShortName, DefKeisyo = DefKeisyo, Seikyu = Seikyu, Default = Default, ADDCL = ADDCL, ADDTIME = ADDTIME, EDITCL = EDITCL, EDITTIME = EDITTIME };
        }

        /// <summary>
        /// A new database starts with the class 一般 as default.
        /// </summary>
        public void Initialize(MySqlConnection con)
        {
            // Seeds Code "1" marked as the default ("1"). Both the add and edit stamps are taken
            // from db.ClientNo and the current time.
            Seed(con, Set(0, "1", "一般", "", "一般", "様", "1", "1", db.ClientNo.ToString(), v6.timeNow(), db.ClientNo.ToString(), v6.timeNow()));
        }

        /// <summary>
        /// Passes straight through to GetShortName and adds no fallback of its own.
        /// </summary>
        public string GetShortNameAsDefaultEmpty(string code) { return GetShortName(code); }

        public string GetDefaultCode()
        {
            // Among cached rows whose Default is numerically 1, takes the lowest id. For example,
            // rows with id 3 and 7 both marked "1" give the code of id 3. With no such row it
            // returns "".
            return Cache().Where(x => v6.intValue(x.Default) == 1).OrderBy(x => x.id).FirstOrDefault()?.Code ?? "";
        }
    }
}
