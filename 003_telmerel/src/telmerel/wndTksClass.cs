// 得意先分類登録
namespace telmerel
{
    /// <summary>
    /// Edits db.TksClass, the customer class table, in the shared master-table window: seven
    /// columns bound to DATA members by getter and setter lambdas, then Start().
    /// </summary>
    public class wndTksClass : wndMasterTable<_020_db_TksClass.DATA>
    {
        /// <summary>
        /// mode, id: _005_Functions always passes (0, 0) (open normally).
        /// </summary>
        public wndTksClass(int mode, int id, _020_db db) : base("得意先分類登録", "WNDTKSCLASS", db.TksClass, db)
        {
            Field("Code", "コード", 80, d => d.Code, (d, s) => d.Code = s, 80);
            Field("Name", "分類名", 300, d => d.Name, (d, s) => d.Name = s, 200);
            Field("Kana", "フリガナ", 300, d => d.Kana, (d, s) => d.Kana = s);
            Field("ShortName", "略称", 120, d => d.ShortName, (d, s) => d.ShortName = s, 100);
            Field("DefKeisyo", "敬称", 120, d => d.DefKeisyo, (d, s) => d.DefKeisyo = s);
            Field("Seikyu", "請求区分", 40, d => d.Seikyu, (d, s) => d.Seikyu = s);
            // Default shows its choices, 1:する 2:しない, as its extra text.
            Field("Default", "既定", 40, d => d.Default, (d, s) => d.Default = s, 60, "1:する 2:しない");
            Start();
        }
    }
}
