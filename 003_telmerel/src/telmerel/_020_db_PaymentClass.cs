// 入金種別台帳
using System.Linq;
using MySql.Data.MySqlClient;

namespace telmerel
{
    public class _020_db_PaymentClass : _020_db_MasterTable<_020_db_PaymentClass.DATA>
    {
        public _020_db_PaymentClass(_020_db _db) : base(_db, "PaymentClass") { }

        /// <summary>BankSetting names, value = index + 1 (the payment lists filter on 1-5, the rest is ほか)</summary>
        public static readonly string[] BANKSETTING = { "集金", "封筒", "持参", "振込", "口座振替", "ほか" };

        public class DATA
        {
            public int id { get; set; }
            public string Code { get; set; }
            public string Name { get; set; }
            /// <summary>settlement kind, see BANKSETTING (5 = bank debit)</summary>
            public string BankSetting { get; set; }
            public string Default { get; set; }
            /// <summary>"1" = default class of wholesale (卸) customers</summary>
            public string OroshiDefault { get; set; }
            public string ADDCL { get; set; }
            public string ADDTIME { get; set; }
            public string EDITCL { get; set; }
            public string EDITTIME { get; set; }
        }

        public DATA Set(int id, string Code, string Name, string BankSetting, string Default, string OroshiDefault, string ADDCL, string ADDTIME, string EDITCL, string EDITTIME)
        {
            return new DATA { id = id, Code = Code, Name = Name, BankSetting = BankSetting, Default = Default, OroshiDefault = OroshiDefault, ADDCL = ADDCL, ADDTIME = ADDTIME, EDITCL = EDITCL, EDITTIME = EDITTIME };
        }

        public override DATA Init()
        {
            DATA d = base.Init();
            d.BankSetting = "1";
            d.OroshiDefault = "2";
            return d;
        }

        /// <summary>
        /// A new database starts with one class per settlement kind 1-5, code = kind (the
        /// conversion reads customers' PaymentCode 5 as bank debit); 1 集金 is the default.
        /// </summary>
        public void Initialize(MySqlConnection con)
        {
            string cl = db.ClientNo.ToString(), now = v6.timeNow();
            Seed(con, Enumerable.Range(1, 5).Select(i => Set(0, i.ToString(), BANKSETTING[i - 1], i.ToString(), i == 1 ? "1" : "2", "2", cl, now, cl, now)).ToArray());
        }

        public string GetBankSetting(string code) { return Get(code)?.BankSetting ?? ""; }
        // several marked "1" (the window does not unmark the others): the one saved last
        public string GetDefaultCode() { return List().Where(x => x.Default == "1").OrderByDescending(x => x.EDITTIME).ThenByDescending(x => x.id).FirstOrDefault()?.Code ?? ""; }
        /// <summary>the class marked for wholesale customers, else the default class</summary>
        public string GetDefaultCodeWithOroshi() { return List().Where(x => x.OroshiDefault == "1").OrderByDescending(x => x.EDITTIME).ThenByDescending(x => x.id).FirstOrDefault()?.Code ?? GetDefaultCode(); }
    }
}
