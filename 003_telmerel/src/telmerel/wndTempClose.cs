// 臨時休業情報入力
namespace telmerel
{
    /// <summary>
    /// Edits db.TempClose, the temporary closing table, in the shared master-table window. The
    /// constructor first reads the table through db.MySql.Execute, then registers eight columns
    /// bound to DATA members by getter and setter lambdas and calls Start().
    /// </summary>
    public class wndTempClose : wndMasterTable<_020_db_TempClose.DATA>
    {
        /// <summary>
        /// mode, id: _005_Functions always passes (0, 0) (open normally).
        /// </summary>
        public wndTempClose(int mode, int id, _020_db db) : base("臨時休業情報", "WNDTEMPCLOSE", db.TempClose, db)
        {
            // not in db.AutoSync: read the table on opening
            db.MySql.Execute("取得中･･･", null, (o, con) => { db.TempClose.Sync(con); return true; }, null);
            Field("Code", "番号", 80, d => d.Code, (d, s) => d.Code = s, 60);
            // Date1, Date2 and HDate pass the .NET pattern yyyy/MM/dd as their seventh argument,
            // while Course1, Course2 and Flag pass label text there.
            Field("Date1", "休業開始日", 120, d => d.Date1, (d, s) => d.Date1 = s, 110, "yyyy/MM/dd");
            Field("Date2", "休業終了日", 120, d => d.Date2, (d, s) => d.Date2 = s, 110, "yyyy/MM/dd");
            Field("Memo", "内容", 300, d => d.Memo, (d, s) => d.Memo = s, 180);
            Field("HDate", "振替配達日", 120, d => d.HDate, (d, s) => d.HDate = s, 0, "yyyy/MM/dd");
            Field("Course1", "コース", 80, d => d.Course1, (d, s) => d.Course1 = s, 0, "から", false);
            Field("Course2", "", 80, d => d.Course2, (d, s) => d.Course2 = s, 0, "まで (空欄:すべて)", true, 10);
            Field("Flag", "振替配達日に", 40, d => d.Flag, (d, s) => d.Flag = s, 0, "1:配達する 2:配達しない");
            Start();
        }
    }
}
