// 担当者登録
namespace telmerel
{
    public class wndStaff : wndMasterTable<_020_db_Staff.DATA>
    {
        /// <summary>
        /// mode, id: _005_Functions always passes (0, 0) (open normally).
        /// </summary>
        public wndStaff(int mode, int id, _020_db db) : base("担当者登録", "WNDSTAFF", db.Staff, db)
        {
            Field("Code", "コード", 80, d => d.Code, (d, s) => d.Code = s, 80);
            Field("Name", "担当者名", 300, d => d.Name, (d, s) => d.Name = s, 220);
            Field("Kana", "フリガナ", 300, d => d.Kana, (d, s) => d.Kana = s);
            Field("ShortName", "略称", 120, d => d.ShortName, (d, s) => d.ShortName = s, 100);
            // Enabled is a bool. It shows as "1" or "2", and any text other than "2" saves as
            // enabled, so an empty box or "3" counts as on.
            Field("Enabled", "使用", 40, d => d.Enabled ? "1" : "2", (d, s) => d.Enabled = s != "2", 0, "1:する 2:しない");
            // Unlike Enabled, Default keeps the raw text as typed.
            Field("Default", "既定値", 40, d => d.Default, (d, s) => d.Default = s, 0, "1:する 2:しない");
            Start();
        }
    }
}
