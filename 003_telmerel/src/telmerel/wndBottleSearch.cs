// ボトル検索
using System.Linq;

namespace telmerel
{
    /// <summary>
    /// Returns the bottle's CallCode (the route sheet looks it up with Bottle.GetFromCallCode).
    /// </summary>
    public class wndBottleSearch : wndMasterSearch<_020_db_Bottle.DATA>
    {
        /// <summary>
        /// flag: not used (the route sheet passes false).
        /// </summary>
        public wndBottleSearch(string searchStr, bool flag, _020_db db) : base("ボトル検索", @"WNDBOTTLE\SEARCH", searchStr, db)
        {
            Column("呼出コード", d => d.CallCode, 100);
            Column("名称", d => d.Name, 250);
            Start(() => db.Bottle.List().Where(x => x.Enabled).ToList(), d => d.CallCode);
        }
    }
}
