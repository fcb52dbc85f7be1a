// 製造場所登録
namespace telmerel
{
    /// <summary>
    /// Master table of production places read and written through db.Section. Each Field pairs a
    /// getter and a setter on the DATA record.
    /// </summary>
    public class wndSection : wndMasterTable<_020_db_Section.DATA>
    {
        /// <summary>
        /// mode, id: _005_Functions always passes (0, 0) (open normally).
        /// </summary>
        public wndSection(int mode, int id, _020_db db) : base("製造場所登録", "WNDSECTION", db.Section, db)
        {
            Field("Code", "コード", 80, d => d.Code, (d, s) => d.Code = s, 80);
            Field("Name", "製造場所", 300, d => d.Name, (d, s) => d.Name = s, 200);
            Field("Kana", "フリガナ", 300, d => d.Kana, (d, s) => d.Kana = s);
            // Default is stored as the typed text itself; the hint means 1 for yes and 2 for no.
            Field("Default", "既定", 40, d => d.Default, (d, s) => d.Default = s, 60, "1:する 2:しない");
            Start();
        }
    }
}
