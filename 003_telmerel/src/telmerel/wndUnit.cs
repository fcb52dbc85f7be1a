// 単位登録
namespace telmerel
{
    /// <summary>
    /// Master table of units kept in db.Unit, opened with the title 単位登録 and the key WNDUNIT.
    /// </summary>
    public class wndUnit : wndMasterTable<_020_db_Unit.DATA>
    {
        /// <summary>
        /// mode, id: _005_Functions always passes (0, 0) (open normally).
        /// </summary>
        public wndUnit(int mode, int id, _020_db db) : base("単位登録", "WNDUNIT", db.Unit, db)
        {
            Field("Code", "コード", 80, d => d.Code, (d, s) => d.Code = s, 80);
            Field("Name", "名称", 200, d => d.Name, (d, s) => d.Name = s, 160);
            // Default takes 1 or 2, the codes its last argument lists.
            Field("Default", "既定の単位", 40, d => d.Default, (d, s) => d.Default = s, 90, "1:する 2:しない");
            Start();
        }
    }
}
