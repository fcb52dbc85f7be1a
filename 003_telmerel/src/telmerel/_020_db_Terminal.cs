// ハンディターミナル
namespace telmerel
{
    public class _020_db_Terminal
    {
        /// <summary>
        /// Database hub supplied by the constructor and held for this class.
        /// </summary>
        _020_db db;

        public _020_db_Terminal(_020_db _db)
        {
            db = _db;
        }
    }
}
