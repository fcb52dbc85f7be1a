// 紹介者登録
namespace telmerel
{
    /// <summary>
    /// The fields are registered in display order, and Start is called only after all five.
    /// </summary>
    public class wndIntoroduce : wndMasterTable<_020_db_Introduce.DATA>
    {
        /// <summary>
        /// mode, id: _005_Functions always passes (0, 0) (open normally).
        /// </summary>
        public wndIntoroduce(int mode, int id, _020_db db) : base("紹介者登録", "WNDINTORODUCE", db.Introduce, db)
        {
            // Each Field gets a key, a caption, a number and a getter and setter over DATA. The
            // setter writes the edited text back into the record.
            Field("Code", "コード", 80, d => d.Code, (d, s) => d.Code = s, 80);
            Field("Name", "紹介者", 300, d => d.Name, (d, s) => d.Name = s, 200);
            Field("Kana", "フリガナ", 300, d => d.Kana, (d, s) => d.Kana = s);
            Field("Tel", "電話番号", 200, d => d.Tel, (d, s) => d.Tel = s, 140);
            // Default's last argument lists the two allowed codes, 1 and 2, with their captions.
            Field("Default", "既定", 40, d => d.Default, (d, s) => d.Default = s, 60, "1:する 2:しない");
            Start();
        }
    }
}
