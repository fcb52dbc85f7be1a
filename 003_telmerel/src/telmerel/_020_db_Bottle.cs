// ボトル台帳
using System.Linq;

namespace telmerel
{
    public class _020_db_Bottle : _020_db_MasterTable<_020_db_Bottle.DATA>
    {
        public _020_db_Bottle(_020_db _db) : base(_db, "Bottle") { }

        public class DATA
        {
            public int id { get; set; }
            public string Code { get; set; }
            /// <summary>code typed on the route sheet (wndBottleSearch returns it)</summary>
            public string CallCode { get; set; }
            public string Name { get; set; }
            /// <summary>legacy d1/d2; either &gt; 0 makes the route sheet expect a suffix after "名前-"</summary>
            public int D1 { get; set; }
            public int D2 { get; set; }
            public bool Enabled { get; set; }
            public string ADDCL { get; set; }
            public string ADDTIME { get; set; }
            public string EDITCL { get; set; }
            public string EDITTIME { get; set; }
        }

        public DATA Set(int id, string Code, string CallCode, string Name, int d1, int d2, bool Enabled, string ADDCL, string ADDTIME, string EDITCL, string EDITTIME)
        {
            return new DATA { id = id, Code = Code, CallCode = CallCode, Name = Name, D1 = d1, D2 = d2, Enabled = Enabled, ADDCL = ADDCL, ADDTIME = ADDTIME, EDITCL = EDITCL, EDITTIME = EDITTIME };
        }

        /// <summary>
        /// null when no bottle has that call code.
        /// </summary>
        public DATA GetFromCallCode(string callCode)
        {
            string c = v6.srTrim(callCode);
            return Cache().FirstOrDefault(x => x.CallCode.Equals(c));
        }
    }
}
