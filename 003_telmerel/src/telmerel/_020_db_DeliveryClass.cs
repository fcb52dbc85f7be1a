// 配送種別台帳
using System.Linq;
using MySql.Data.MySqlClient;

namespace telmerel
{
    public class _020_db_DeliveryClass : _020_db_MasterTable<_020_db_DeliveryClass.DATA>
    {
        public _020_db_DeliveryClass(_020_db _db) : base(_db, "DeliveryClass") { }

        public class DATA
        {
            public int id { get; set; }
            public string Code { get; set; }
            public string Name { get; set; }
            public string ShortName { get; set; }
            public string Default { get; set; }
            public string ADDCL { get; set; }
            public string ADDTIME { get; set; }
            public string EDITCL { get; set; }
            public string EDITTIME { get; set; }
        }

        public DATA Set(int id, string Code, string Name, string ShortName, string Default, string ADDCL, string ADDTIME, string EDITCL, string EDITTIME)
        {
            return new DATA { id = id, Code = Code, Name = Name, ShortName = ShortName, Default = Default, ADDCL = ADDCL, ADDTIME = ADDTIME, EDITCL = EDITCL, EDITTIME = EDITTIME };
        }

        /// <summary>
        /// A new database starts with one default class (new customers get GetDefaultCode).
        /// </summary>
        public void Initialize(MySqlConnection con)
        {
            Seed(con, Set(0, "1", "配達", "配達", "1", db.ClientNo.ToString(), v6.timeNow(), db.ClientNo.ToString(), v6.timeNow()));
        }

        /// <summary>short name of the class, "" for an unknown code</summary>
        public string GetShortNameAsDefaultEmpty(string code) { return GetShortName(code); }
        // several marked "1" (the window does not unmark the others): the one saved last
        public string GetDefaultCode() { return List().Where(x => x.Default == "1").OrderByDescending(x => x.EDITTIME).ThenByDescending(x => x.id).FirstOrDefault()?.Code ?? ""; }
    }
}
