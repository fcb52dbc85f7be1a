// 敬称登録
namespace telmerel
{
    /// <summary>
    /// Master table of 敬称 records kept in db.TksKeisyo; the base class gets the window title and
    /// WNDTKSKEISYO as its key.
    /// </summary>
    public class wndTksKeisyo : wndMasterTable<_020_db_TksKeisyo.DATA>
    {
        /// <summary>
        /// mode, id: _005_Functions always passes (0, 0) (open normally).
        /// </summary>
        public wndTksKeisyo(int mode, int id, _020_db db) : base("敬称登録", "WNDTKSKEISYO", db.TksKeisyo, db)
        {
            Field("Code", "コード", 80, d => d.Code, (d, s) => d.Code = s, 80);
            Field("Name", "敬称", 200, d => d.Name, (d, s) => d.Name = s, 160);
            Field("Kana", "フリガナ", 300, d => d.Kana, (d, s) => d.Kana = s);
            // Default holds the code 1 or 2, as its last argument spells out.
            Field("Default", "既定", 40, d => d.Default, (d, s) => d.Default = s, 60, "1:する 2:しない");
            Start();
        }
    }
}
