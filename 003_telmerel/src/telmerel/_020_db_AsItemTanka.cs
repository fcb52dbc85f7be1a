// 人財単価情報
namespace telmerel
{
    /// <summary>
    /// Rate master of the part-time (As) function; only Sync/CreateQuery are called elsewhere, so the
    /// record is the plainest rate row: Code, Name, Tanka.
    /// </summary>
    public class _020_db_AsItemTanka : _020_db_MasterTable<_020_db_AsItemTanka.DATA>
    {
        public _020_db_AsItemTanka(_020_db _db) : base(_db, "AsItemTanka") { }

        public class DATA
        {
            public int id { get; set; }
            public string Code { get; set; }
            public string Name { get; set; }
            public string Tanka { get; set; }
            public string ADDCL { get; set; }
            public string ADDTIME { get; set; }
            public string EDITCL { get; set; }
            public string EDITTIME { get; set; }
        }
    }
}
