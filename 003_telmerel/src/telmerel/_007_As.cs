// 人財（パートタイム）機能
namespace telmerel
{
    /// <summary>
    /// Part-time job module. Its rates are the table of _020_db_AsItemTanka; no other table of this
    /// module is read or written by the files, so CreateQuery adds nothing to _020_db.Create's batch.
    /// </summary>
    public class _007_As
    {
        public _007_As(_020_db _db)
        {
        }

        public string CreateQuery()
        {
            return "";
        }
    }
}
