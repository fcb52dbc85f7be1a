// 紹介者台帳
using System.Linq;
using MySql.Data.MySqlClient;

namespace telmerel
{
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

        public DATA Set(int id, string Code, string Name, string Kana, string Tel, string Default, string ADDCL, string ADDTIME, string EDITCL, string EDITTIME)
        {
            return new DATA { id = id, Code = Code, Name = Name, Kana = Kana, Tel = Tel, Default = Default, ADDCL = ADDCL, ADDTIME = ADDTIME, EDITCL = EDITCL, EDITTIME = EDITTIME };
        }

        public override DATA Init()
        {
            DATA d = base.Init();
            d.Default = "2";
            return d;
        }

        public string GetName(string code) { return Get(code)?.Name ?? ""; }
        public string GetTel(string code) { return Get(code)?.Tel ?? ""; }

        public string GetDefaultCode()
        {
            return Cache().Where(x => v6.intValue(x.Default) == 1).OrderBy(x => x.id).FirstOrDefault()?.Code ?? "";
        }
        public string GetDefaultTel() { return GetTel(GetDefaultCode()); }
    }
}
