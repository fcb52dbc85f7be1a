/*
 * Copies the contract table into a table of the same name plus "BACKUP" and copies it back again.
 * Each public bool method hands its matching callback overload to db.MySql.Execute along with a
 * progress message. The callback builds one SQL batch and runs it on the connection it is given.
 * When the result is true, a system setting is written: a timestamp after a backup, an empty
 * string after a restore. BackUpDateTime reads that setting back.
 */
using System.Data;
using System.Windows.Forms;
using _400_MySql;
using MySql.Data.MySqlClient;

namespace telmerel
{
    /// <summary>
    /// テーブルバックアップ処理
    /// </summary>
    public class _002_BackUpData
    {
        private _020_db db;
        private _900VB6LIKEMODULES._900_VB6Modules v6;
        public _002_BackUpData(_020_db _db)
        {
            db = _db;
            v6 = _db.v6;
        }

        /// <summary>
        /// 本テーブルからバックアップテーブルを作成しレジストリ書込み
        /// </summary>
        public bool BackUp(IWin32Window f)
        {
            bool rtn = false;

            // The second argument is null, so the callback's obj parameter is not used. The method
            // group resolves to the BackUp(object, MySqlConnection) overload.
            var rc = db.MySql.Execute("一時ﾊﾞｯｸｱｯﾌﾟ取得中･･･", null, BackUp, f);
            if (rc.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                var o = rc.Obj;
                if (o != null)
                {
                    rtn = o;
                }
                // The timestamp is written only when the callback's result was true.
                if (rtn)
                {
                    db.Sys.Add(db.Sys.Set(0, @"SOFTWARE\MITEBEX\QDELI5\COMMON", "TMPBACKUPDATETIME", v6.timeNow()));
                }
            }

            return rtn;
        }
        /// <summary>
        /// ﾊﾞｯｸｱｯﾌﾟ実行
        /// </summary>
        public object BackUp(object obj, MySqlConnection con)
        {
            string TABLE_NAME = db.Calc.TABLE_CONTRACT + "BACKUP";
            // The backup table is dropped and then recreated with CreateQueryContract before the
            // copy. INSERT ... SELECT * maps columns by position, so both tables must share the
            // contract column order.
            string SQL = "DROP TABLE IF EXISTS " + TABLE_NAME + ";"
                            + db.Calc.CreateQueryContract(TABLE_NAME)
                            + @"INSERT INTO " + TABLE_NAME + " SELECT * FROM " + db.Calc.TABLE_CONTRACT + ";";
            return db.MySql.ExecuteNonQuery(SQL, con);
        }

        /// <summary>
        /// ﾊﾞｯｸｱｯﾌﾟから復元
        /// </summary>
        public bool Restore(IWin32Window f)
        {
            bool rtn = false;
            var rc = db.MySql.Execute("元に戻しています･･･", null, Restore, f);
            if (rc.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                var o = rc.Obj;
                if (o != null)
                {
                    rtn = o;
                }
                if (rtn)
                {
                    db.Sys.Add(db.Sys.Set(0, @"SOFTWARE\MITEBEX\QDELI5\COMMON", "TMPBACKUPDATETIME", ""));
                }
            }
            return rtn;
        }
        /// <summary>
        /// 復元実行
        /// </summary>
        public object Restore(object obj, MySqlConnection con)
        {
            string beforeTable = db.Calc.TABLE_CONTRACT + "BACKUP";
            // The live contract table is dropped and recreated empty, so afterwards its rows come
            // only from the backup table.
            string SQL = "DROP TABLE IF EXISTS " + db.Calc.TABLE_CONTRACT + ";"
                            + db.Calc.CreateQueryContract(db.Calc.TABLE_CONTRACT)
                            + "INSERT INTO " + db.Calc.TABLE_CONTRACT + " SELECT * FROM " + beforeTable + ";";
            return db.MySql.ExecuteNonQuery(SQL, con);
        }

        public string BackUpDateTime()
        {
            // Returns an empty string after a successful restore.
            return db.Sys.GetValue(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "TMPBACKUPDATETIME");
        }
    }
}
