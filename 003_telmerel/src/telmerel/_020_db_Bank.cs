// 口座台帳 (口座振替の委託先口座)
using System.Linq;

namespace telmerel
{
    /// <summary>
    /// Bank accounts kept through the shared master-table base under the table name Bank; this
    /// class adds the field layout, the defaults for a new row and single-field lookups by code.
    /// </summary>
    public class _020_db_Bank : _020_db_MasterTable<_020_db_Bank.DATA>
    {
        public _020_db_Bank(_020_db _db) : base(_db, "Bank") { }

        /// <summary>
        /// Fields in the order of Set (= the legacy columns _020_Mdb_V3.BankImport passes).
        /// </summary>
        public class DATA
        {
            public int id { get; set; }
            /// <summary>1 銀行, 2 郵貯, 3 ＪＡ, other ほか (read by _010_Module for BankIType)</summary>
            public string TypeFlag { get; set; }
            public string Code { get; set; }
            public string Name { get; set; }
            public string BankKana { get; set; }
            public string ShitenKana { get; set; }
            public string BankCode { get; set; }
            public string ICode { get; set; }
            public string NameKana { get; set; }
            public string Type { get; set; }
            public string Num { get; set; }
            public string FDFileName1 { get; set; }
            public string FDFileName2 { get; set; }
            public string KozaFlag { get; set; }
            public string ICode2 { get; set; }
            /// <summary>debit day 1-31 (31 = month end)</summary>
            public string HikiotoshiBi { get; set; }
            public string Memo { get; set; }
            /// <summary>"1" = the account new customers start with (GetDefaultCode)</summary>
            public string InitFlag { get; set; }
            public string Default { get; set; }
            public string ADDCL { get; set; }
            public string ADDTIME { get; set; }
            public string EDITCL { get; set; }
            public string EDITTIME { get; set; }
        }

        /// <summary>
        /// Arguments map one to one, in order, onto DATA's fields; most are strings, so two swapped
        /// arguments still compile and land in the wrong columns.
        /// </summary>
        public DATA Set(int id, string TypeFlag, string Code, string Name, string BankKana, string ShitenKana, string BankCode,
            string ICode, string NameKana, string Type, string Num, string FDFileName1, string FDFileName2, string KozaFlag, string ICode2,
            string HikiotoshiBi, string Memo, string InitFlag, string Default, string ADDCL, string ADDTIME, string EDITCL, string EDITTIME)
        {
            return new DATA { id = id, TypeFlag = TypeFlag, Code = Code, Name = Name, BankKana = BankKana, ShitenKana = ShitenKana, BankCode = BankCode,
                ICode = ICode, NameKana = NameKana, Type = Type, Num = Num, FDFileName1 = FDFileName1, FDFileName2 = FDFileName2, KozaFlag = KozaFlag, ICode2 = ICode2,
                HikiotoshiBi = HikiotoshiBi, Memo = Memo, InitFlag = InitFlag, Default = Default, ADDCL = ADDCL, ADDTIME = ADDTIME, EDITCL = EDITCL, EDITTIME = EDITTIME };
        }

        /// <summary>
        /// Starts from the base record and presets a new account: TypeFlag 1 (銀行), debit day 31
        /// (month end), InitFlag 2 so it is not the account new customers start with, and Default 1
        /// as the conversion writes.
        /// </summary>
        public override DATA Init()
        {
            DATA d = base.Init();
            d.TypeFlag = "1";
            d.HikiotoshiBi = "31";
            d.InitFlag = "2";
            d.Default = "1";
            return d;
        }

        /// <summary>
        /// Each getter yields an empty string both when Get finds nothing for the code and when the
        /// field itself is null, so callers never receive null.
        /// </summary>
        public string GetHikiotoshiBi(string code) { return Get(code)?.HikiotoshiBi ?? ""; }
        public string GetTypeFlag(string code) { return Get(code)?.TypeFlag ?? ""; }
        public string GetBankCode(string code) { return Get(code)?.BankCode ?? ""; }
        public string GetBankKana(string code) { return Get(code)?.BankKana ?? ""; }
        public string GetShitenKana(string code) { return Get(code)?.ShitenKana ?? ""; }

        // The conversion writes "1" into Default on every row; the account marked by the legacy
        // InitBankFlag (InitFlag) is the one a new customer starts with (_020_db_Tks.Init).
        public string GetDefaultCode()
        {
            // Example: rows A (InitFlag 2) and B (InitFlag 1) give B; with no row marked 1 the
            // first row List returns is used, and an empty list gives an empty string.
            return (List().FirstOrDefault(x => x.InitFlag == "1") ?? List().FirstOrDefault())?.Code ?? "";
        }
    }
}
