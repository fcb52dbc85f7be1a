// 製造場所台帳
namespace telmerel
{
    /// <summary>
    /// Places of manufacture, kept as a master table with a code, name, Kana and default flag;
    /// unlike the payment and sale classes it has no Initialize of its own, so nothing here seeds a
    /// row.
    /// </summary>
    public class _020_db_Section : _020_db_MasterTable<_020_db_Section.DATA>
    {
        public _020_db_Section(_020_db _db) : base(_db, "Section") { }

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
        /// Builds a record from values in the order of DATA's properties, id first; nothing is
        /// checked or defaulted.
        /// </summary>
        public DATA Set(int id, string Code, string Name, string Kana, string Default, string ADDCL, string ADDTIME, string EDITCL, string EDITTIME)
        {
            return new DATA { id = id, Code = Code, Name = Name, Kana = Kana, Default = Default, ADDCL = ADDCL, ADDTIME = ADDTIME, EDITCL = EDITCL, EDITTIME = EDITTIME };
        }
    }
}
