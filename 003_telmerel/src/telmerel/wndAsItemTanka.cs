// 人財単価情報
namespace telmerel
{
    /// <summary>
    /// Master table of db.AsItemTanka rows. Each Field binds a column to a DATA property through
    /// its getter and setter lambdas, and Start runs only after all three are declared.
    /// </summary>
    public class wndAsItemTanka : wndMasterTable<_020_db_AsItemTanka.DATA>
    {
        /// <summary>
        /// mode, id: _005_Functions always passes (0, 0) (open normally).
        /// </summary>
        public wndAsItemTanka(int mode, int id, _020_db db) : base("人財単価情報", "WNDASITEMTANKA", db.AsItemTanka, db)
        {
            Field("Code", "コード", 80, d => d.Code, (d, s) => d.Code = s, 80);
            Field("Name", "名称", 300, d => d.Name, (d, s) => d.Name = s, 220);
            Field("Tanka", "単価", 120, d => d.Tanka, (d, s) => d.Tanka = s, 100);
            Start();
        }
    }
}
