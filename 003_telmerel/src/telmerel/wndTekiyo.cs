// 摘要登録
namespace telmerel
{
    /// <summary>
    /// Edits the 摘要 master table db.Tekiyo in the shared master-table window: three columns, Code,
    /// Name and Kana, each bound to its DATA member by a getter and a setter, then Start().
    /// </summary>
    public class wndTekiyo : wndMasterTable<_020_db_Tekiyo.DATA>
    {
        /// <summary>
        /// mode, id: _005_Functions always passes (0, 0) (open normally).
        /// </summary>
        public wndTekiyo(int mode, int id, _020_db db) : base("摘要登録", "WNDTEKIYO", db.Tekiyo, db)
        {
            Field("Code", "コード", 80, d => d.Code, (d, s) => d.Code = s, 80);
            Field("Name", "摘要", 300, d => d.Name, (d, s) => d.Name = s, 260);
            Field("Kana", "フリガナ", 300, d => d.Kana, (d, s) => d.Kana = s);
            Start();
        }
    }
}
