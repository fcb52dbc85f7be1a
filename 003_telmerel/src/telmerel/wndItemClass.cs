// 商品分類登録
namespace telmerel
{
    /// <summary>
    /// The fields are registered in display order, and Start is called only after the last one.
    /// </summary>
    public class wndItemClass : wndMasterTable<_020_db_ItemClass.DATA>
    {
        /// <summary>
        /// mode, id: _005_Functions always passes (0, 0) (open normally).
        /// </summary>
        public wndItemClass(int mode, int id, _020_db db) : base("商品分類登録", "WNDITEMCLASS", db.ItemClass, db)
        {
            Field("Code", "コード", 80, d => d.Code, (d, s) => d.Code = s, 80);
            Field("Name", "名称", 300, d => d.Name, (d, s) => d.Name = s, 220);
            Field("Kana", "フリガナ", 300, d => d.Kana, (d, s) => d.Kana = s);
            // ShortName is the only field here with a width of 120.
            Field("ShortName", "略称", 120, d => d.ShortName, (d, s) => d.ShortName = s, 100);
            // Start runs only once Code, Name, Kana and ShortName are all registered.
            Start();
        }
    }
}
