// 紹介者台帳
using System.Linq;
using MySql.Data.MySqlClient;

namespace telmerel
{
    /// <summary>
    /// Introducer master built on the shared master-table base. It adds a phone lookup and a way to
    /// find the default record.
    /// </summary>
    public class _020_db_Introduce : _020_db_MasterTable<_020_db_Introduce.DATA>
    {
        public _020_db_Introduce(_020_db _db) : base(_db, "Introduce") { }

        public class DATA
        {
            public int id { get; set; }
            public string Code { get; set; }
            public string Name { get; set; }
            public string Kana { get; set; }
            public string Tel { get; set; }
            /// <summary>"1" = default record, "2" = the others</summary>
            public string Default { get; set; }
            public string ADDCL { get; set; }
            public string ADDTIME { get; set; }
            public string EDITCL { get; set; }
            public string EDITTIME { get; set; }
        }

        /// <summary>
        /// An unknown code gives a null record, and that becomes "".
        /// </summary>
        public string GetTel(string code) { return Get(code)?.Tel ?? ""; }

        public string GetDefaultCode()
        {
            // When several records are marked as default, the lowest id wins: with ids 3 and 7
            // both marked, the code of id 3 is returned. When none is marked, the result is "".
            return Cache().Where(x => v6.intValue(x.Default) == 1).OrderBy(x => x.id).FirstOrDefault()?.Code ?? "";
        }
        /// <summary>
        /// Passes the result of GetDefaultCode straight into GetTel.
        /// </summary>
        public string GetDefaultTel() { return GetTel(GetDefaultCode()); }
    }
}
