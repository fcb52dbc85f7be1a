// 地図
namespace telmerel
{
    /// <summary>
    /// Keeps no state: the constructor discards the database object it receives.
    /// </summary>
    public class _013_Map
    {
        public _013_Map(_020_db _db)
        {
        }
    }
}
