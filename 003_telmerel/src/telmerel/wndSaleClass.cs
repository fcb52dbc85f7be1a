// 売上種別登録
namespace telmerel
{
    public class wndSaleClass : wndMasterTable<_020_db_SaleClass.DATA>
    {
        /// <summary>
        /// mode, id: _005_Functions always passes (0, 0) (open normally).
        /// </summary>
        public wndSaleClass(int mode, int id, _020_db db) : base("売上種別登録", "WNDSALECLASS", db.SaleClass, db)
        {
            Field("Code", "コード", 80, d => d.Code, (d, s) => d.Code = s, 80);
            Field("Name", "名称", 300, d => d.Name, (d, s) => d.Name = s, 220);
            Start();
        }
    }
}
