// 行事台帳 (請求書に載せる案内文: 5行)
namespace telmerel
{
    /// <summary>
    /// There is no Set helper here. Blank records come from the base Init, which sets every string
    /// to "" and Default to "2", and stored ones come from Set(DataRow).
    /// </summary>
    public class _020_db_Message : _020_db_MasterTable<_020_db_Message.DATA>
    {
        public _020_db_Message(_020_db _db) : base(_db, "Message") { }

        public class DATA
        {
            public int id { get; set; }
            public string Code { get; set; }
            public string Name { get; set; }
            /// <summary>
            /// Each of the five text lines is stored in its own column, Message1 to Message5, in
            /// that order.
            /// </summary>
            public string Message1 { get; set; }
            public string Message2 { get; set; }
            public string Message3 { get; set; }
            public string Message4 { get; set; }
            public string Message5 { get; set; }
            public string Default { get; set; }
            public string ADDCL { get; set; }
            public string ADDTIME { get; set; }
            public string EDITCL { get; set; }
            public string EDITTIME { get; set; }
        }
    }
}
