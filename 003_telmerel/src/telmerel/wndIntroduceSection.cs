// 送客形態登録
namespace telmerel
{
    /// <summary>
    /// The layout matches 紹介者登録, but the records come from db.IntroduceSection and the name column
    /// is captioned 送客形態.
    /// </summary>
    public class wndIntroduceSection : wndMasterTable<_020_db_IntroduceSection.DATA>
    {
        /// <summary>
        /// mode, id: _005_Functions always passes (0, 0) (open normally).
        /// </summary>
        public wndIntroduceSection(int mode, int id, _020_db db) : base("送客形態登録", "WNDINTRODUCESECTION", db.IntroduceSection, db)
        {
            Field("Code", "コード", 80, d => d.Code, (d, s) => d.Code = s, 80);
            Field("Name", "送客形態", 300, d => d.Name, (d, s) => d.Name = s, 200);
            Field("Kana", "フリガナ", 300, d => d.Kana, (d, s) => d.Kana = s);
            Field("Tel", "電話番号", 200, d => d.Tel, (d, s) => d.Tel = s, 140);
            // Default takes code 1 or 2, as listed in its last argument.
            Field("Default", "既定", 40, d => d.Default, (d, s) => d.Default = s, 60, "1:する 2:しない");
            // Start runs only once all five fields are registered.
            Start();
        }
    }
}
