// 単価ファイル登録（プロフェッショナル版のメニューから）
namespace telmerel
{
    /// <summary>
    /// Opened instead of wndItemTanka when md.professionalEnabled(); it is the same window.
    /// </summary>
    public class wndItemTanka2 : wndItemTanka
    {
        public wndItemTanka2(int mode, int id, _020_db db) : base(mode, id, db) { }
    }
}
