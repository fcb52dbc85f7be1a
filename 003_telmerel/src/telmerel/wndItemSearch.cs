// 商品検索
using System.Linq;

namespace telmerel
{
    public class wndItemSearch : wndMasterSearch<_020_db_Item.DATA>
    {
        /// <summary>
        /// KIHONONLY: the route sheet's basic column, whose code is stored as the customer's monthly
        /// item (Tks.meyasutskigime, wndJyunro_Tpw.Commands.cs), so only monthly (月極) items; OTHER: all items.
        /// </summary>
        public enum SEARCHMODE { KIHONONLY, OTHER }

        /// <summary>
        /// flag1, flag2: not used (the route sheet passes true, false).
        /// </summary>
        public wndItemSearch(string searchStr, bool flag1, bool flag2, SEARCHMODE mode, _020_db db) : base("商品検索", @"WNDITEM\SEARCH", searchStr, db)
        {
            Column("コード", d => d.Code, 80);
            Column("商品名", d => d.Name, 250);
            Column("略称", d => d.ShortName, 120);
            Start(() => db.Item.List().Where(x => mode == SEARCHMODE.OTHER || db.Item.TsukiGime(x.Code)).ToList(), d => d.Code);
        }
    }
}
